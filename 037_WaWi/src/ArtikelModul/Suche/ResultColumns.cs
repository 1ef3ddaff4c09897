/*
 * Provides shared, prebuilt column handles for the article search. Each one names a database
 * column on one of four table aliases. Code and texts come from the variant alias, while stock and
 * master fields come from the base-article alias. Company names come from two separate aliases of
 * the customer table. All members are static, so every query that uses these handles shares the
 * same alias objects.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Benutzerverwaltung;
using ArtikelModul.Suche;
using ProjektModul;
using ProjektModul.Modulschnittstelle;
using System.Windows.Forms.VisualStyles;
using DatabaseLibrary.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using StammdatenLibrary;
using WindowsControlLibrary.Globalization;


namespace ArtikelModul.Suche {
	/// <summary>
	/// Holds only static members. An instance created through the public constructor carries no
	/// state.
	/// </summary>
	public class ResultColumns
	{
		public ResultColumns() {
		}

		/// <summary>
		/// C# runs static initializers in textual order, so these aliases must stay above the
		/// columns, or the columns would be built with null tables.
		/// </summary>
		private static Table v = Tables.Varianten.CreateAlias("defv");
		private static Table a = Tables.Basisartikel.CreateAlias("a");
		/// <summary>
		/// Two aliases of the same customer table let one query read aFirm1 twice, once for the
		/// manufacturer and once for the supplier.
		/// </summary>
		private static Table h = Tables.Kunden.CreateAlias("h");
		private static Table l = Tables.Kunden.CreateAlias("l");

		public static readonly TableColumn Artikelnummer = new TableColumn(v, "aArtikelnummer");
		public static readonly TableColumn Artikelnummer2 = new TableColumn(v, "aArtikelnummer2");
		public static readonly TableColumn Herstellerartikelnummer = new TableColumn(v, "aHerstellernummer");
		public static readonly TableColumn Bezeichnung1 = new TableColumn(v, "aBez");
		public static readonly TableColumn Bezeichnung2 = new TableColumn(v, "aBeschr");

		public static readonly TableColumn Addon = new TableColumn(v, "aAddon");
		public static readonly TableColumn Barcode = new TableColumn(v, "aBarcode");

		/// <summary>
		/// Stock, ordered and allocated quantities come from the base-article alias, not the
		/// variant alias, unlike the number and text columns above.
		/// </summary>
		public static readonly TableColumn Bestand = new TableColumn(a, "fpBestand");
		public static readonly TableColumn Bestellt = new TableColumn(a, "fpBestellt");
		public static readonly TableColumn Verfügt = new TableColumn(a, "fpVerfuegt");

		public static readonly TableColumn Hersteller = new TableColumn(h, "aFirm1");
		public static readonly TableColumn Lieferant = new TableColumn(l, "aFirm1");

		/// <summary>
		/// The cost price and the six price-list columns are read per variant.
		/// </summary>
		public static readonly TableColumn Selbstkostenpreis = new TableColumn(v, "fpEP");
		public static readonly TableColumn PL1 = new TableColumn(v, "fpPL1");
		public static readonly TableColumn PL2 = new TableColumn(v, "fpPL2");
		public static readonly TableColumn PL3 = new TableColumn(v, "fpPL3");
		public static readonly TableColumn PL4 = new TableColumn(v, "fpPL4");	
		public static readonly TableColumn PL5 = new TableColumn(v, "fpPL5");
		public static readonly TableColumn PL6 = new TableColumn(v, "fpPL6");

		public static readonly TableColumn Bauform			= new TableColumn(a, "aBauform");
		public static readonly TableColumn Matchcode		= new TableColumn(a, "aMatchcode");
		public static readonly TableColumn Zeichnungsnummer = new TableColumn(a, "aZeichnungsnummer");
		public static readonly TableColumn Version			= new TableColumn(a, "aVersion");
		public static readonly TableColumn VKEinheit		= new TableColumn(a, "aVKEinheit");
		public static readonly TableColumn ArtikelTyp		= new TableColumn(a, "eArtikelTyp");
		public static readonly TableColumn DatumAngelegt	= new TableColumn(a, "dateAngelegt");
		public static readonly TableColumn DatumGeändert	= new TableColumn(a, "dateGeaendert");
		public static readonly TableColumn BasisArtikelID	= new TableColumn(a, "BasisArtikelID");
	}
}
