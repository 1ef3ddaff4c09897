using System;
using System.Linq;
using System.Reflection;
using DatabaseLibrary;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Produktion > Materialscheine: Entnehmen books through the chosen slip, which the mask loads
	/// by its ID alone; a client database of its own, made from the shipped schema.
	/// </summary>
	public class MaterialscheinEntnahmeTests : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_matentn");
		private readonly User user;

		public MaterialscheinEntnahmeTests()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Entnahme-Test"), new Parameter("SprachID", 1));
			user = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			user.Datenbankverbindung.Close();
			datenbank.Dispose();
		}

		private object Wert(string Sql, params Parameter[] Werte) => user.Datenbankverbindung.getScalar(Sql, Werte);

		private static T Feld<T>(object Objekt, string Name)
		{
			return (T)Objekt.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Objekt);
		}

		// An order of a routing whose work step takes material M-1 from place 1, which holds 80; the mask makes the order's
		// slip, then Entnehmen 12 of the material position, Rückgabe 2 and Entnehmen 3: each books once and the mask reports
		// the booking. The new slip has no positions yet, so loading it loads no order; the reload after the first booking
		// (Reject) read that empty order and reported "Object reference not set…" after the booking.
		[Fact]
		public void WithdrawalThroughTheSlipBooksOnceAndReportsNoError()
		{
			Buchungen();
			Assert.Equal(3, Convert.ToInt32(Wert("SELECT COUNT(*) FROM lagerbewegung")));
		}

		// After those bookings the 13 withdrawn lie in two stock objects (10 and 3); Rückgabe 13 returns each
		// its share, two movements of 13 in all. The return's positions shared one list of objects, so each position returned
		// its quantity for every object seen so far (10, 10, 3, 3: stock 93, an object at -10).
		[Fact]
		public void ReturnOverTwoStockObjectsBooksTheQuantityReturned()
		{
			int blech = Buchungen(Tuple.Create(false, "13", 80m, 0m));
			Assert.Equal(13m, Convert.ToDecimal(Wert("SELECT SUM(ABS(fpMenge)) FROM lagerbewegung WHERE LagerbewegungID > 3")));
			Assert.Equal(80m, Convert.ToDecimal(Wert("SELECT SUM(fpMenge) FROM lagereinzelobjekte WHERE VariantenID=@v AND LagerplatzID=1", new Parameter("v", blech))));
		}

		/// <summary>The bookings above through the mask, then those given (Entnehmen or Rückgabe, quantity, stock, withdrawn); returns the material.</summary>
		private int Buchungen(params Tuple<bool, string, decimal, decimal>[] Weitere)
		{
			DB_Connection db = user.Datenbankverbindung;
			db.InsertValues("ppseinheit", new Parameter("EinheitID", 1), new Parameter("KategorieID", 1), new Parameter("fpFaktor", 1m), new Parameter("bDefault", true), new Parameter("aBez", "Stück"));
			db.InsertValues("ppseinheit", new Parameter("EinheitID", 11), new Parameter("KategorieID", 2), new Parameter("fpFaktor", 1m), new Parameter("bDefault", true), new Parameter("aBez", "Minute"));
			EinheitenTabelle.Neuladen();
			db.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", db.InsertValues_ID("anschrift", new Parameter("aOrt", "Ulm"))), new Parameter("aNummer", "1"), new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Regal"),
				new Parameter("bDefault", true), new Parameter("eTyp", WaWi.Artikel.Lagerverwaltung.LagerTyp.Normal.ID));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 1), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1), new Parameter("Nummer", 1), new Parameter("bDefault", true));
			foreach (int typ in new[] { WaWi.Artikel.Lagerverwaltung.LagerTyp.Lieferantenkonsignationslager.ID, WaWi.Artikel.Lagerverwaltung.LagerTyp.Kundenbeistelllager.ID, WaWi.Artikel.Lagerverwaltung.LagerTyp.Lieferantenbeistelllager.ID })
			{
				db.InsertValues("lagerbereich", new Parameter("LagerbereichID", typ), new Parameter("LagerOrtID", 1), new Parameter("aNummer", typ.ToString()), new Parameter("eTyp", typ));
				db.InsertValues("lagerplatz", new Parameter("LagerplatzID", typ), new Parameter("LagerbereichID", typ), new Parameter("LagerortID", 1), new Parameter("Nummer", typ), new Parameter("bDefault", true));
			}
			db.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", 1));
			db.InsertValues("wawieinrichtung", new Parameter("WaWiEinrichtungID", 1));
			int tech = db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "T-1"), new Parameter("aBezeichnung", "Gehäuse"), new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 1));
			int ekf = db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 1));
			db.InsertValues("varianten", new Parameter("BasisArtikelID", db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "Gehäuse"), new Parameter("EKFaktorID", ekf))),
				new Parameter("aArtikelNummer", "T-1"), new Parameter("TechnologieID", tech));
			int blech = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "Blech"), new Parameter("EKFaktorID", ekf),
				new Parameter("fpFaktorVKzuPPS", 1m), new Parameter("bBestandfuehrung", true))), new Parameter("aArtikelNummer", "M-1"));
			int ag = db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-1"), new Parameter("aBezeichnung", "Biegen"), new Parameter("bEigenleistbar", 1),
				new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 1), new Parameter("fpDurchschnittDauerWE", 11));
			db.InsertValues("eigenleistung", new Parameter("ArbeitsgangID", ag), new Parameter("fpRuestzeitWE", 11), new Parameter("fpDurchlaufzeitWE", 11), new Parameter("fpDurchlaufzeitMaschWE", 11),
				new Parameter("fpTransportzeitWE", 11), new Parameter("fpLiegezeitWE", 11));
			int pos = db.InsertValues_ID("techposition", new Parameter("TechnologieID", tech), new Parameter("KomponentID", ag), new Parameter("PosNummer", 10), new Parameter("bCanEigen", 1));
			db.InsertValues("techposmatzuordnung", new Parameter("OberTechnologieID", tech), new Parameter("TechnologieID", DBNull.Value), new Parameter("TechPosID", pos), new Parameter("VariantenID", blech),
				new Parameter("fpMengeVar", 2), new Parameter("fpMengeVarWE", 1), new Parameter("fpMengeFixWE", 1), new Parameter("fpLieferzeitWE", 11), new Parameter("fpEntnommenWE", 1),
				new Parameter("bLagerentnahme", true));
			db.InsertValues("lagereinzelobjekte", new Parameter("VariantenID", blech), new Parameter("LagerplatzID", 1), new Parameter("fpMenge", 80m));
			db.InsertValues("lagervariante", new Parameter("VariantenID", blech), new Parameter("LagerplatzID", 1), new Parameter("fpBestand", 80m));
			int jahr = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(DateTime.Today.Year, 1, 1)), new Parameter("dateEnde", new DateTime(DateTime.Today.Year, 12, 31)));
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", FiBuModul.FiBuEinrichtung.SachKontoRahmen.SKR03.ID), new Parameter("GeschaeftsJahrID", jahr), new Parameter("Nachkomma", 2));
			foreach (Type t in new[] { typeof(FiBuModul.FiBuEinrichtung.FiBuParameter), typeof(FiBuModul.Buchungsperiode.BuchungPeriode), typeof(FiBuModul.Steuerschlüssel.Steuerschlüssel) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			PPS.Fertigungsaufträge.Fertigungsauftrag auftrag = new PPS.Fertigungsaufträge.Fertigungsauftrag();
			auftrag.Bearbeiter = user;
			auftrag.Sollmenge = new WertEinheit(10m, EinheitenTabelle.GetEinheitByID(1));
			auftrag.Zusatzmenge = new WertEinheit(0m, EinheitenTabelle.GetEinheitByID(1));
			auftrag.CreateFertigungsauftrag(new PPS.Planung.Technologien.Technologie(tech), false, false, false);
			auftrag.Save();
			auftrag.LeaveEditmode();
			db.nonquery("UPDATE fertigungsauftragsposition SET fpSollmenge=IF(eTyp=@t, 20, 10) WHERE AuftragID=@a", new Parameter("t", WindowsControlLibrary.Interfaces.FAPositionsTyp.Material.ID), new Parameter("a", auftrag.ID));
			db.nonquery("UPDATE techposmatzuordnung SET LagerplatzID=1");
			using (MaterialentnahmeFormular form = new MaterialentnahmeFormular())
			{
				form.Show();
				form.GetType().GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				form.NeuerSchein(Convert.ToString(Wert("SELECT aAuftragNummer FROM fertigungsauftrag WHERE AuftragID=@a", new Parameter("a", auftrag.ID))));
				form.Scheine.Items[0].Selected = true;
				foreach (Tuple<bool, string, decimal, decimal> buchung in new[] { Tuple.Create(true, "12", 68m, 12m), Tuple.Create(false, "2", 70m, 10m), Tuple.Create(true, "3", 67m, 13m) }.Concat(Weitere))
				{
					form.Material.Items[0].Selected = true;
					Feld<WindowsControlLibrary.BaseControls.ZephirTextBox>(form, "tbMenge").Text = buchung.Item2;
					bool gebucht = form.Buchen(buchung.Item1);
					Assert.Equal((buchung.Item1 ? "Entnommen: " : "Zurückgegeben: ") + buchung.Item2, form.Meldung);
					Assert.True(gebucht);
					Assert.Equal(buchung.Item3, Convert.ToDecimal(Wert("SELECT fpBestand FROM lagervariante WHERE VariantenID=@v", new Parameter("v", blech))));
					Assert.Equal(buchung.Item4, Convert.ToDecimal(Wert("SELECT fpEntnahme FROM fertigungsauftragsposition WHERE PositionID=@p", new Parameter("p", form.Material.Items[0].Tag))));
				}
			}
			return blech;
		}
	}
}
