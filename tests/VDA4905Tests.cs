using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database for the VDA 4905 call-off import: client, currency, tax keys, store, payment terms; customer
	/// 10001 with the transfer numbers K4711/L0815 (its own VDA master), its plant W01/unloading point T3 as a contact
	/// with a delivery address, article A-4711 assigned to the customer part number SN-4711.
	/// </summary>
	public sealed class VDA4905Fixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_vda4905");
		public readonly string Ordner = Path.Combine(Path.GetTempPath(), "vda4905_" + Guid.NewGuid().ToString("N").Substring(0, 8));

		public VDA4905Fixture()
		{
			Directory.CreateDirectory(Ordner);
			DB_Connection db = datenbank.Conn;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			int jahrID = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)));
			int nullschlüssel = db.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 0), new Parameter("aBezeichnung", "Nullschlüssel"), new Parameter("bAktiv", true), new Parameter("eSchluesselart", SchlüsselArt.NullSchlüssel.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			int forderungen = db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1400), new Parameter("aBezeichnung", "Forderungen"));
			int verbindlichkeiten = db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1600), new Parameter("aBezeichnung", "Verbindlichkeiten"));
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", SachKontoRahmen.SKR03.ID), new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2),
				new Parameter("StSchlVerkaufID", nullschlüssel), new Parameter("StSchlEinkaufID", nullschlüssel), new Parameter("KontoForderungen", forderungen), new Parameter("KontoVerbindlichkeiten", verbindlichkeiten));
			db.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", DateTime.Today), new Parameter("dateRefDatum", DateTime.Today));
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			db.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
			db.InsertValues("anschrift", new Parameter("AnschriftID", 2), new Parameter("aOrt", "Werk Bruchsal"));
			db.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Regal"), new Parameter("bDefault", true), new Parameter("eTyp", 1));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 1), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1), new Parameter("bDefault", true));
			db.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", 1));
			db.InsertValues("zahlungsbedingungen", new Parameter("ZBedID", 1), new Parameter("aMatchcode", "1"), new Parameter("NettoTage", "30"), new Parameter("SkontoTage", "0"), new Parameter("SkontoTage2", "0"));
			db.InsertValues("wawieinrichtung", new Parameter("WaWiEinrichtungID", 1), new Parameter("EKZahlungsbedingungID", 1), new Parameter("VKZahlungsbedingungID", 1));
			db.InsertValues("kunden", new Parameter("KundenID", 1), new Parameter("Nummer", 10001), new Parameter("eTyp", 1), new Parameter("aFirm1", "Karosseriewerk Süd"), new Parameter("AnschriftID", 1),
				new Parameter("ZBedID", 1), new Parameter("WaehrungID", 1), new Parameter("aVDATransferOrdner", Path.Combine(Ordner, "Archiv")));
			db.InsertValues("tage", new Parameter("TagID", 0), new Parameter("Tag", 0), new Parameter("aTagValue", "0"));
			db.InsertValues("vdamasterkunde", new Parameter("kundeid", 1), new Parameter("masterid", 1));
			db.InsertValues("vda4905gpzuordnung", new Parameter("kundeID", 1), new Parameter("kundenNr", "K4711"), new Parameter("lieferantenNr", "L0815"));
			db.InsertValues("anrede", new Parameter("AnredeID", 1), new Parameter("aAnrede", "Herr"));
			db.InsertValues("titel", new Parameter("TitelID", 1), new Parameter("aTitel", ""));
			db.InsertValues("ansprechpartner", new Parameter("KundenID", 1), new Parameter("AnschriftID", 2), new Parameter("AnredeID", 1), new Parameter("TitelID", 1),
				new Parameter("aName", "Wareneingang"), new Parameter("aVDAcode", "W01T3"));
			int ekFaktor = db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
			db.InsertValues("basisartikel", new Parameter("BasisArtikelID", 100), new Parameter("EKFaktorID", ekFaktor), new Parameter("fpVKMenge", 1m));
			db.InsertValues("varianten", new Parameter("VariantenID", 100), new Parameter("BasisArtikelID", 100), new Parameter("aArtikelNummer", "A-4711"), new Parameter("aBez", "Türscharnier"));
			db.InsertValues("vda4905artikelzuordnung", new Parameter("variantenID", 100), new Parameter("kundenID", 1), new Parameter("aSachnummerKunde", "SN-4711"));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			CachesVerwerfen();
		}

		/// <summary>The bookkeeping, tax key, store, store settings, unit and WaWi caches are static: read them from this client.</summary>
		private static void CachesVerwerfen()
		{
			foreach (Type t in new[] { typeof(FiBuParameter), typeof(Steuerschlüssel), typeof(WaWi.Artikel.Lagerverwaltung.LagerManager) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				{
					if (f.GetValue(null) is System.Collections.IDictionary cache)
						cache.Clear();
					else if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				}
			typeof(WaWi.Artikel.Lagerverwaltung.LagerEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			EinheitenTabelle.Neuladen();
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
			CachesVerwerfen();
			Directory.Delete(Ordner, true);
		}
	}

	/// <summary>
	/// Datei > Import > Lieferabrufe VDA4905 (VerkaufsBelegeFormular.VDA4905import): the reader, the import dialog and the
	/// import that the sales overview loads by name, on a call-off file made here.
	/// </summary>
	public class VDA4905Tests : IClassFixture<VDA4905Fixture>
	{
		private readonly VDA4905Fixture mandant;

		public VDA4905Tests(VDA4905Fixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static string Satz(string inhalt) => inhalt.PadRight(128) + "\r\n";

		/// <summary>
		/// A VDA 4905 file (511 header, one 512 call-off of the customer part number for plant W01 / unloading point T3
		/// and order 4500000123, one 513 with two schedule lines, 519 counts) in the fixture's folder.
		/// </summary>
		private string Datei(string name, string sachnummer, int übertragung)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(Satz("51102K4711    L0815    " + (übertragung - 1).ToString("00000") + übertragung.ToString("00000") + "260310000000"));
			sb.Append(Satz("51201W01000000042260310000000041260301" + sachnummer.PadRight(22) + "A-4711".PadRight(22) + "004500000123" + "T3   " + "Z1  " + "ST" + " 00S"));
			sb.Append(Satz("51301260305" + "00000077" + "260304" + "000000010000" + "0000001500" + "260401000000100" + "260415000000250" + "000000"));
			sb.Append(Satz("51901" + "0000001" + "0000001" + "0000001" + "0000000" + "0000000" + "0000000" + "0000001" + "0000000"));
			string pfad = Path.Combine(mandant.Ordner, name);
			File.WriteAllText(pfad, sb.ToString(), Encoding.Default);
			return pfad;
		}

		private static IVDAreader Lesen(string datei)
		{
			IVDAreader leser = (IVDAreader)ObjectSupport.ObjectLoader(Dlls.EDI, "VDA.VDA4905");
			Assert.Equal("", leser.LoadFile(datei));
			Assert.True(leser.IsOK);
			return leser;
		}

		// The import creates the customer's sales order of the call-off (order number 4500000123 as its second
		// number) with one line per schedule date, at the plant's delivery address, and stores the history rows
		// and the transfer number.
		[Fact]
		public void CallOffFileCreatesTheOrderWithOneLinePerScheduleDateAndItsHistory()
		{
			IVDAreader leser = Lesen(Datei("abruf1.vda", "SN-4711", 2));
			using (IVDA4905dialog dialog = (IVDA4905dialog)ObjectSupport.ObjectLoader(Dlls.EDI, "VDA.VDA4905dialog"))
			{
				dialog.Initialize(leser);
				Assert.True(((VDA.VDA4905dialog)dialog).Übernehmen(), ((VDA.VDA4905dialog)dialog).Meldungen);
			}
			Assert.Equal(1, leser.MasterKundenID);
			leser.CreateImport().LieferabrufImport(null);
			// the closing list the sales overview shows after the import: both schedule lines tied to their order lines
			using (IVDA4905dialog fertig = (IVDA4905dialog)ObjectSupport.ObjectLoader(Dlls.EDI, "VDA.VDA4905fertigDialog"))
				fertig.Initialize(leser);
			Assert.All(leser.Unsortiert(), a => Assert.NotNull(a.BelegPos));

			WaWi.Belege.Verkauf.VerkaufsBeleg auftrag = WaWi.Belege.Verkauf.VerkaufsBeleg.LadeAuftrag("4500000123", 1);
			Assert.NotNull(auftrag);
			IArtikelPosition[] positionen = auftrag.ArtikelPositionen.Cast<IArtikelPosition>().OrderBy(p => (DateTime)p.FälligkeitsDatum.Date).ToArray();
			Assert.Equal(2, positionen.Length);
			Assert.Equal(new[] { 100m, 250m }, positionen.Select(p => p.Menge));
			Assert.Equal(new[] { new DateTime(2026, 4, 1), new DateTime(2026, 4, 15) }, positionen.Select(p => (DateTime)p.FälligkeitsDatum.Date));
			Assert.All(positionen, p => Assert.Equal(100, p.ArtikelID));
			Assert.All(positionen, p => Assert.Equal("SN-4711", p.Bestellnummer));
			Assert.Equal("W01", positionen[0].Lieferanschrift.VDAwk.Trim());

			var historie = VDA.VDA4905ImportHistorie.Laden(DateTime.Today, DateTime.Today, 1);
			Assert.Equal(2, historie.Count);
			Assert.All(historie, h => Assert.Equal(2, h.DFÜNummer));
			Assert.Equal(new[] { 100m, 250m }, historie.OrderBy(h => h.Lieferdatum).Select(h => h.MengeNeu));
			Assert.Equal(2, Convert.ToInt32(mandant.Db.getScalar("SELECT letzteNummer FROM vda4905uenummer WHERE kundeID=1")));
		}

		// A schedule line given as a calendar week (after the period mark 555555; month 00, day field = week 16 of 2026) is
		// due from the Monday of that week, 13 April 2026, through its Sunday.
		[Fact]
		public void WeekScheduleLineRunsFromMondayToSundayOfItsWeek()
		{
			string datei = Datei("abruf3.vda", "SN-4711", 4);
			File.WriteAllText(datei, File.ReadAllText(datei, Encoding.Default).Replace("260415000000250000000" + new string(' ', 15), "555555000000000260016000000250000000"), Encoding.Default);
			IVDAreader leser = Lesen(datei);
			IVDAabrufdatum woche = leser.Daten[0].Liefertermine.Single(a => a.Menge == 250);
			Assert.Equal(new DateTime(2026, 4, 13), woche.LieferVon);
			Assert.Equal(new DateTime(2026, 4, 19), woche.LieferBis);
		}

		// A backlog slot (key 333333, no date) before the dated slots is read with its quantity, and the slots after it too.
		[Fact]
		public void BacklogSlotIsReadWithTheDatedSlotsAfterIt()
		{
			string datei = Datei("abruf4.vda", "SN-4711", 5);
			File.WriteAllText(datei, File.ReadAllText(datei, Encoding.Default).Replace("260401000000100", "333333000000030260401000000100"), Encoding.Default);
			IVDAabrufdatum[] slots = Lesen(datei).Daten[0].Liefertermine.ToArray();
			Assert.Equal(new[] { 30, 100, 250 }, slots.Select(a => a.Menge));
			Assert.Equal(VDAdatumSchlüssel.Rückstand, slots[0].DatumSchlüssel);
		}

		// A customer part number without an article (none assigned, none with it as second article number) is named,
		// and the dialog does not let the import start.
		[Fact]
		public void UnknownCustomerPartNumberIsReportedAndBlocksTheImport()
		{
			IVDAreader leser = Lesen(Datei("abruf2.vda", "SN-9999", 3));
			using (VDA.VDA4905dialog dialog = new VDA.VDA4905dialog())
			{
				dialog.Initialize(leser);
				Assert.False(dialog.Übernehmen());
				Assert.Contains("Kundensachnummer SN-9999 ist noch kein Artikel zugewiesen.", dialog.Meldungen);
			}
			Assert.Null(leser.Daten[0].Artikel);
		}
	}
}
