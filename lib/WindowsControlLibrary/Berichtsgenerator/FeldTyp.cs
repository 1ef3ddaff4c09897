using FiBuModul.Base;
using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Berichtsgenerator
{
	/// <summary>
	/// Der Typ eines Feldes einer Benutzerliste. Die IDs bilden Bereiche: 0–5 einfache Werte, 11–15 deren erweiterte
	/// Formen, 100–499 Geschäftsobjekte, 500–999 Listen davon, 1000–1999 Aufzählungen, 2000 Binärdaten.
	/// </summary>
	public class FeldTyp : EnumWrapper
	{
		private FeldTyp(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static FeldTyp GetByID(int id)
		{
			return (FeldTyp)EnumWrapper.GetByID(typeof(FeldTyp), id);
		}

		public static FeldTyp[] GetValues()
		{
			return (FeldTyp[])EnumWrapper.GetValues(typeof(FeldTyp));
		}

		/// <summary>Geschäftsobjekte haben IDs von MinObjectType bis MaxObjectType.</summary>
		public static readonly int MinObjectType = 100;
		public static readonly int MaxObjectType = 499;
		/// <summary>Listen von Geschäftsobjekten haben IDs von MinObjectListType bis MaxObjectListType.</summary>
		public static readonly int MinObjectListType = 500;
		public static readonly int MaxObjectListType = 999;
		/// <summary>Aufzählungen haben IDs von MinEnumType bis MaxEnumType; Blob (2000) liegt außerhalb.</summary>
		public static readonly int MinEnumType = 1000;
		public static readonly int MaxEnumType = 1999;

		/// <summary>Derselbe Eintrag wie <see cref="Boolean"/>.</summary>
		public static FeldTyp TrueOrFalse { get { return Boolean; } }

		public bool IstObjekt { get { return ID >= MinObjectType && ID <= MaxObjectType; } }

		public bool IstObjektListe { get { return ID >= MinObjectListType && ID <= MaxObjectListType; } }

		public bool IstAufzählung { get { return ID >= MinEnumType && ID <= MaxEnumType; } }

		public static readonly FeldTyp Unbekannt = new FeldTyp(-1, "Unbekannt");
		public static readonly FeldTyp Kein = new FeldTyp(0, "Kein");
		public static readonly FeldTyp String = new FeldTyp(1, "Text");
		public static readonly FeldTyp Decimal = new FeldTyp(2, "Numerisch");
		public static readonly FeldTyp Datum = new FeldTyp(3, "Datum");
		public static readonly FeldTyp Boolean = new FeldTyp(4, "Ja/Nein");
		public static readonly FeldTyp Integer = new FeldTyp(5, "Ganzzahl");
		public static readonly FeldTyp StringEx = new FeldTyp(11, "Text (erweitert)");
		public static readonly FeldTyp DecimalEx = new FeldTyp(12, "Numerisch (erweitert)");
		public static readonly FeldTyp DatumEx = new FeldTyp(13, "Datum (erweitert)");
		public static readonly FeldTyp BooleanEx = new FeldTyp(14, "Ja/Nein (erweitert)");
		public static readonly FeldTyp IntegerEx = new FeldTyp(15, "Ganzzahl (erweitert)");
		public static readonly FeldTyp Artikel = new FeldTyp(100, "Artikel");
		public static readonly FeldTyp Geschäftspartner = new FeldTyp(101, "Geschäftspartner");
		public static readonly FeldTyp Kategorie = new FeldTyp(102, "Kategorie");
		public static readonly FeldTyp Benutzer = new FeldTyp(103, "Benutzer");
		public static readonly FeldTyp Vertreter = new FeldTyp(104, "Vertreter");
		public static readonly FeldTyp Kostenstelle = new FeldTyp(105, "Kostenstelle");
		public static readonly FeldTyp Kostenträger = new FeldTyp(106, "Kostenträger");
		public static readonly FeldTyp Fibukonto = new FeldTyp(107, "Fibukonto");
		public static readonly FeldTyp Steuerschlüssel = new FeldTyp(108, "Steuerschlüssel");
		public static readonly FeldTyp Projekt = new FeldTyp(109, "Projekt");
		public static readonly FeldTyp Personal = new FeldTyp(110, "Personal");
		public static readonly FeldTyp Lagerbereich = new FeldTyp(111, "Lagerbereich");
		public static readonly FeldTyp Anschrift = new FeldTyp(112, "Anschrift");
		public static readonly FeldTyp Beleg = new FeldTyp(113, "Beleg");
		public static readonly FeldTyp Land = new FeldTyp(114, "Land");
		public static readonly FeldTyp LieferantenArtikel = new FeldTyp(115, "LieferantenArtikel");
		public static readonly FeldTyp Verkaufsgebiet = new FeldTyp(116, "Verkaufsgebiet");
		public static readonly FeldTyp Kontaktart = new FeldTyp(117, "Kontaktart");
		public static readonly FeldTyp GeschäftspartnerTyp = new FeldTyp(1000, "Geschäftspartnertyp");
		public static readonly FeldTyp GeschäftspartnerStatus = new FeldTyp(1001, "Geschäftspartnerstatus");
		public static readonly FeldTyp LieferantenTyp = new FeldTyp(1002, "Lieferantentyp");
		public static readonly FeldTyp Zahlungsart = new FeldTyp(1003, "Zahlungsart");
		public static readonly FeldTyp Mehrwertsteuerberechnungsart = new FeldTyp(1004, "Mehrwertsteuerberechnungsart");
		public static readonly FeldTyp Belegtyp = new FeldTyp(1005, "Belegtyp");
		public static readonly FeldTyp BruttoNetto = new FeldTyp(1006, "Brutto/Netto");
		public static readonly FeldTyp SerienNrVerw = new FeldTyp(1007, "Seriennummern");
		public static readonly FeldTyp ChargenNrVerw = new FeldTyp(1008, "Chargennummern");
		public static readonly FeldTyp ArtikelTyp = new FeldTyp(1009, "Artikeltyp");
		public static readonly FeldTyp BuchungsperiodenStatus = new FeldTyp(1010, "Buchungsperiodenstatus");
		public static readonly FeldTyp TeilnehmerTyp = new FeldTyp(1011, "Teilnehmertyp");
		public static readonly FeldTyp NiederlassungTyp = new FeldTyp(1012, "Niederlassungstyp");
		public static readonly FeldTyp EKPSchema = new FeldTyp(1013, "EKP-Schema");
		public static readonly FeldTyp FertigungsauftragStatus = new FeldTyp(1014, "Fertigungsauftragstatus");
		public static readonly FeldTyp FertigungsauftragPositionstyp = new FeldTyp(1015, "Fertigungsauftrag-Positionstyp");
		public static readonly FeldTyp Blob = new FeldTyp(2000, "Blob");
	}
}
