using System.Globalization;
using System.Xml.Linq;
using WaWi.Belege.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;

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

		private string ErstelleXML()
		{
			string währung = Beleg.Währung != null ? Beleg.Währung.WKZ : "EUR";
			// 381: Gutschrift, sonst 380: Rechnung
			string typ = Beleg.TypSchlüssel == TypSchlüssel.Gutschrift ? "381" : "380";
			string verkäufer = User != null && User.Mandant != null ? User.Mandant.Firma : "";
			XElement käufer = new XElement(ram + "BuyerTradeParty", new XElement(ram + "Name", Beleg.LieferantenBez));
			if (Beleg.Anschrift != null)
				käufer.Add(new XElement(ram + "PostalTradeAddress",
					new XElement(ram + "LineOne", Beleg.Anschrift.Straße),
					new XElement(ram + "CityName", Beleg.Anschrift.Ort)));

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
						new XElement(ram + "ApplicableHeaderTradeAgreement",
							new XElement(ram + "SellerTradeParty", new XElement(ram + "Name", verkäufer)),
							käufer),
						new XElement(ram + "ApplicableHeaderTradeDelivery"),
						new XElement(ram + "ApplicableHeaderTradeSettlement",
							new XElement(ram + "InvoiceCurrencyCode", währung),
							new XElement(ram + "SpecifiedTradeSettlementHeaderMonetarySummation",
								new XElement(ram + "LineTotalAmount", Betrag(Beleg.NettoGesamtWert)),
								new XElement(ram + "TaxBasisTotalAmount", Betrag(Beleg.NettoGesamtWert)),
								new XElement(ram + "TaxTotalAmount", new XAttribute("currencyID", währung), Betrag(Beleg.SteuerBetrag)),
								new XElement(ram + "GrandTotalAmount", Betrag(Beleg.BruttoGesamtWert)),
								new XElement(ram + "DuePayableAmount", Betrag(Beleg.Zahlbetrag)))))));
			return doc.Declaration + "\r\n" + doc.ToString();
		}
	}
}
