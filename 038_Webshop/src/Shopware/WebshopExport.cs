using System;
using System.Collections.Generic;
using DatabaseLibrary;

namespace Webshop.Shopware
{
	/// <summary>
	/// Lager > Export für Webshop: schreibt die Artikel mit dem Kennzeichen Webshop (basisartikel.bWebshop) in die
	/// Datenbank des Shops. Die Varianten werden über die Bestellnummer den Shop-Artikeln zugeordnet
	/// (<see cref="ArtikelMapping"/>); der Modus (<see cref="ExportGenerator.Modus"/>) sagt, was geschrieben wird:
	/// alle (Artikel, Detail mit Bestand, Preis; neue Artikel werden angelegt), nur Lagerbestand oder nur Preise
	/// (dann nur die schon im Shop stehenden Artikel). Bestand: die Lagereinzelobjekte der Variante, Preis: Preisliste 1.
	/// </summary>
	public class WebshopExport
	{
		private readonly DB_Connection dbConnWebShop;
		private readonly DB_Connection dbConn;

		public WebshopExport(DB_Connection DbConnWebShop)
		{
			dbConnWebShop = DbConnWebShop;
			dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
		}

		/// <summary>Die Zahl der neu im Shop angelegten Artikel des letzten Exports.</summary>
		public int Neu { get; private set; }

		/// <summary>Die Zahl der im Shop geänderten Artikel des letzten Exports.</summary>
		public int Geändert { get; private set; }

		/// <summary>Die Zahl der Shop-Artikel, zu denen der Mandant keinen Webshop-Artikel hat (sie bleiben stehen).</summary>
		public int NurImShop { get; private set; }

		/// <summary>Exportiert im Modus und gibt die Zahl der geschriebenen Artikel zurück.</summary>
		public int Exportieren(swModus Modus)
		{
			ExportGenerator.Modus = Modus;
			Neu = Geändert = 0;
			SqlGenerator gen = new SqlGenerator(dbConnWebShop);
			ArtikelMapping mapping = new ArtikelMapping(dbConnWebShop);
			mapping.Generate();
			NurImShop = mapping.oldArts.Count;

			foreach (KeyValuePair<int, int> zuordnung in mapping.dictMapping)
			{
				Variante v = Variante.Laden(dbConn, zuordnung.Key);
				if (v == null)
					continue;
				s_articles artikel = new s_articles(dbConnWebShop, zuordnung.Value);
				artikel.name = v.Bezeichnung;
				artikel.changetime = DateTime.Now;
				artikel.Save(gen);
				s_articles_details detail = new s_articles_details(dbConnWebShop, artikel.ID);
				Übernehmen(detail, v);
				detail.Save(gen);
				PreisSpeichern(gen, artikel.ID, detail.ID, v.Preis);
				Geändert++;
			}

			// neue Artikel legt nur der volle Export an
			if (Modus == swModus.alle)
			{
				foreach (int variantenID in mapping.newArts)
				{
					Variante v = Variante.Laden(dbConn, variantenID);
					if (v == null)
						continue;
					s_articles artikel = new s_articles(dbConnWebShop, -1);
					artikel.name = v.Bezeichnung;
					artikel.active = true;
					artikel.datum = new ZephirDate(DateTime.Today);
					artikel.changetime = DateTime.Now;
					artikel.Save(gen);
					s_articles_details detail = new s_articles_details(dbConnWebShop, artikel.ID);
					Übernehmen(detail, v);
					detail.active = true;
					detail.Save(gen);
					// das Detail ist die Hauptvariante des Artikels
					artikel.main_detail_id = detail.ID;
					artikel.Save(gen);
					PreisSpeichern(gen, artikel.ID, detail.ID, v.Preis);
					Neu++;
				}
			}
			return Neu + Geändert;
		}

		private static void Übernehmen(s_articles_details Detail, Variante V)
		{
			Detail.ordernumber = V.Artikelnummer;
			Detail.ean = V.Barcode;
			Detail.weight = V.Gewicht;
			Detail.instock = V.Bestand;
		}

		/// <summary>Der Preis der Gruppe EK: der vorhandene wird geändert, sonst angelegt.</summary>
		private void PreisSpeichern(SqlGenerator Gen, int ArtikelID, int DetailID, decimal Preis)
		{
			s_articles_prices preis = null;
			foreach (s_articles_prices p in s_articles_prices.LoadAll(dbConnWebShop, ArtikelID).Values)
				if (p.pricegroup == "EK")
				{
					preis = p;
					break;
				}
			if (preis == null)
				preis = new s_articles_prices(null) { articleID = ArtikelID };
			preis.articledetailsID = DetailID;
			preis.price = (double)Preis;
			preis.Save(Gen);
		}

		/// <summary>Die Werte einer Variante, die der Shop bekommt.</summary>
		private class Variante
		{
			public string Artikelnummer;
			public string Bezeichnung;
			public string Barcode;
			public decimal Gewicht;
			public decimal Preis;
			public decimal Bestand;

			public static Variante Laden(DB_Connection DbConn, int VariantenID)
			{
				using (DataReaderEx rd = DbConn.getResultReaderEx("SELECT v.aArtikelNummer, v.aBez, v.aBarcode, v.fpGewicht, v.fpPL1,"
					+ " (SELECT IFNULL(SUM(leo.fpMenge),0) FROM lagereinzelobjekte leo WHERE leo.VariantenID=v.VariantenID AND leo.xNullMengeFlag=0 AND leo.FapID IS NULL) AS Bestand"
					+ " FROM varianten v WHERE v.VariantenID=@id", new Parameter("id", VariantenID)))
				{
					if (!rd.Read())
						return null;
					return new Variante
					{
						Artikelnummer = rd.GetNullsafeString("aArtikelNummer") ?? "",
						Bezeichnung = rd.GetNullsafeString("aBez") ?? "",
						Barcode = rd.GetNullsafeString("aBarcode") ?? "",
						Gewicht = rd.GetNullsafeDecimal("fpGewicht"),
						Preis = rd.GetNullsafeDecimal("fpPL1"),
						Bestand = rd.GetNullsafeDecimal("Bestand"),
					};
				}
			}
		}
	}
}
