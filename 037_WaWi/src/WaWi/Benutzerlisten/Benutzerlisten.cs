/*
 * Defines two fixed sets of named values, modules and field types, on top of EnumWrapper, each
 * value carrying an integer id and a display label. Every value is a static readonly instance
 * built through a private constructor. GetByID and GetValues pass the class's own type to the base
 * lookups and cast the results. FeldTyp ids are grouped into bands: plain value types from 0 to 5,
 * object references from 100 to 999, enumeration types from 1000 to 1999, and Blob at 2000.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.KategorienControls;

namespace WaWi.Benutzerlisten
{
	public class Modul : EnumWrapper
	{
		/// <summary>
		/// Private, so the three static fields below are the only Modul instances.
		/// </summary>
		private Modul(Int32 id, String bez) : base(id, bez)  {}

		/// <summary>
		/// An unknown id gives null, since casting a null reference does not throw; FeldTyp.GetByID
		/// throws instead.
		/// </summary>
		public static Modul GetByID(int val)
		{
			return (Modul)GetByID(typeof(Modul), val);
		}

		public static Modul[] GetValues() 
		{ 
			return (Modul[])GetValues(typeof(Modul)); 
		}

		public static readonly Modul Artikel = new Modul(1, "Artikel");
		public static readonly Modul Belege = new Modul(2, "Belege");
		public static readonly Modul Geschäftspartner = new Modul(3, "Geschäftspartner");
	}

	public class FeldTyp : EnumWrapper
	{
		private FeldTyp(Int32 id, String bez) : base(id, bez)  {}

		public static FeldTyp GetByID(int val)
		{
			// An id with no matching value, such as 6 or 115, raises
			// ZephirIllegalOperationException with a translated message; the base lookup then runs
			// a second time for the cast.
			if(GetByID(typeof(FeldTyp), val) == null) throw new ZephirIllegalOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("FeldTyp nicht gefunden"));

			return (FeldTyp)GetByID(typeof(FeldTyp), val);
		}

		public static FeldTyp[] GetValues() 
		{ 
			return (FeldTyp[])GetValues(typeof(FeldTyp)); 
		}
			
		public static readonly FeldTyp Kein = new FeldTyp(0, "Kein");
		public static readonly FeldTyp String = new FeldTyp(1, "Text");
		public static readonly FeldTyp Decimal = new FeldTyp(2, "Numerisch");
		public static readonly FeldTyp Datum = new FeldTyp(3, "Datum");
		public static readonly FeldTyp TrueOrFalse = new FeldTyp(4, "Ja/Nein");
		public static readonly FeldTyp Integer = new FeldTyp(5, "Ganzzahl");
		/// <summary>
		/// Lower bound of the object-reference band; for example, Fibukonto with id 107 lies
		/// between 100 and 999.
		/// </summary>
		public static Int32 MinObjectType = 100;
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
		public static Int32 MaxObjectType = 999;
		/// <summary>
		/// Lower bound of the enumeration band, which ends at MaxEnumType 1999.
		/// </summary>
		public static Int32 MinEnumType = 1000;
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
		public static Int32 MaxEnumType = 1999;
		/// <summary>
		/// At 2000, Blob lies above MaxEnumType, so it belongs to neither band, just as Kein at 0
		/// lies below MinObjectType.
		/// </summary>
		public static readonly FeldTyp Blob = new FeldTyp(2000, "Blob");
	}
}
