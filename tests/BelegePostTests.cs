using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client as the README makes it: the lock of a document after a refused
	/// Überführen, Belegstruktur anzeigen, the e-invoice file, Post > Postbücher > Weiterleiten with an attachment and the
	/// Zugang list of Post > Einrichtung > Postbuch. The licence keeps the document masks' Neu off: documents are made
	/// through the data classes, the masks' steps are run as their buttons and menus run them.
	/// </summary>
	public class BelegePostTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public BelegePostTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		private static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, Flags | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}

		private static object Aufrufen(object Objekt, string Name, params object[] Argumente)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(Flags | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == Name && x.GetParameters().Length == Argumente.Length);
				if (m != null)
					return m.Invoke(Objekt, Argumente);
			}
			throw new MissingMethodException(Objekt.GetType().Name, Name);
		}

		/// <summary>A customer (1) or supplier (2) with a German address.</summary>
		private int Partner(int Typ, int Nummer, string Firma)
		{
			return Db.InsertValues_ID("kunden", new Parameter("eTyp", Typ), new Parameter("Nummer", Nummer), new Parameter("aFirm1", Firma), new Parameter("ZBedID", 1),
				new Parameter("AnschriftID", Db.InsertValues_ID("anschrift", new Parameter("aStrasse", "Kaiserstr. 5"), new Parameter("aPLZ", "76131"), new Parameter("aOrt", "Karlsruhe"), new Parameter("LandID", 1))),
				new Parameter("BoniID", Db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", 1000000m))),
				new Parameter("Lieferzeit", -1), new Parameter("Angebotsfrist", -1), new Parameter("Auftragsbestaetigungsfrist", -1));
		}

		/// <summary>An article as Lager > Artikel stores it (in Stück, with or without stock keeping).</summary>
		private WaWi.Artikel.Artikelstamm.Artikel Artikel(string Nummer, bool Bestandsführung)
		{
			int ekf = Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m), new Parameter("EkEinheitID", 32));
			int ba = Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", Nummer), new Parameter("EKFaktorID", ekf), new Parameter("fpVKMenge", 1m), new Parameter("bBestandfuehrung", Bestandsführung));
			return WaWi.Artikel.Artikelstamm.Artikel.Load(Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", Nummer), new Parameter("aBez", Nummer)));
		}

		/// <summary>A saved document of the type with one line per (article, quantity, price).</summary>
		private BelegBase Beleg(BelegTyp Typ, int Partner, params (WaWi.Artikel.Artikelstamm.Artikel, decimal, decimal)[] Zeilen)
		{
			BelegBase beleg = Belege.BelegErzeugen(Typ);
			beleg.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(Partner);
			beleg.Bearbeiter = mandant.User;
			beleg.Save();
			// the delivery address the Logistik tab gives a document that is no main document
			if (!BelegTypen.IsHauptbeleg(Typ))
				new WaWi.Belege.Allgemein.Lieferanschrift(beleg).Save();
			foreach (var (artikel, menge, preis) in Zeilen)
			{
				BasisArtikelPosition pos = new BasisArtikelPosition(beleg, PositionsTyp.Artikel);
				pos.Artikel = artikel;
				// the tax key as the form's article entry gives it (the article's, in one of the document's slots)
				Belege.SteuerschlüsselZuweisen(pos, artikel, out _);
				pos.Menge = menge;
				pos.EinzelPreis = preis;
				beleg.Positionen.Add(pos);
				pos.Save();
			}
			beleg.Save();
			return beleg;
		}

		private long Sperre(int BelegID)
		{
			return Convert.ToInt64(Db.getScalar("SELECT VersionHash >> 32 FROM einkaufbeleg WHERE BelegID=?", new Parameter("id", BelegID)));
		}

		// Einkauf > Einkaufsbelege: BE 1 (a stock-kept article) > Überführen > Wareneingang is refused (stock booking
		// first, no lines to transfer); Beenden leaves BE 1 unlocked, so another user may edit it.
		[Fact]
		public void RefusedTransferLeavesTheSourceUnlockedAfterClosing()
		{
			BelegBase bestellung = Beleg(BelegTyp.Bestellung, Partner(2, 70101, "Holz Berger"), (Artikel("AM1-LAGER", true), 5m, 2m));
			bestellung.LeaveEditmode();
			Assert.Equal(0L, Sperre(bestellung.ID));
			using (WaWi.Belege.Einkauf.EinkaufsBelegEditFormular form = new WaWi.Belege.Einkauf.EinkaufsBelegEditFormular(BelegController.BelegLaden(bestellung.ID)))
			{
				form.Show();
				Application.DoEvents();
				Aufrufen(form, "Überführung", BelegTyp.Wareneingang);
				Assert.Equal(0, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM einkaufbeleg WHERE BelegTyp=? AND GeschaeftspartnerID=?", new Parameter("t", (int)BelegTyp.Wareneingang), new Parameter("p", bestellung.Geschäftspartner.ID))));
				form.Close();
			}
			Assert.Equal(0L, Sperre(bestellung.ID));
		}

		// Einkauf: in an Eingangsrechnung made from a Wareneingang, a line > Belegstruktur anzeigen lists the line's
		// predecessor (the Wareneingang) instead of an error box.
		[Fact]
		public void DocumentStructureOfAnInvoiceLineNamesItsGoodsReceipt()
		{
			BelegBase bestellung = Beleg(BelegTyp.Bestellung, Partner(2, 70102, "Holz Berger"), (Artikel("AM2-1", false), 3m, 4m));
			BelegBase wareneingang = new Belegüberführung().Komplettüberführung(null, bestellung, BelegTyp.Wareneingang, false, false, bestellung.Belegcontroller, null);
			bestellung.LeaveEditmode();
			BelegBase rechnung = new Belegüberführung().Komplettüberführung(null, wareneingang, BelegTyp.Eingangsrechnung, false, false, wareneingang.Belegcontroller, null);
			wareneingang.LeaveEditmode();
			rechnung.LeaveEditmode();
			using (WaWi.Belege.BaseGUI.BelegstrukturFormular struktur = new WaWi.Belege.BaseGUI.BelegstrukturFormular(BelegController.BelegLaden(rechnung.ID)))
			{
				ListViewItem zeile = Assert.Single(Feld<ListView>(struktur, "lvQuellbelege").Items.Cast<ListViewItem>());
				Assert.StartsWith("Wareneingang ", zeile.SubItems[3].Text);
			}
			foreach (BelegTyp typ in Enum.GetValues(typeof(BelegTyp)).Cast<BelegTyp>().Distinct())
				if (BelegTypenEnum.GetByID((int)BelegTypen.Map(typ)) != null)
					Assert.NotNull(BelegTypenEnum.GetByID((int)typ));
		}

		// Datei > Mandanten (address, USt-IdNr.), then Verkauf > Elektronische Rechnung of an invoice with lines at 19 %
		// and 7 %: the file names the seller's address with its country and VAT ID, the buyer's postcode and country, and
		// per rate basis, rate, tax and category; the totals are the sums of the rates' amounts.
		[Fact]
		public void ElectronicInvoiceHoldsAddressesVatIdAndTaxPerRate()
		{
			using (WindowsControlLibrary.Mandanten.Mandantenverwaltung firma = new WindowsControlLibrary.Mandanten.Mandantenverwaltung(mandant.User))
			{
				firma.Show();
				WindowsControlLibrary.AnschriftControls.AnschriftsFeld anschrift = Feld<WindowsControlLibrary.AnschriftControls.AnschriftsFeld>(firma, "ucAnschrift");
				anschrift.tbStraße.Text = "Hauptstr. 7";
				anschrift.tbPLZ.Text = "76133";
				anschrift.tbOrt.Text = "Karlsruhe";
				Feld<TextBox>(firma, "tbUstID").Text = "DE123456789";
				Aufrufen(firma, "buSpeichern_Click", firma, EventArgs.Empty);
			}
			Func<int, int> schlüssel = nummer => Convert.ToInt32(Db.getScalar("SELECT SteuerschluesselID FROM steuerschluessel WHERE Nummer=? AND SKRNummer=3", new Parameter("n", nummer)));
			WaWi.Artikel.Artikelstamm.Artikel voll = Artikel("AM3-19", false), ermäßigt = Artikel("AM3-7", false);
			Db.nonquery("UPDATE basisartikel SET StSchlVkID=? WHERE aMatchCode='AM3-19'", new Parameter("s", schlüssel(19)));
			Db.nonquery("UPDATE basisartikel SET StSchlVkID=? WHERE aMatchCode='AM3-7'", new Parameter("s", schlüssel(2)));
			BelegBase rechnung = Beleg(BelegTyp.Rechnung, Partner(1, 10101, "Muster GmbH"),
				(WaWi.Artikel.Artikelstamm.Artikel.Load(voll.ID), 3m, 10m), (WaWi.Artikel.Artikelstamm.Artikel.Load(ermäßigt.ID), 2m, 5m));
			rechnung.LeaveEditmode();

			System.Xml.Linq.XNamespace ram = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100";
			System.Xml.Linq.XDocument xml = System.Xml.Linq.XDocument.Parse(new WaWi.Belege.UBLXML.ZugferdXMLExport(mandant.User, rechnung, WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung(), true).XML);
			Func<System.Xml.Linq.XElement, string, string> wert = (e, name) => (string)e.Element(ram + name);
			System.Xml.Linq.XElement verkäufer = xml.Descendants(ram + "SellerTradeParty").Single(), käufer = xml.Descendants(ram + "BuyerTradeParty").Single();
			Assert.Equal(new[] { "76133", "Hauptstr. 7", "Karlsruhe", "DE" }, new[] { "PostcodeCode", "LineOne", "CityName", "CountryID" }.Select(n => wert(verkäufer.Element(ram + "PostalTradeAddress"), n)));
			Assert.Equal("DE123456789", wert(verkäufer.Element(ram + "SpecifiedTaxRegistration"), "ID"));
			Assert.Equal("VA", (string)verkäufer.Element(ram + "SpecifiedTaxRegistration").Element(ram + "ID").Attribute("schemeID"));
			Assert.Equal(new[] { "76131", "DE" }, new[] { "PostcodeCode", "CountryID" }.Select(n => wert(käufer.Element(ram + "PostalTradeAddress"), n)));
			string[] steuern = xml.Descendants(ram + "ApplicableTradeTax").Select(t => string.Join(" ", new[] { "BasisAmount", "RateApplicablePercent", "CalculatedAmount", "TypeCode", "CategoryCode" }.Select(n => wert(t, n)))).OrderBy(t => t).ToArray();
			Assert.Equal(new[] { "10.00 7.00 0.70 VAT S", "30.00 19.00 5.70 VAT S" }, steuern);
			System.Xml.Linq.XElement summen = xml.Descendants(ram + "SpecifiedTradeSettlementHeaderMonetarySummation").Single();
			Assert.Equal(new[] { "40.00", "40.00", "6.40", "46.40", "46.40" }, new[] { "LineTotalAmount", "TaxBasisTotalAmount", "TaxTotalAmount", "GrandTotalAmount", "DuePayableAmount" }.Select(n => wert(summen, n)));
		}

		// The Verkauf totals (Zusammenfassung) of a customer: an invoice line with a parts list sold to another customer
		// adds nothing to them.
		[Fact]
		public void CustomerTotalsLeaveOutPartsListsSoldToOthers()
		{
			BelegBase auftrag = Beleg(BelegTyp.Auftrag, Partner(1, 10105, "Fremd GmbH"), (Artikel("H6-STL", false), 1m, 10m));
			BelegBase rechnung = new Belegüberführung().Komplettüberführung(null, auftrag, BelegTyp.Rechnung, false, false, auftrag.Belegcontroller, null);
			int stückliste = Db.InsertValues_ID("stuecklisten", new Parameter("fpNetto", 10m), new Parameter("fpEKpreis", 1m));
			Db.InsertValues("stklst_positionen", new Parameter("StuecklistenID", stückliste), new Parameter("fpMenge", 2m), new Parameter("fpEK", 1m), new Parameter("fpEinzelpreis", 5m));
			Db.nonquery("UPDATE bestellungartikelpositionen SET StuecklisteID=? WHERE BestellungArtikelPositionenID IN (SELECT BestellungArtikelPositionenID FROM einkaufartikelpositionen WHERE BelegID=?)",
				new Parameter("s", stückliste), new Parameter("b", rechnung.ID));
			WaWi.Artikel.Auswertung.Historie.Zusammenfassung summen = new WaWi.Artikel.Auswertung.Historie.Zusammenfassung(FiBuModul.Base.WaWiBereich.Verkauf,
				WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(Partner(1, 10106, "Eigen GmbH")));
			Assert.Equal(0m, summen.MengeGesamt);
		}

		// Verkauf > Rechnung > Lieferanschrift: another customer picked in the dialog, then Abbrechen, leaves the
		// document's delivery address as it was.
		[Fact]
		public void CancelledDeliveryAddressDialogLeavesTheAddress()
		{
			BelegBase rechnung = Beleg(BelegTyp.Rechnung, Partner(1, 10107, "Muster GmbH"));
			WaWi.Belege.Allgemein.Lieferanschrift lieferanschrift = rechnung.Lieferanschriften[0];
			lieferanschrift.Anschrift.Ort = "Ulm";
			using (WaWi.Belege.BaseGUI.LieferanschriftDialog dialog = new WaWi.Belege.BaseGUI.LieferanschriftDialog(lieferanschrift, false))
			{
				dialog.Show();
				Feld<WaWi.Geschäftspartner.GeschäftspartnerPicker>(dialog, "ucKunde").Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(Partner(1, 10108, "Anders GmbH"));
				dialog.DialogResult = DialogResult.Cancel;
				dialog.Close();
			}
			Assert.Equal("Ulm", lieferanschrift.Anschrift.Ort);
		}

		/// <summary>The UBL export of the invoice (into a scratch folder, as Verkauf > Elektronische Rechnung writes it).</summary>
		private string Ubl(BelegBase Rechnung)
		{
			WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung einrichtung = WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
			string pfad = einrichtung.DokPfadERechnungExport;
			string ordner = Path.Combine(Path.GetTempPath(), "ubl_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(ordner);
			einrichtung.DokPfadERechnungExport = ordner + Path.DirectorySeparatorChar;
			try
			{
				return new WaWi.Belege.UBLXML.UBLXMLExport(mandant.User, Rechnung, einrichtung, true).xml;
			}
			finally
			{
				einrichtung.DokPfadERechnungExport = pfad;
				Directory.Delete(ordner, true);
			}
		}

		// Verkauf > Elektronische Rechnung (UBL) of an invoice of 100.00 net with a 5 % surcharge (Belegzuschlag): the
		// charge's Amount is the surcharge alone, 5.00 (base times 5/100), not base plus surcharge.
		[Fact]
		public void UblChargeAmountIsTheSurchargeAlone()
		{
			BelegBase rechnung = Beleg(BelegTyp.Rechnung, Partner(1, 10102, "Zuschlag GmbH"), (Artikel("UBL-Z", false), 4m, 25m));
			rechnung.EnergiekostenZuschlag = 5m;
			rechnung.LeaveEditmode();
			Assert.Equal(100m, rechnung.RohGesamtWertNetto);
			System.Text.RegularExpressions.Match zuschlag = System.Text.RegularExpressions.Regex.Match(Ubl(rechnung),
				"<cbc:ChargeIndicator>true</cbc:ChargeIndicator>.*?<cbc:Amount currencyID=\"[^\"]*\">([^<]*)</cbc:Amount>", System.Text.RegularExpressions.RegexOptions.Singleline);
			Assert.True(zuschlag.Success);
			Assert.Equal(5m, decimal.Parse(zuschlag.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture));
		}

		// Verkauf > Elektronische Rechnung (UBL): the CompanyIDs of the customer and of the company (tax scheme and legal
		// entity) name their identification scheme (31, the code of a tax ID), none with an empty schemeName.
		[Fact]
		public void UblNamesTheIdentificationSchemeOfBothParties()
		{
			BelegBase rechnung = Beleg(BelegTyp.Rechnung, Partner(1, 10103, "Schema GmbH"), (Artikel("UBL-S", false), 1m, 10m));
			rechnung.LeaveEditmode();
			string[] schemata = System.Text.RegularExpressions.Regex.Matches(Ubl(rechnung), "<cbc:CompanyID [^>]*schemeID=\"3\" schemeName=\"([^\"]*)\"")
				.Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).ToArray();
			Assert.Equal(new[] { "31", "31", "31", "31" }, schemata);
		}

		// Verkauf > Angebot, GAEB-Import of a tender (X83) with two categories of one item each: the opening text, each
		// category's heading and item get the position numbers 1 to 5, none twice.
		[Fact]
		public void GaebXmlTenderWithTwoCategoriesNumbersEachPositionOnce()
		{
			string datei = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lv_" + Guid.NewGuid().ToString("N") + ".x83");
			Func<string, string, string, string> kategorie = (nummer, titel, text) => "<BoQCtgy RNoPart=\"" + nummer + "\"><LblTx><p><span>" + titel + "</span></p></LblTx><BoQBody><Itemlist>" +
				"<Item RNoPart=\"0010\"><Qty>2</Qty><QU>Stk</QU><Description><OutlineText><OutlTxt><TextOutlTxt><p><span>" + text + "</span></p></TextOutlTxt></OutlTxt></OutlineText></Description></Item>" +
				"</Itemlist></BoQBody></BoQCtgy>";
			System.IO.File.WriteAllText(datei, "<?xml version=\"1.0\" encoding=\"utf-8\"?><GAEB xmlns=\"http://www.gaeb.de/GAEB_DA_XML/DA83/3.2\"><PrjInfo><NamePrj>Neubau Halle</NamePrj><LblPrj>B-17</LblPrj></PrjInfo>" +
				"<Award><BoQ><BoQInfo><Name>LV</Name><Date>2026-03-01</Date></BoQInfo><BoQBody>" + kategorie("01", "Erdarbeiten", "Aushub") + kategorie("02", "Mauerarbeiten", "Mauerwerk") + "</BoQBody></BoQ></Award></GAEB>");
			try
			{
				BelegBase angebot = Beleg(BelegTyp.Angebot, Partner(1, 10104, "Bauherr GmbH"));
				new WaWi.Belege.Allgemein.Lieferanschrift(angebot).Save();
				Assert.Equal(5, WaWi.Belege.GAEB.GAEBImportAngebot.FülleAngebot((WaWi.Belege.Verkauf.VerkaufsBeleg)angebot, datei, null));
				System.Collections.Generic.List<int> nummern = new System.Collections.Generic.List<int>();
				foreach (WaWi.Belege.Interfaces.IPosition position in angebot.Positionen)
					nummern.Add(position.BelegPosition);
				Assert.Equal(new[] { 1, 2, 3, 4, 5 }, nummern.OrderBy(n => n).ToArray());
			}
			finally
			{
				System.IO.File.Delete(datei);
			}
		}

		/// <summary>A timer that answers the mask's questions with the button named (German or English: Ja/Yes, Nein/No).</summary>
		private static Timer Antwort(DialogResult Ergebnis, params string[] Knöpfe)
		{
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				foreach (Form frage in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
					if (frage.Controls.Cast<Control>().Any(c => c is Button && Knöpfe.Contains(c.Text)))
						frage.DialogResult = Ergebnis;
			};
			timer.Start();
			return timer;
		}

		// Überführen, right-click on the quantity of a line whose main-document quantity is 0 (so 0 % at most), quantity 3
		// of 5: the percent box left with 0 keeps the quantity 3 instead of throwing.
		[Fact]
		public void TransferQuantityDialogTakesZeroPercentOfAZeroMaximum()
		{
			using (WaWi.Belege.BaseGUI.ÜberführungsMengeDlg dialog = new WaWi.Belege.BaseGUI.ÜberführungsMengeDlg(0m, 5m, 2m, 3m))
			{
				dialog.PostInit();
				dialog.Show();
				Aufrufen(dialog, "dtbPosMengePrz_Validated", dialog, EventArgs.Empty);
				Assert.Equal(3m, dialog.ÜbfMenge);
			}
		}

		// Post > Einrichtung > Postbuch, Zugang of a book with three users (L, LS, LX): the first removed (right-click >
		// Löschen, Ja), the last user's row shows his rights, Schreibrecht ticked there is stored for him; the removed user
		// is added again at once (Neu, chosen in the user list).
		[Fact]
		public void RemovedBookUserCanBeAddedAgainAndTheOtherRowsKeepTheirRights()
		{
			int bereich = Db.InsertValues_ID("bereiche", new Parameter("aBez", "Zugang"), new Parameter("lft", 7), new Parameter("rgt", 8), new Parameter("root", 7));
			int buch = Db.InsertValues_ID("postbuecher", new Parameter("BereichID", bereich), new Parameter("aBezeichnung", "Zugang"), new Parameter("Nummer", 4));
			int meyer = Db.InsertValues_ID("user", new Parameter("aUserName", "meyer"), new Parameter("aName", "Meyer"), new Parameter("eTyp", 0), new Parameter("dateAngelegt", DateTime.Now));
			int schulz = Db.InsertValues_ID("user", new Parameter("aUserName", "schulz"), new Parameter("aName", "Schulz"), new Parameter("eTyp", 0), new Parameter("dateAngelegt", DateTime.Now));
			WaWi.Postbuch.Postbuch postbuch = new WaWi.Postbuch.Postbuch(mandant.User, buch);
			foreach (var (benutzer, schreiben, löschen) in new[] { (mandant.User.ID, false, false), (meyer, true, false), (schulz, false, true) })
				new WaWi.Postbuch.Postbuchuser(mandant.User, postbuch, new WindowsControlLibrary.Benutzerverwaltung.User(mandant.User, benutzer)) { Leserecht = true, Schreibrecht = schreiben, Löschrecht = löschen }.Save();
			Func<int, string> rechte = benutzer => Db.gettext("SELECT CONCAT(Leserecht, Schreibrecht, Loeschrecht) FROM postbuchuser WHERE PostbuchID=" + buch + " AND UserID=" + benutzer) ?? "";

			using (PostbuchModul.PostEinrichtungFormular form = new PostbuchModul.PostEinrichtungFormular(mandant.User))
			{
				form.Show();
				Feld<WaWi.Postbuch.PostEinrichtungSuchPanel>(form, "ucSuchPanel").PostbücherListView.FindByTag(buch).Selected = true;
				Aufrufen(form, "Bearbeiten");
				ListView liste = Feld<ListView>(form, "lvUser");
				Func<int, ListViewItem> zeile = benutzer => liste.Items.Cast<ListViewItem>().Single(z => z.Tag is WaWi.Postbuch.Postbuchuser u && u.PBUser.ID == benutzer);
				zeile(mandant.User.ID).Selected = true;
				using (Antwort(DialogResult.Yes, "Ja", "Yes"))
					Aufrufen(form, "lvUser_ItemLöschen", liste, null);
				Assert.Equal("", rechte(mandant.User.ID));

				liste.SelectedItems.Cast<ListViewItem>().ToList().ForEach(z => z.Selected = false);
				zeile(schulz).Selected = true;
				Assert.Equal(new[] { true, false, true }, new[] { "cbLeserecht", "cbSchreibrecht", "cbLöschrecht" }.Select(n => Feld<CheckBox>(form, n).Checked));
				Feld<CheckBox>(form, "cbSchreibrecht").Checked = true;
				Assert.True((bool)Aufrufen(form, "Speichern"));
				Assert.Equal("111", rechte(schulz));
				Assert.Equal("110", rechte(meyer));

				Aufrufen(form, "Bearbeiten");
				using (Timer auswahl = new Timer { Interval = 100 })
				{
					auswahl.Tick += delegate
					{
						foreach (WindowsControlLibrary.Benutzerverwaltung.BenutzerverwaltungsFormular benutzer in Application.OpenForms.OfType<WindowsControlLibrary.Benutzerverwaltung.BenutzerverwaltungsFormular>().ToList())
						{
							Feld<ListView>(benutzer, "lvBenutzer").Items.Cast<ListViewItem>().Single(z => (int)z.Tag == mandant.User.ID).Selected = true;
							benutzer.DialogResult = DialogResult.OK;
						}
					};
					auswahl.Start();
					Aufrufen(form, "lvUser_ItemHinzufügen", liste, null);
				}
				Assert.Equal("000", rechte(mandant.User.ID));
			}
		}

		// Post > Postbücher on the first client (no Dokumentenpfade set: the folders lie beside the program), an entry of
		// the standard book with an1_anhang.txt under Anhänge, Weiterleiten to another book: the copy's folder holds the file,
		// postbuchdokumente registers it for the copy, and the copy's Anhänge list it and open it from there; no error box.
		[Fact]
		public void ForwardedEntryTakesItsAttachmentAlong()
		{
			string datei = Path.Combine(Path.GetTempPath(), "an1_anhang.txt");
			File.WriteAllText(datei, "Anhang");
			int bereich = Db.InsertValues_ID("bereiche", new Parameter("aBez", "Einkauf"), new Parameter("lft", 9), new Parameter("rgt", 10), new Parameter("root", 9));
			int buch = Db.InsertValues_ID("postbuecher", new Parameter("BereichID", bereich), new Parameter("aBezeichnung", "Einkauf"), new Parameter("Nummer", 5));
			new WaWi.Postbuch.Postbuchuser(mandant.User, new WaWi.Postbuch.Postbuch(mandant.User, buch), mandant.User) { Leserecht = true, Schreibrecht = true }.Save();
			WaWi.Postbuch.Postbucheintrag eintrag = new WaWi.Postbuch.Postbucheintrag(mandant.User);
			eintrag.Dokumenttyp = Db.InsertValues_ID("postdokumenttyp", new Parameter("aBezeichnung", "Brief"));
			eintrag.Firma = "Kern AG";
			eintrag.Save();
			eintrag.LeaveEditmode();
			int kopie = 0;
			try
			{
				using (Timer nein = Antwort(DialogResult.No, "Nein", "No"))
				using (Timer auswahl = new Timer { Interval = 100 })
				using (PostbuchModul.PostbuchFormular form = new PostbuchModul.PostbuchFormular(mandant.User))
				{
					// the book chosen in the dialog that Weiterleiten opens
					auswahl.Tick += delegate
					{
						foreach (PostbuchModul.PostEinrichtungFormular wahl in Application.OpenForms.OfType<PostbuchModul.PostEinrichtungFormular>().Where(f => f.Modal).ToList())
						{
							WaWi.Postbuch.PostEinrichtungSuchPanel bücher = Feld<WaWi.Postbuch.PostEinrichtungSuchPanel>(wahl, "ucSuchPanel");
							bücher.SucheBeginnen();
							bücher.PostbücherListView.FindByTag(buch).Selected = true;
							wahl.DialogResult = DialogResult.OK;
						}
					};
					auswahl.Start();
					form.Show();
					WaWi.Postbuch.PostSuchPanel panel = Feld<WaWi.Postbuch.PostSuchPanel>(form, "ucSuchPanel");
					panel.SucheBeginnen();
					panel.PostbuchListView.SetFocusSelection(panel.PostbuchListView.FindByTag(eintrag.ID), true);
					Aufrufen(form, "BearbeitenAusführen");
					typeof(WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl).GetMethod("Hinzufügen", Flags).Invoke(Feld<Control>(form, "docControl1"), new object[] { new[] { datei } });
					Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
					form.Weiterleiten();
				}
				kopie = Convert.ToInt32(Db.getScalar("SELECT MAX(PosteintragID) FROM posteintraege WHERE PostbuchID=" + buch));
				Assert.Equal("Anhang", File.ReadAllText(Path.Combine(kopie.ToString(), "an1_anhang.txt")));
				Assert.Equal(1, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM postbuchdokumente WHERE DOKUMENTENID=" + kopie + " AND ADATEINAME='an1_anhang.txt'")));
				using (WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl anhänge = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl())
				{
					anhänge.Initialize("postbuchdokumente");
					anhänge.Activate(kopie, "", new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(mandant.User).Postbuch, 0, true);
					ListViewItem zeile = Assert.Single(Feld<ListView>(anhänge, "lvDateien").Items.Cast<ListViewItem>());
					Assert.Equal("an1_anhang.txt", zeile.Text);
					Assert.Equal("Anhang", File.ReadAllText((string)((object[])zeile.Tag)[1]));
				}
			}
			finally
			{
				File.Delete(datei);
				foreach (int ordner in new[] { eintrag.ID, kopie })
					if (Directory.Exists(ordner.ToString()))
						Directory.Delete(ordner.ToString(), true);
			}
		}
	}
}
