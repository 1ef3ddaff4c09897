using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using ReWeModul.Buchung.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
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
			zahlung.QueryEditmode();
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
			// the message id drawn for the new payment stays when the run takes it into edit mode (reloaded)
			Assert.NotEqual("0", z.MessageID.ToString());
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

		// Rule: a payee name that is cut to its 70 characters keeps the XML well-formed when an apostrophe (written as
		// an entity) stands at the cut: the entity is left out whole.
		[Fact]
		public void NameCutAtTheLimitKeepsTheXmlWellFormed()
		{
			List<Zahlungsposition> pos = Lauf(ZahlungsArt.Überweisung, "DE02120300000000202051", "70001", out Zahlung z);
			pos[0].Firmenname = new string('A', 68) + "'s Handelsgesellschaft";
			string xml = new SepaXML(z, pos, m.User, SEPAZahlungsart.Überweisung, Lastschriftart.KeineLastschrift).xml;

			Assert.Contains("<Nm>" + new string('A', 68) + "</Nm>", xml);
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

	/// <summary>Datei > Dienste > Mehrwertsteuerumstellung: the reduced rate.</summary>
	public class MehrwertsteuerumstellungErmäßigtTests
	{
		// Job: with the reduced rate switched on, the old reduced keys and their accounts are pre-filled and the new
		// key number and accounts entered are applied: a new sales key 5 % under the number given, with the new VAT
		// account made as a copy of the old one; the default keys stay those of the normal rate.
		[Fact]
		public void ReducedRateGetsNewKeyAndAccount()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				DB_Connection db = m.Db.Conn;
				int skr = FiBuModul.FiBuEinrichtung.SachKontoRahmen.SKR03.ID;
				int ust7 = db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1771), new Parameter("aBezeichnung", "Umsatzsteuer 7%"), new Parameter("SKRNummer", skr));
				Func<int, string, int, decimal, int> schlüssel = (nr, art, typ, satz) => db.InsertValues_ID("steuerschluessel", new Parameter("Nummer", nr),
					new Parameter("aBezeichnung", art), new Parameter("eSchluesselart", typ), new Parameter("fpSteuersatz", satz), new Parameter("bAktiv", true),
					new Parameter("SKRNummer", skr), new Parameter("MwStKonto", satz == 7m && typ == SchlüsselArt.Mehrwertsteuer.ID ? ust7 : 0));
				int vst = schlüssel(9, "Vorsteuer 19", SchlüsselArt.Vorsteuer.ID, 19m);
				int mwst = schlüssel(3, "MwSt 19", SchlüsselArt.Mehrwertsteuer.ID, 19m);
				schlüssel(8, "Vorsteuer 7", SchlüsselArt.Vorsteuer.ID, 7m);
				schlüssel(2, "MwSt 7", SchlüsselArt.Mehrwertsteuer.ID, 7m);
				foreach (var (monat, status) in new[] { (3, BPStatus.Aktuell), (4, BPStatus.Folgeperiode) })
					db.InsertValues("buchungsperiode", new Parameter("JahrID", db.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter")), new Parameter("Monat", monat),
						new Parameter("Jahr", 2026), new Parameter("Nummer", monat), new Parameter("Quartal", 1 + (monat - 1) / 3), new Parameter("eStatus", status.ID));
				db.nonquery("UPDATE fibuparameter SET StSchlEinkaufID=" + vst + ", StSchlVerkaufID=" + mwst + ", bEingerichtet=1, eKontonummern=0");
				using (WaWi.MehrwertsteuerUmstellung.FakturaTransferFormular form = new WaWi.MehrwertsteuerUmstellung.FakturaTransferFormular(m.User))
				{
					form.Show();
					Func<string, System.Reflection.FieldInfo> feld = n => form.GetType().GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
					((WindowsControlLibrary.BaseControls.ZephirDatePicker)feld("dpUmstellungsdatum").GetValue(form)).ZephirValue = new ZephirDate(new DateTime(2026, 1, 1));
					foreach (var (n, t) in new[] { ("cobStSatzNormalAlt", "19"), ("cobStSatzNormalNeu", "16"), ("cobStSatzErmäßigtAlt", "7"), ("cobStSatzErmäßigtNeu", "5") })
						((Control)feld(n).GetValue(form)).Text = t;
					((CheckBox)feld("cbErmäßigung").GetValue(form)).Checked = true;
					Func<string, WindowsControlLibrary.SpecialControls.IntegerTextBox> zahl = n => (WindowsControlLibrary.SpecialControls.IntegerTextBox)feld(n).GetValue(form);
					Assert.Equal(1771, zahl("tbMwStaltErmäßigt").Value);
					zahl("tbStSchlNeuVKNormal").Value = 4;
					zahl("tbStSchlNeuEKNormal").Value = 508;
					zahl("tbStSchlNeuVKErmäßigt").Value = 12;
					zahl("tbStSchlNeuEKErmäßigt").Value = 509;
					int konto = 2000;
					foreach (var f in form.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
						if ((f.Name.EndsWith("Normal") || f.Name.EndsWith("Ermäßigt")) && f.FieldType == typeof(WindowsControlLibrary.SpecialControls.IntegerTextBox)
							&& !f.Name.StartsWith("tbStSchl") && ((WindowsControlLibrary.SpecialControls.IntegerTextBox)f.GetValue(form)).Value == 0)
							((WindowsControlLibrary.SpecialControls.IntegerTextBox)f.GetValue(form)).Value = ++konto;
					zahl("tbMwStneuErmäßigt").Value = 1772;
					// the right that Ausführen asks, given by hand
					new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
					form.Ausführen();
				}
				Assert.Equal("Umsatzsteuer 5%", Convert.ToString(db.getScalar("SELECT aBezeichnung FROM sachkonto WHERE Nummer=1772")));
				Assert.Equal("5.000000/1772", Convert.ToString(db.getScalar("SELECT CONCAT(s.fpSteuersatz,'/',k.Nummer) FROM steuerschluessel s JOIN sachkonto k ON k.SachkontoID=s.MwStKonto WHERE s.Nummer=12")));
				Assert.Equal(16m, Convert.ToDecimal(db.getScalar("SELECT s.fpSteuersatz FROM fibuparameter p JOIN steuerschluessel s ON s.SteuerschluesselID=p.StSchlVerkaufID")));
			}
		}
	}
}
