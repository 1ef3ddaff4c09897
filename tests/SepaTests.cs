using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using ReWeModul.Buchung.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;
using Zahlungsverkehr.SEPA;
using static Zahlungsverkehr.Bearbeiten.ZahlungsverkehrFormular;

namespace Tests
{
	/// <summary>
	/// SEPA runs of the payment screen (Rechnungswesen > Zahlungsverkehr > Bearbeitung, buttons SEPA and Lastschrift):
	/// the XML that SepaXML writes from a payment and its positions.
	/// </summary>
	public class SepaTests : IClassFixture<ZahlungsverkehrBearbeitungMandant>
	{
		private readonly ZahlungsverkehrBearbeitungMandant m;

		public SepaTests(ZahlungsverkehrBearbeitungMandant m)
		{
			this.m = m;
			new User(m.M.Db.Name, "127.0.0.1", 3306, "", "zephir_test", "zephir_test");
			ZahlungsverkehrBearbeitungMandant.Zurücksetzen();
		}

		/// <summary>A payment from the client's account and one position of 489.95 to the given IBAN.</summary>
		private List<Zahlungsposition> Lauf(ZahlungsArt art, string iban, string kundenNummer, out Zahlung zahlung)
		{
			zahlung = new Zahlung(m.User, art);
			zahlung.IBAN = "DE89 3704 0044 0532 0130 00";
			zahlung.SWIFT = "COBADEFFXXX";
			zahlung.DatumFällig = new ZephirDate(new DateTime(2026, 12, 18));
			zahlung.GesamtBetrag = 489.95m;
			Zahlungsposition p = new Zahlungsposition(m.User, zahlung);
			p.IBAN = iban;
			p.SWIFT = "GENODEF1S04";
			p.Firmenname = "Müller & Söhne";
			p.KundenNummer = kundenNummer;
			p.Betrag = 489.95m;
			p.VZweck1 = "RE-4711";
			p.VZweck2 = p.VZweck3 = p.VZweck4 = "";
			p.Save();
			return new List<Zahlungsposition> { p };
		}

		// Job: SEPA transfer run: pain.001 with the ordering account, the payee's IBAN and BIC, the amount and the
		// end-to-end id of the position; names are made SEPA-safe (umlauts, &).
		[Fact]
		public void TransferRunIsWrittenAsPain001()
		{
			List<Zahlungsposition> pos = Lauf(ZahlungsArt.Überweisung, "DE02120300000000202051", "70001", out Zahlung z);
			string xml = new SepaXML(z, pos, m.User, SEPAZahlungsart.Überweisung, Lastschriftart.KeineLastschrift).xml;

			Assert.Contains("urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", xml);
			Assert.Contains("<DbtrAcct>\r\n\t\t\t\t<Id>\r\n\t\t\t\t\t<IBAN>DE89370400440532013000</IBAN>", xml);
			Assert.Contains("<IBAN>DE02120300000000202051</IBAN>", xml);
			Assert.Contains("<BIC>GENODEF1S04</BIC>", xml);
			Assert.Contains("<InstdAmt Ccy=\"EUR\">489.95</InstdAmt>", xml);
			Assert.Contains("<EndToEndId>MsgID" + z.MessageID + "ZpID1</EndToEndId>", xml);
			Assert.Contains("<Nm>Mueller + Soehne</Nm>", xml);
			Assert.Contains("<Ustrd>RE-4711", xml);
			Assert.Contains("<CtrlSum>489.95</CtrlSum>", xml);
			Assert.Contains("<ReqdExctnDt>2026-12-18</ReqdExctnDt>", xml);
			new System.Xml.XmlDocument().LoadXml(xml);
		}

		// Rule: a debit run is pain.008 with the scheme (CORE for the core debit), the sequence type of the kind, the
		// client's creditor id and the customer's mandate (reference from the remittance text, date of signature).
		[Fact]
		public void CoreDebitCarriesMandateAndCreditorId()
		{
			m.M.Db.Conn.nonquery("UPDATE mandant SET aGlaeubigerID='DE98ZZZ09999999999'");
			int kunde = m.M.Db.Conn.InsertValues_ID("kunden", new Parameter("Nummer", "10001"), new Parameter("aFirm1", "Kunde"),
				new Parameter("eTyp", GeschäftspartnerTyp.Kunde.ID));
			m.M.Db.Conn.InsertValues("sepamandate", new Parameter("KundenID", kunde), new Parameter("dateUnterschrift", new DateTime(2026, 3, 1)));
			User user = new User(m.M.Db.Name, "127.0.0.1", 3306, "", "zephir_test", "zephir_test");
			List<Zahlungsposition> pos = Lauf(ZahlungsArt.Lastschrift, "DE02120300000000202051", "K10001", out Zahlung z);
			string xml = new SepaXML(z, pos, user, SEPAZahlungsart.Basislastschrift, Lastschriftart.ErstLastschrift).xml;

			Assert.Contains("urn:iso:std:iso:20022:tech:xsd:pain.008.001.02", xml);
			Assert.Contains("<Cd>CORE</Cd>", xml);
			Assert.Contains("<SeqTp>FRST</SeqTp>", xml);
			Assert.Contains("<Id>DE98ZZZ09999999999</Id>", xml);
			Assert.Contains("<MndtId>RE-4711</MndtId>", xml);
			Assert.Contains("<DtOfSgntr>2026-03-01</DtOfSgntr>", xml);
			Assert.Contains("<CdtrAcct>\r\n\t\t\t\t<Id>\r\n\t\t\t\t\t<IBAN>DE89370400440532013000</IBAN>", xml);
			new System.Xml.XmlDocument().LoadXml(xml);
		}

		// Error path: a position without IBAN stops the run (message, then ApplicationException; no XML).
		[Fact]
		public void MissingIbanIsRefused()
		{
			List<Zahlungsposition> pos = Lauf(ZahlungsArt.Überweisung, "", "70001", out Zahlung z);
			using (Timer schließer = new Timer { Interval = 100 })
			{
				schließer.Tick += (o, e) =>
				{
					foreach (Form offen in Application.OpenForms)
						if (offen.GetType().Name.Contains("MessageBox"))
						{
							offen.Close();
							return;
						}
				};
				schließer.Start();
				Assert.Throws<ApplicationException>(() => new SepaXML(z, pos, m.User, SEPAZahlungsart.Überweisung, Lastschriftart.KeineLastschrift));
			}
			Assert.False(SepaXML.allesok);
			SepaXML.allesok = true;
		}
	}
}
