using System.Globalization;
using System.Xml.Linq;
using WaWi.Belege.Base;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Mandanten;

namespace WaWi.Belege.UBLXML
{
	/// <summary>
	/// Elektronische Rechnung nach ZUGFeRD (Cross Industry Invoice): erzeugt zum Beleg das XML, das der Belegdruck
	/// mit dem PDF (PDFName) im Exportverzeichnis der WaWi-Einrichtung (WE) ablegt.
	/// </summary>
	public class ZugferdXMLExport
	{
		private static readonly XNamespace rsm = "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100";
		private static readonly XNamespace ram = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100";
		private static readonly XNamespace udt = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100";

		public User User;
		public BelegBase Beleg;
		public WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung WE;
		public bool Massenexport;

		/// <summary>Name der PDF-Datei der Rechnung (Belegnummer).</summary>
		public string PDFName;

		/// <summary>Das ZUGFeRD-XML der Rechnung.</summary>
		public string XML;

		public ZugferdXMLExport(User User, BelegBase Beleg, WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung WE, bool Massenexport)
		{
			this.User = User;
			this.Beleg = Beleg;
			this.WE = WE;
			this.Massenexport = Massenexport;
			PDFName = Beleg.VolleNummer + ".pdf";
			XML = ErstelleXML();
		}

		private static string Betrag(decimal Wert)
		{
			return Wert.ToString("0.00", CultureInfo.InvariantCulture);
		}

		/// <summary>Die Postanschrift einer Partei: PLZ, Straße, Ort und das Land als ISO-Kürzel.</summary>
		private XElement Postanschrift(Anschrift Anschrift)
		{
			return new XElement(ram + "PostalTradeAddress",
				new XElement(ram + "PostcodeCode", Anschrift.Plz),
				new XElement(ram + "LineOne", Anschrift.Straße),
				new XElement(ram + "CityName", Anschrift.Ort),
				new XElement(ram + "CountryID", Anschrift.LändercodeIntrastat));
		}

		private string ErstelleXML()
		{
			string währung = Beleg.Währung != null ? Beleg.Währung.WKZ : "EUR";
			// 381: Gutschrift, sonst 380: Rechnung
			string typ = Beleg.BelegTyp == BelegTyp.Gutschrift ? "381" : "380";
			Mandant mandant = User != null ? User.Mandant : null;
			// der Verkäufer: Firma, Anschrift und USt-IdNr. des Mandanten (Datei > Mandanten)
			XElement verkäufer = new XElement(ram + "SellerTradeParty", new XElement(ram + "Name", mandant != null ? mandant.Firma : ""));
			if (mandant != null)
			{
				verkäufer.Add(Postanschrift(mandant.Anschrift));
				if (mandant.UST_ID != "")
					verkäufer.Add(new XElement(ram + "SpecifiedTaxRegistration", new XElement(ram + "ID", new XAttribute("schemeID", "VA"), mandant.UST_ID)));
			}
			XElement käufer = new XElement(ram + "BuyerTradeParty", new XElement(ram + "Name", Beleg.LieferantenBez));
			if (Beleg.Anschrift != null)
				käufer.Add(Postanschrift(Beleg.Anschrift));

			// je Steuersatz der Positionen (Steuerschlüssel des Belegs) Basis, Satz, Steuer und Kategorie
			XElement abrechnung = new XElement(ram + "ApplicableHeaderTradeSettlement", new XElement(ram + "InvoiceCurrencyCode", währung));
			decimal[] basis = Beleg.SteuerschlüsselGesamtWertNetto;
			decimal[] steuer = Beleg.SteuerschlüsselSteuerBetrag;
			for (int i = 0; i < Beleg.Steuerschlüssel.Length; i++)
				if (Beleg.Steuerschlüssel[i] != null && (basis[i] != 0 || steuer[i] != 0))
					abrechnung.Add(new XElement(ram + "ApplicableTradeTax",
						new XElement(ram + "CalculatedAmount", Betrag(steuer[i])),
						new XElement(ram + "TypeCode", "VAT"),
						new XElement(ram + "BasisAmount", Betrag(basis[i])),
						new XElement(ram + "CategoryCode", Beleg.Steuerschlüssel[i].Steuersatz != 0 ? "S" : "Z"),
						new XElement(ram + "RateApplicablePercent", Betrag(Beleg.Steuerschlüssel[i].Steuersatz))));
			// das Fälligkeitsdatum, das das Profil zu einem offenen Betrag verlangt
			if (Beleg.FälligkeitsDatum != null)
				abrechnung.Add(new XElement(ram + "SpecifiedTradePaymentTerms",
					new XElement(ram + "DueDateDateTime",
						new XElement(udt + "DateTimeString", new XAttribute("format", "102"), Beleg.FälligkeitsDatum.Date.ToString("yyyyMMdd")))));
			abrechnung.Add(new XElement(ram + "SpecifiedTradeSettlementHeaderMonetarySummation",
				new XElement(ram + "LineTotalAmount", Betrag(Beleg.NettoGesamtWert)),
				new XElement(ram + "TaxBasisTotalAmount", Betrag(Beleg.NettoGesamtWert)),
				new XElement(ram + "TaxTotalAmount", new XAttribute("currencyID", währung), Betrag(Beleg.SteuerBetrag)),
				new XElement(ram + "GrandTotalAmount", Betrag(Beleg.BruttoGesamtWert)),
				new XElement(ram + "DuePayableAmount", Betrag(Beleg.Zahlbetrag))));

			XDocument doc = new XDocument(new XDeclaration("1.0", "UTF-8", null),
				new XElement(rsm + "CrossIndustryInvoice",
					new XAttribute(XNamespace.Xmlns + "rsm", rsm.NamespaceName),
					new XAttribute(XNamespace.Xmlns + "ram", ram.NamespaceName),
					new XAttribute(XNamespace.Xmlns + "udt", udt.NamespaceName),
					new XElement(rsm + "ExchangedDocumentContext",
						new XElement(ram + "GuidelineSpecifiedDocumentContextParameter",
							new XElement(ram + "ID", "urn:factur-x.eu:1p0:basicwl"))),
					new XElement(rsm + "ExchangedDocument",
						new XElement(ram + "ID", Beleg.VolleNummer),
						new XElement(ram + "TypeCode", typ),
						new XElement(ram + "IssueDateTime",
							new XElement(udt + "DateTimeString", new XAttribute("format", "102"),
								Beleg.BelegDatum != null ? Beleg.BelegDatum.Date.ToString("yyyyMMdd") : ""))),
					new XElement(rsm + "SupplyChainTradeTransaction",
						new XElement(ram + "ApplicableHeaderTradeAgreement", verkäufer, käufer),
						new XElement(ram + "ApplicableHeaderTradeDelivery"),
						abrechnung)));
			return doc.Declaration + "\r\n" + doc.ToString();
		}
	}
}
