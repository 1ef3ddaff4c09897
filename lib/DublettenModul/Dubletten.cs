namespace DublettenModul.Kunden
{
	/// <summary>
	/// Dubletten der Kunden (kunden mit eTyp 1 und ihre Anschrift).
	/// </summary>
	public class DubletteKunden : Base.Basis
	{
		public DubletteKunden()
			: base(new string[] { "k.aFirm1", "k.aFirm2", "k.aMatchCode", "a.aStrasse", "a.aPLZ", "a.aOrt", "k.aTelefon", "k.aFax", "k.aEmail", "k.aWeb", "k.UST" },
				new string[] { "Firma 1", "Firma 2", "Matchcode", "Straße", "PLZ", "Ort", "Telefon", "Fax", "E-Mail", "Internet", "USt-IdNr." })
		{
		}

		protected override string Quelle
		{
			get { return "kunden k LEFT JOIN anschrift a ON a.AnschriftID=k.AnschriftID"; }
		}

		protected override string IDSpalte
		{
			get { return "k.KundenID"; }
		}

		protected override string Bedingung
		{
			get { return "k.eTyp=1"; }
		}

		protected override string Titel
		{
			get { return WindowsControlLibrary.Globalization.Sprachtools.Translate("Kunden"); }
		}
	}
}

namespace DublettenModul.LieferantenDubl
{
	/// <summary>
	/// Dubletten der Lieferanten (kunden mit eTyp 2 und ihre Anschrift).
	/// </summary>
	public class DubletteLieferanten : Kunden.DubletteKunden
	{
		protected override string Bedingung
		{
			get { return "k.eTyp=2"; }
		}

		protected override string Titel
		{
			get { return WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferanten"); }
		}
	}
}

namespace DublettenModul.ArtikelDubl
{
	/// <summary>
	/// Dubletten der Artikel (basisartikel).
	/// </summary>
	public class DubletteArtikel : Base.Basis
	{
		public DubletteArtikel()
			: base(new string[] { "aMatchCode", "aZeichnungsnummer", "aVersion", "aWarenNr", "aFakturahinweis" },
				new string[] { "Matchcode", "Zeichnungsnummer", "Version", "Warennummer", "Fakturahinweis" })
		{
		}

		protected override string Quelle
		{
			get { return "basisartikel"; }
		}

		protected override string IDSpalte
		{
			get { return "BasisArtikelID"; }
		}

		protected override string Titel
		{
			get { return WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikel"); }
		}
	}
}

namespace DublettenModul.LieferantenKatalogDubl
{
	/// <summary>
	/// Dubletten der Lieferantenkataloge (lieferantenartikelstamm), auf Wunsch eines Lieferanten
	/// (Append, LieferantenName).
	/// </summary>
	public class DubletteLieferantenKatalog : Base.Basis
	{
		/// <summary>
		/// Der Name des gewählten Lieferanten (im Titel der Liste); leer: alle.
		/// </summary>
		public string LieferantenName = "";

		public DubletteLieferantenKatalog()
			: base(new string[] { "aBezeichnung1", "aBezeichnung2", "aLiefMatchcode", "aBestellnummer", "aHerstellernummer", "aHersteller", "aBarcode" },
				new string[] { "Bezeichnung 1", "Bezeichnung 2", "Matchcode", "Bestellnummer", "Herstellernummer", "Hersteller", "Barcode" })
		{
		}

		public System.Collections.ArrayList[] TextColumns
		{
			get { return textColumns; }
		}

		protected override string Quelle
		{
			get { return "lieferantenartikelstamm"; }
		}

		protected override string IDSpalte
		{
			get { return "LieferantenArtikelstammID"; }
		}

		protected override string Titel
		{
			get
			{
				string titel = WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferanten Kataloge");
				return string.IsNullOrEmpty(LieferantenName) ? titel : titel + " " + LieferantenName;
			}
		}
	}
}
