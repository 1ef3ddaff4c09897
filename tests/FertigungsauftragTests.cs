using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Technologien;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Produktion > Fertigung > Fertigungsaufträge: the order list (FertigungsauftragFormular) and the order data class,
	/// on the production tests' client database.
	/// </summary>
	[Collection("Produktion")]
	public class FertigungsauftragTests
	{
		private readonly ProduktionFixture mandant;

		public FertigungsauftragTests(ProduktionFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM mandant")) == 0)
			{
				// the client's currency (the routing position dialog names it)
				mandant.Db.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"));
				mandant.Db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Produktion-Test"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			}
			// the units of quantities and times the orders and routings keep (piece; minute, hour)
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM ppseinheit")) == 0)
			{
				mandant.Db.InsertValues("ppseinheit", new Parameter("EinheitID", 1), new Parameter("KategorieID", 1), new Parameter("fpFaktor", 1m),
					new Parameter("bDefault", true), new Parameter("aBez", "Stück"), new Parameter("aEinheitenzeichen", "Stk"));
				mandant.Db.InsertValues("ppseinheit", new Parameter("EinheitID", 11), new Parameter("KategorieID", 2), new Parameter("fpFaktor", 1m),
					new Parameter("bDefault", true), new Parameter("aBez", "Minute"), new Parameter("aEinheitenzeichen", "min"));
				mandant.Db.InsertValues("ppseinheit", new Parameter("EinheitID", 12), new Parameter("KategorieID", 2), new Parameter("fpFaktor", 60m),
					new Parameter("aBez", "Stunde"), new Parameter("aEinheitenzeichen", "h"));
			}
			EinheitenTabelle.Neuladen();
			// the stock an order books its product into (store, area, place and the stock set-up naming them)
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM lagereinrichtung")) == 0)
			{
				mandant.Db.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
				mandant.Db.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
				mandant.Db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Regal"),
					new Parameter("bDefault", true), new Parameter("eTyp", WaWi.Artikel.Lagerverwaltung.LagerTyp.Normal.ID));
				mandant.Db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 1), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1), new Parameter("Nummer", 1), new Parameter("bDefault", true));
				mandant.Db.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", 1));
			}
			// the order mask reads the article's book-keeping settings: a business year and the FiBu parameters of this
			// client (cached statically with the connection that loaded them first: read anew)
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM fibuparameter")) == 0)
			{
				int jahrID = mandant.Db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(DateTime.Today.Year, 1, 1)), new Parameter("dateEnde", new DateTime(DateTime.Today.Year, 12, 31)));
				mandant.Db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", FiBuModul.FiBuEinrichtung.SachKontoRahmen.SKR03.ID), new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2));
			}
			foreach (Type t in new[] { typeof(FiBuModul.FiBuEinrichtung.FiBuParameter), typeof(FiBuModul.Buchungsperiode.BuchungPeriode), typeof(FiBuModul.Steuerschlüssel.Steuerschlüssel) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}

		private static T Feld<T>(object form, string name)
		{
			Type t = form.GetType();
			FieldInfo f = null;
			while (f == null && t != null)
			{
				f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return (T)f.GetValue(form);
		}

		private static object Aufrufen(object form, string name)
		{
			return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(form, null);
		}

		/// <summary>
		/// An article and its routing (technology, same number) with one work step (own performance) and one material
		/// (a second article) on it, as the routing mask stores them.
		/// </summary>
		private int TechnologieAnlegen(string nummer)
		{
			int material;
			return TechnologieAnlegen(nummer, out material);
		}

		private int TechnologieAnlegen(string nummer, out int matVariante)
		{
			int techID = Convert.ToInt32(mandant.Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", nummer), new Parameter("aBezeichnung", "Gehäuse " + nummer),
				new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 1)));
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 1));
			int basis = Convert.ToInt32(mandant.Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "Gehäuse " + nummer), new Parameter("EKFaktorID", ekf)));
			mandant.Db.InsertValues("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", nummer), new Parameter("TechnologieID", techID));
			int matBasis = Convert.ToInt32(mandant.Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "Blech " + nummer), new Parameter("EKFaktorID", ekf)));
			mandant.Db.InsertValues("varianten", new Parameter("BasisArtikelID", matBasis), new Parameter("aArtikelNummer", "M-" + nummer));
			matVariante = Convert.ToInt32(mandant.Db.getScalar("SELECT VariantenID FROM varianten WHERE aArtikelNummer=@nr", new Parameter("nr", "M-" + nummer)));

			int agID = Convert.ToInt32(mandant.Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-" + nummer), new Parameter("aBezeichnung", "Biegen"),
				new Parameter("bEigenleistbar", 1), new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 1), new Parameter("fpDurchschnittDauerWE", 11)));
			mandant.Db.InsertValues("eigenleistung", new Parameter("ArbeitsgangID", agID), new Parameter("fpRuestzeit", 10), new Parameter("fpRuestzeitWE", 11),
				new Parameter("fpDurchlaufzeit", 5), new Parameter("fpDurchlaufzeitWE", 11), new Parameter("fpDurchlaufzeitMaschWE", 11),
				new Parameter("fpTransportzeitWE", 11), new Parameter("fpLiegezeitWE", 11));
			int posID = Convert.ToInt32(mandant.Db.InsertValues_ID("techposition", new Parameter("TechnologieID", techID), new Parameter("KomponentID", agID),
				new Parameter("PosNummer", 10), new Parameter("bCanEigen", 1)));
			mandant.Db.InsertValues("techposmatzuordnung", new Parameter("OberTechnologieID", techID), new Parameter("TechnologieID", DBNull.Value), new Parameter("TechPosID", posID), new Parameter("VariantenID", matVariante),
				new Parameter("fpMengeVar", 2), new Parameter("fpMengeVarWE", 1), new Parameter("fpMengeFixWE", 1), new Parameter("fpLieferzeitWE", 11), new Parameter("fpEntnommenWE", 1));
			return techID;
		}

		/// <summary>An order of the routing as the order mask stores it: head and main position (the routing's article).</summary>
		private int AuftragAnlegen(int techID, string nummer, decimal menge)
		{
			// the order works on its own copy of the routing (KopieNummer above 0), as the order list looks for
			int kopie = mandant.Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", nummer), new Parameter("aBezeichnung", "Gehäuse " + nummer),
				new Parameter("KopieNummer", 1), new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 1));
			int id = mandant.Db.InsertValues_ID("fertigungsauftrag", new Parameter("TechnologieID", kopie), new Parameter("OriginalTechnologieID", techID), new Parameter("aAuftragnummer", new Random().Next(100000, 999999)),
				new Parameter("fpSollmenge", menge), new Parameter("fpSollmengeWE", 1), new Parameter("fpZusatzmengeWE", 1),
				new Parameter("fpMinSollmengeWE", 1), new Parameter("fpAusschussWE", 1),
				new Parameter("eStatus", FertigungsauftragStatus.Erstellt.ID), new Parameter("eArt", FertigungsauftragArt.Lagerauftrag.ID),
				new Parameter("Bearbeiter", mandant.User.ID), new Parameter("ErstelltVon", mandant.User.ID), new Parameter("dateAngelegt", DateTime.Now));
			mandant.Db.InsertValues("fertigungsauftragsposition", new Parameter("AuftragID", id), new Parameter("OberPositionID", DBNull.Value),
				new Parameter("KomponentenID", kopie), new Parameter("eTyp", FAPositionsTyp.Technologie.ID), new Parameter("aPositionsNummer", "1"),
				new Parameter("fpSollmenge", menge), new Parameter("fpSollmengeWE", 1), new Parameter("fpIstmengeWE", 1), new Parameter("fpMehrarbeitWE", 1),
				new Parameter("fpNacharbeitWE", 1), new Parameter("fpAusschussWE", 1), new Parameter("fpEingelagertWE", 1), new Parameter("fpEntnahmeWE", 1),
				new Parameter("fpMengeEFWE", 1), new Parameter("fpMengeFFWE", 1), new Parameter("fpMengeLagerWE", 1), new Parameter("fpSeriennrMengeWE", 1),
				new Parameter("fpSollmengeOhneAusschussWE", 1), new Parameter("fpRuestzeitIstWE", 11), new Parameter("fpRuestzeitSollWE", 11),
				new Parameter("fpSollzeitWE", 11), new Parameter("fpIstzeitWE", 11), new Parameter("fpSollzeitMaschineWE", 11), new Parameter("fpIstzeitMaschineWE", 11));
			return id;
		}

		// Produktion > Fertigung > Fertigungsaufträge: the order list finds a stored order of an article's routing, and the
		// order, read through its data class, is saved with a new target quantity.
		[Fact]
		public void OrderIsListedAndSavedWithNewQuantity()
		{
			string nummer = "FA-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int techID = TechnologieAnlegen(nummer);
			int id = AuftragAnlegen(techID, nummer, 25m);

			using (FertigungsauftragFormular form = new FertigungsauftragFormular())
			{
				form.Show();
				FertigungsauftragSuchPanel panel = Feld<FertigungsauftragSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				ToolTipVirtualListView liste = panel.AufträgeListView;
				bool gefunden = false;
				for (int i = 0; i < liste.ItemCount; i++)
					gefunden |= Equals(liste.Items2[i].Tag, id);
				Assert.True(gefunden);
			}

			Fertigungsauftrag auftrag = new Fertigungsauftrag(id);
			Assert.Equal(nummer, auftrag.Technologie.TechnologieNummer);
			// the order mask (opened from the list) shows the order; a new target quantity entered is saved
			using (FertigungsauftragEditForm edit = new FertigungsauftragEditForm(auftrag))
			{
				edit.Show();
				Assert.Equal(auftrag.VolleNummer, Feld<Control>(edit, "tbAuftragsnummer").Text);
				EinheitenControl soll = Feld<EinheitenControl>(edit, "ucSollmenge");
				Assert.Equal(25m, soll.Wert);
				soll.Wert = 40m;
				Aufrufen(edit, "DatenUebernehmen");
				auftrag.SetModified();
				Aufrufen(edit, "UpdateButtons");
				Assert.True((bool)Aufrufen(edit, "Speichern"));
			}
			auftrag.LeaveEditmode();
			Assert.Equal(40m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpSollmenge FROM fertigungsauftrag WHERE AuftragID=@id", new Parameter("id", id))));
		}

		// Produktion > Fertigung > Fertigungsaufträge, "Neu": an order made from an article's routing takes over its work
		// step and material list (as the order mask does when a routing is chosen) and is saved with them.
		[Fact]
		public void OrderFromArticleRoutingIsSavedWithItsMaterial()
		{
			string nummer = "FN-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int material;
			int techID = TechnologieAnlegen(nummer, out material);

			Fertigungsauftrag auftrag = new Fertigungsauftrag();
			auftrag.Bearbeiter = mandant.User;
			auftrag.Sollmenge = new WertEinheit(25m, EinheitenTabelle.GetEinheitByID(1));
			auftrag.Zusatzmenge = new WertEinheit(0m, EinheitenTabelle.GetEinheitByID(1));
			auftrag.CreateFertigungsauftrag(new Technologie(techID), false, false, false);
			auftrag.Save();

			Assert.False(auftrag.IsNew);
			Assert.Equal(25m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpSollmenge FROM fertigungsauftrag WHERE AuftragID=@id", new Parameter("id", auftrag.ID))));
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM fertigungsauftragsposition WHERE AuftragID=@id AND eTyp=@typ",
				new Parameter("id", auftrag.ID), new Parameter("typ", FAPositionsTyp.Arbeitsgang.ID))));
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM fertigungsauftragsposition WHERE AuftragID=@id AND eTyp=@typ AND KomponentenID=@mat",
				new Parameter("id", auftrag.ID), new Parameter("typ", FAPositionsTyp.Material.ID), new Parameter("mat", material))));
		}

		// Produktion > Fertigung > Fertigungsaufträge, Neu ▸ Auftrag: a target quantity entered and a routing chosen in the order
		// mask build the order from the routing (its work step) with that quantity, and Speichern stores it.
		[Fact]
		public void NewOrderFromChosenRoutingIsSaved()
		{
			int techID = TechnologieAnlegen("FR-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			using (FertigungsauftragFormular form = new FertigungsauftragFormular())
			{
				form.Show();
				Aufrufen(form, "NeuLagerauftrag");
				FertigungsauftragEditForm edit = Feld<System.Collections.Generic.SortedList<int, FertigungsauftragEditForm>>(form, "formList").Values[0];
				Feld<EinheitenControl>(edit, "ucSollmenge").Wert = 10m;
				Feld<TechnologiePicker>(edit, "ucTechnologie").Technologie = new Technologie(techID);
				Assert.True((bool)Aufrufen(edit, "Speichern"));
				Fertigungsauftrag auftrag = Feld<Fertigungsauftrag>(edit, "aktAuftrag");
				Assert.Equal(10m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpSollmenge FROM fertigungsauftrag WHERE AuftragID=@id", new Parameter("id", auftrag.ID))));
				Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM fertigungsauftragsposition WHERE AuftragID=@id AND eTyp=@typ",
					new Parameter("id", auftrag.ID), new Parameter("typ", FAPositionsTyp.Arbeitsgang.ID))));
				edit.Close();
			}
		}

		// Produktion > Fertigung > Fertigungsaufträge, Neu ▸ Auftrag: Sollmenge 2, the routing picked (order and routing copy
		// stored), the field emptied, the routing picked again, Speichern: the order is saved with a copy of the last routing
		// picked, its main position on that copy with Sollmenge 2, and the first copy is gone.
		[Fact]
		public void NewOrderWithRoutingPickedAgainIsSavedWithACopyOfIt()
		{
			string nummer = "FW-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int techID = TechnologieAnlegen(nummer);
			using (FertigungsauftragFormular form = new FertigungsauftragFormular())
			{
				form.Show();
				Aufrufen(form, "NeuLagerauftrag");
				FertigungsauftragEditForm edit = Feld<System.Collections.Generic.SortedList<int, FertigungsauftragEditForm>>(form, "formList").Values[0];
				Feld<EinheitenControl>(edit, "ucSollmenge").Wert = 2m;
				TechnologiePicker picker = Feld<TechnologiePicker>(edit, "ucTechnologie");
				picker.Technologie = new Technologie(techID);
				picker.Technologie = null;
				picker.Technologie = new Technologie(techID);
				Assert.True((bool)Aufrufen(edit, "Speichern"));
				Fertigungsauftrag auftrag = Feld<Fertigungsauftrag>(edit, "aktAuftrag");
				Parameter id = new Parameter("id", auftrag.ID);
				Assert.Equal(techID, Convert.ToInt32(mandant.Db.getScalar("SELECT OriginalTechnologieID FROM fertigungsauftrag WHERE AuftragID=@id", id)));
				Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM fertigungsauftrag f JOIN technologie t ON t.TechnologieID=f.TechnologieID "
					+ "JOIN fertigungsauftragsposition p ON p.KomponentenID=t.TechnologieID AND p.AuftragID=f.AuftragID AND p.eTyp=@typ WHERE f.AuftragID=@id AND t.KopieNummer>0 AND p.fpSollmenge=2",
					id, new Parameter("typ", FAPositionsTyp.Technologie.ID))));
				Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM technologie WHERE aTechnologienummer=@nr AND KopieNummer>0", new Parameter("nr", nummer))));
				edit.Close();
			}
		}

		// A new order's Sollmenge typed and saved at once, without leaving the field, is taken as on leaving it (its
		// Validating recalculates the positions): the main position holds it.
		[Fact]
		public void SollmengeTypedAndSavedAtOnceReachesTheMainPosition()
		{
			int techID = TechnologieAnlegen("FS-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			using (FertigungsauftragFormular form = new FertigungsauftragFormular())
			{
				form.Show();
				Aufrufen(form, "NeuLagerauftrag");
				FertigungsauftragEditForm edit = Feld<System.Collections.Generic.SortedList<int, FertigungsauftragEditForm>>(form, "formList").Values[0];
				Feld<TechnologiePicker>(edit, "ucTechnologie").Technologie = new Technologie(techID);
				Control wert = Feld<EinheitenControl>(edit, "ucSollmenge").Controls["tbWert"];
				wert.Focus();
				wert.Text = "3";
				Assert.True((bool)Aufrufen(edit, "SpeichernAusführen"));
				Assert.Equal(3m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpSollmenge FROM fertigungsauftragsposition WHERE AuftragID=@id AND OberPositionID IS NULL",
					new Parameter("id", Feld<Fertigungsauftrag>(edit, "aktAuftrag").ID))));
				edit.Close();
			}
		}

		// Produktion > Fertigung > Fertigungsaufträge: a stored order (not an offer) is listed when the tab "Aufträge" is
		// chosen (the first search ran on "Angebote"), and the status box "erstellt" taken off drops it from the list.
		[Fact]
		public void OrderIsListedOnItsTabAndNarrowedByStatus()
		{
			string nummer = "FT-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = AuftragAnlegen(TechnologieAnlegen(nummer), nummer, 5m);
			mandant.Db.nonquery("UPDATE fertigungsauftrag SET bFertigungsauftragTyp=1 WHERE AuftragID=@id", new Parameter("id", id));
			using (FertigungsauftragFormular form = new FertigungsauftragFormular())
			{
				form.Show();
				FertigungsauftragSuchPanel panel = Feld<FertigungsauftragSuchPanel>(form, "ucSuchPanel");
				ToolTipVirtualListView liste = panel.AufträgeListView;
				Func<bool> gelistet = () =>
				{
					for (int i = 0; i < liste.ItemCount; i++)
						if (Equals(liste.Items2[i].Tag, id))
							return true;
					return false;
				};
				Feld<TabControl>(panel, "tabControl1").SelectedTab = Feld<TabPage>(panel, "tabStruktur");
				Assert.True(gelistet());
				Feld<CheckBox>(panel, "cbErstellt").Checked = false;
				Assert.False(gelistet());
			}
		}

		// Produktion > Fertigung > Fertigungsaufträge, Neu ▸ Auftrag: a routing chosen (which stores the order for its
		// sub-orders), Speichern refused at target quantity 0, Verwerfen: neither the order nor a sub-order of it is left.
		[Fact]
		public void DiscardedNewOrderWithRoutingLeavesNoRow()
		{
			int techID = TechnologieAnlegen("FV-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			using (FertigungsauftragFormular form = new FertigungsauftragFormular())
			{
				form.Show();
				Aufrufen(form, "NeuLagerauftrag");
				FertigungsauftragEditForm edit = Feld<System.Collections.Generic.SortedList<int, FertigungsauftragEditForm>>(form, "formList").Values[0];
				Feld<TechnologiePicker>(edit, "ucTechnologie").Technologie = new Technologie(techID);
				Fertigungsauftrag auftrag = Feld<Fertigungsauftrag>(edit, "aktAuftrag");
				Assert.False(auftrag.IsNew);
				Assert.False((bool)Aufrufen(edit, "Speichern"));
				Aufrufen(edit, "VerwerfenAusführen");
				edit.Close();
				Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM fertigungsauftrag WHERE AuftragID=@id OR root=@id", new Parameter("id", auftrag.ID))));
			}
		}

		// Produktion > Fertigung > Fertigungsaufträge: Neu (an offer), a target quantity entered, Verwerfen, the order mask
		// closed: the list's mask shows no order, as none was stored.
		[Fact]
		public void DiscardedNewOrderIsNotShownAfterClosing()
		{
			using (FertigungsauftragFormular form = new FertigungsauftragFormular())
			{
				form.Show();
				Aufrufen(form, "NeuAngebot");
				FertigungsauftragEditForm edit = Feld<System.Collections.Generic.SortedList<int, FertigungsauftragEditForm>>(form, "formList").Values[0];
				Feld<EinheitenControl>(edit, "ucSollmenge").Wert = 10m;
				Aufrufen(edit, "DatenUebernehmen");
				Aufrufen(edit, "VerwerfenAusführen");
				edit.Close();
				Assert.Equal("", Feld<Control>(form, "tbAuftragsnummer").Text);
				Assert.Null(form.GewählterAuftrag);
			}
		}

		// Produktion > Fertigung > Fertigungsaufträge, the list of orders right-clicked twice, Escape each time: the mask shows its
		// own menu on the list in place of the list's; Escape closes it alone ("Non-static method requires a target." and the
		// menu left on screen), the list's menu does not open after it, and the mask stays open.
		[Fact]
		public void EscapeClosesTheOrderListsMenuAlone()
		{
			using (FertigungsauftragFormular form = new FertigungsauftragFormular())
			{
				form.Show();
				Application.DoEvents();
				Control liste = Feld<FertigungsauftragSuchPanel>(form, "ucSuchPanel").AufträgeListView;
				MethodInfo senden = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage",
					BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(Control).Assembly.GetType("System.Windows.Forms.Msg"), typeof(IntPtr), typeof(IntPtr) }, null);
				int tasten = 0;
				bool offen = false;
				// while a menu is open, Escape comes to the focused list through the menu's loop (WM_KEYDOWN), one key a pass
				MethodInvoker escape = null;
				escape = delegate
				{
					if (!offen || tasten == 3)
						return;
					tasten++;
					senden.Invoke(null, new object[] { liste.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero });
					liste.BeginInvoke(escape);
				};
				for (int i = 0; i < 2; i++)
				{
					tasten = 0;
					offen = true;
					liste.BeginInvoke(escape);
					// the right-click: WM_CONTEXTMENU shows the menu and returns when it closed
					Message rechts = Message.Create(liste.Handle, 0x7B, liste.Handle, (IntPtr)(-1));
					liste.GetType().GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(liste, new object[] { rechts });
					offen = false;
					Application.DoEvents();
					Assert.Equal(1, tasten);
				}
				Assert.True(form.Visible);
			}
		}

		// Rule: the order's total quantity is its target plus its additional quantity.
		[Fact]
		public void TotalQuantityIsTargetPlusAdditional()
		{
			Fertigungsauftrag auftrag = new Fertigungsauftrag();
			auftrag.Sollmenge = new WertEinheit(100m, EinheitenTabelle.GetEinheitByID(1));
			auftrag.Zusatzmenge = new WertEinheit(5m, EinheitenTabelle.GetEinheitByID(1));
			Assert.Equal(105m, auftrag.MengeGesamt.Wert);
		}

		// Rule: a new order is a stock order in status "Erstellt", not yet released.
		[Fact]
		public void NewOrderStartsCreatedAsStockOrder()
		{
			Fertigungsauftrag auftrag = new Fertigungsauftrag();
			Assert.Equal(FertigungsauftragStatus.Erstellt, auftrag.Status);
			Assert.Equal(FertigungsauftragArt.Lagerauftrag, auftrag.Art);
			Assert.True(auftrag.IsNew);
		}

		// Produktion > Fertigungsauftrag > Funktionen, a click on "Kalkulation" (to open its submenu Vorkalkulation,
		// Nachkalkulation) opens no window: it started the Nachkalkulation, whose Abbrechen boxed "Abbruch der Nachkalkulation!"
		[Fact]
		public void KalkulationClickedOpensItsSubmenuOnly()
		{
			string nummer = "NK-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = AuftragAnlegen(TechnologieAnlegen(nummer), nummer, 10m);
			using (FertigungsauftragEditForm edit = new FertigungsauftragEditForm(new Fertigungsauftrag(id)))
			using (Timer timer = new Timer { Interval = 200 })
			{
				edit.Show();
				string geöffnet = null;
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					{
						geöffnet = geöffnet ?? f.GetType().Name;
						f.DialogResult = DialogResult.Cancel;
					}
				};
				timer.Start();
				ToolStripMenuItem kalkulation = Feld<ToolStripMenuItem>(edit, "miKalkulation");
				Assert.Equal(2, kalkulation.DropDownItems.Count);
				kalkulation.PerformClick();
				Application.DoEvents();
				Assert.Null(geöffnet);
				edit.Close();
			}
		}

		// Produktion > Technologien, a position > "Technologieposition bearbeiten": the Ressourcen and Material tabs show
		// their lists, OK and Abbrechen lie in the dialog, and after its own refusal (Benötigte Menge 0) it stays open with
		// what was typed.
		[Fact]
		public void RoutingPositionDialogShowsItsListsAndStaysOpenAfterItsRefusal()
		{
			Technologie tech = new Technologie(TechnologieAnlegen("TP-" + Guid.NewGuid().ToString("N").Substring(0, 8)));
			using (TechArbeitsgangAddDlg dlg = new TechArbeitsgangAddDlg(tech, tech.Positioncollection[0], false))
			using (Timer timer = new Timer { Interval = 200 })
			using (Timer antwort = new Timer { Interval = 200 })
			{
				bool offen = false;
				timer.Tick += delegate
				{
					timer.Stop();
					dlg.SelectedMainTab = 1;
					foreach (int karte in new[] { 0, 1 })
					{
						dlg.SelectedSubTab = karte;
						Application.DoEvents();
						Assert.True(Feld<Control>(dlg, karte == 0 ? "ucRessourcen" : "lvMaterialZuordnung").Height > 100);
					}
					foreach (string knopf in new[] { "buOK", "buAbbrechen" })
						Assert.True(dlg.ClientRectangle.Contains(dlg.RectangleToClient(Feld<Control>(dlg, knopf).RectangleToScreen(Feld<Control>(dlg, knopf).ClientRectangle))));
					Feld<Control>(dlg, "tbZeichnungsnummer").Text = "Z-4711";
					Feld<EinheitenControl>(dlg, "ucBenötigteMenge").Wert = 0m;
					Feld<Button>(dlg, "buOK").PerformClick();
					offen = dlg.Visible && Feld<Control>(dlg, "tbZeichnungsnummer").Text == "Z-4711";
					dlg.DialogResult = DialogResult.Cancel;
				};
				// "Wollen Sie wirklich abbrechen?" answered Yes
				antwort.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && Meldungen.Text(f).Contains("abbrechen")).ToList())
						box.DialogResult = DialogResult.Yes;
				};
				timer.Start();
				antwort.Start();
				dlg.ShowDialog();
				Assert.True(offen);
			}
		}

		// Produktion > Technologien, tab Druckoptionen, "Text anhängen sonst überschreiben" ticked, Überführen answered Yes:
		// the work step's name is appended to the article's long text, which keeps its own text (it was overwritten).
		[Fact]
		public void TransferWithAppendKeepsTheArticlesLongText()
		{
			string nummer = "TU-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int techID = TechnologieAnlegen(nummer);
			int sprache = WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.SprachID;
			WindowsControlLibrary.SpecialControls.MehrsprachenText alt = new WindowsControlLibrary.SpecialControls.MehrsprachenText(0);
			alt[sprache] = "Alter Text";
			alt.Save();
			mandant.Db.nonquery("UPDATE basisartikel SET LangBeschrID=@t WHERE BasisArtikelID=(SELECT BasisArtikelID FROM varianten WHERE aArtikelNummer=@nr)",
				new Parameter("t", alt.ID), new Parameter("nr", nummer));
			mandant.Db.nonquery("UPDATE technologie SET xUeberfuehrungsFlag=@f WHERE TechnologieID=@id",
				new Parameter("f", (int)PPS.Planung.Technologien.Druckoptionen.TechÜberführungsOptionen.Append), new Parameter("id", techID));
			using (PPS.Planung.Technologien.Druckoptionen.TechnologieÜberführungsControl control = new PPS.Planung.Technologien.Druckoptionen.TechnologieÜberführungsControl())
			using (Timer antwort = new Timer { Interval = 100 })
			{
				control.AktTechnologie = new Technologie(techID);
				antwort.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						box.DialogResult = DialogResult.Yes;
				};
				antwort.Start();
				control.GetType().GetMethod("buÜberführen_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { null, EventArgs.Empty });
			}
			string text = new WindowsControlLibrary.SpecialControls.MehrsprachenText(alt.ID)[sprache];
			Assert.StartsWith("Alter Text", text);
			Assert.Contains("Biegen", text);
		}

		// Produktion > Fertigung > Fertigungsaufträge, Lagerstrukturübersicht and Mengenstückliste: an order whose material's
		// article has no base article lists that material, without stock figures (a null reference aborted the whole list).
		[Fact]
		public void StockAndQuantityListsShowMaterialWithoutBaseArticle()
		{
			string nummer = "LS-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int material;
			int techID = TechnologieAnlegen(nummer, out material);
			Fertigungsauftrag auftrag = new Fertigungsauftrag();
			auftrag.Bearbeiter = mandant.User;
			auftrag.Sollmenge = new WertEinheit(5m, EinheitenTabelle.GetEinheitByID(1));
			auftrag.Zusatzmenge = new WertEinheit(0m, EinheitenTabelle.GetEinheitByID(1));
			auftrag.CreateFertigungsauftrag(new Technologie(techID), false, false, false);
			auftrag.Save();
			mandant.Db.nonquery("UPDATE varianten SET BasisArtikelID=0 WHERE VariantenID=@v", new Parameter("v", material));
			foreach (var ansicht in new[] { (PPS.Enumerations.MengenAuswertArt.LagerStrukturÜbersicht, "tlvLager"), (PPS.Enumerations.MengenAuswertArt.MengenStückliste, "tlvAnsicht") })
			using (PPS.Planung.Technologien.Controls.MengenAuswertControl control = new PPS.Planung.Technologien.Controls.MengenAuswertControl())
			{
				control.FertigungsauftragAnzeigen(new Fertigungsauftrag(auftrag.ID), ansicht.Item1);
				var zeilen = new System.Collections.Generic.List<string>();
				Action<System.Collections.IEnumerable> sammeln = null;
				sammeln = items =>
				{
					foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item in items)
					{
						zeilen.Add(string.Join("|", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(u => u.Text)));
						sammeln(item.Items);
					}
				};
				sammeln(Feld<ListView>(control, ansicht.Item2).Items);
				Assert.Contains(zeilen, z => z.Contains("M-" + nummer));
			}
		}

		// Produktion > Technologien, tabs Lagerübersicht and Lagerstrukturübersicht of a routing: a material whose article
		// has no base article is listed without stock figures (a null reference aborted the whole list).
		[Fact]
		public void RoutingStockListsShowMaterialWithoutBaseArticle()
		{
			string nummer = "LT-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int material;
			int techID = TechnologieAnlegen(nummer, out material);
			mandant.Db.nonquery("UPDATE varianten SET BasisArtikelID=0 WHERE VariantenID=@v", new Parameter("v", material));
			foreach (var ansicht in new[] { PPS.Enumerations.MengenAuswertArt.LagerÜbersicht, PPS.Enumerations.MengenAuswertArt.LagerStrukturÜbersicht })
			using (PPS.Planung.Technologien.Controls.MengenAuswertControl control = new PPS.Planung.Technologien.Controls.MengenAuswertControl())
			{
				Technologie tech = new Technologie(techID);
				control.InitAuswahl(tech, tech.Losgröße, null, ansicht);
				var zeilen = new System.Collections.Generic.List<string>();
				Action<System.Collections.IEnumerable> sammeln = null;
				sammeln = items =>
				{
					foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item in items)
					{
						zeilen.Add(string.Join("|", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(u => u.Text)));
						sammeln(item.Items);
					}
				};
				sammeln(Feld<ListView>(control, "tlvLager").Items);
				Assert.Contains(zeilen, z => z.Contains("M-" + nummer));
			}
		}

		// Produktion > Technologien, conditions of a work step: saving a stored condition keeps the step it belongs to
		// (the step's ID was not read from the row, so saving wrote 0 and the condition fell off its step).
		[Fact]
		public void SavingAStoredConditionKeepsItsStep()
		{
			int techID = TechnologieAnlegen("BD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			int posID = Convert.ToInt32(mandant.Db.getScalar("SELECT PositionID FROM techposition WHERE TechnologieID=@t", new Parameter("t", techID)));
			int bedID = mandant.Db.InsertValues_ID("techpositionbedienung", new Parameter("AktPositionID", posID), new Parameter("PositionID", posID),
				new Parameter("eBedienungsTyp", PPS.Planung.Technologien.PositionenUndCollections.BedingungsTyp.Gleichzeitig.ID));
			new Technologie(techID).Positioncollection[0].BedingungCollection.Update();
			Assert.Equal(posID, Convert.ToInt32(mandant.Db.getScalar("SELECT AktPositionID FROM techpositionbedienung WHERE TPBedienungID=@id", new Parameter("id", bedID))));
		}

		// Produktion > Technologien, pasting one work step twice into its routing: both copies are stored (the second copy
		// added the step's mapping once more and aborted on the duplicate key).
		[Fact]
		public void WorkStepCopiedTwiceIntoItsRoutingGivesTwoCopies()
		{
			int techID = TechnologieAnlegen("KP-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Technologie tech = new Technologie(techID);
			PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition schritt = tech.Positioncollection[0];
			schritt.Copy(schritt, tech.Positioncollection, tech, false, tech.Variante);
			schritt.Copy(schritt, tech.Positioncollection, tech, false, tech.Variante);
			Assert.Equal(3, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM techposition WHERE TechnologieID=@t", new Parameter("t", techID))));
		}

		// Rule: the target quantity of a flexible work step is its needed quantity times order quantity / lot size, in the
		// step's unit: 2 kg per piece for 5 pieces are 10 kg (it carried the product's unit, pieces).
		[Fact]
		public void TargetQuantityOfAFlexibleStepKeepsTheStepsUnit()
		{
			string nummer = "SM-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int techID = TechnologieAnlegen(nummer);
			mandant.Db.nonquery("UPDATE arbeitsgang SET eFertigungskonzept=@k WHERE aArbeitsgangnummer=@nr",
				new Parameter("k", PPS.Enumerations.Fertigungskonzept.Flexibel.ID), new Parameter("nr", "AG-" + nummer));
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM ppseinheit WHERE EinheitID=21")) == 0)
				mandant.Db.InsertValues("ppseinheit", new Parameter("EinheitID", 21), new Parameter("KategorieID", 3), new Parameter("fpFaktor", 1m),
					new Parameter("bDefault", true), new Parameter("aBez", "Kilogramm"), new Parameter("aEinheitenzeichen", "kg"));
			EinheitenTabelle.Neuladen();
			Einheit stück = EinheitenTabelle.GetEinheitByID(1), kg = EinheitenTabelle.GetEinheitByID(21);
			Fertigungsauftrag auftrag = new Fertigungsauftrag();
			auftrag.Bearbeiter = mandant.User;
			auftrag.Sollmenge = new WertEinheit(5m, stück);
			auftrag.Zusatzmenge = new WertEinheit(0m, stück);
			auftrag.CreateFertigungsauftrag(new Technologie(techID), false, false, false);
			auftrag.Save();
			FertigungsauftragPosition schritt = new Fertigungsauftrag(auftrag.ID).GetAllePositionen().Cast<FertigungsauftragPosition>()
				.First(p => p.Typ == FAPositionsTyp.Arbeitsgang);

			WertEinheit soll = MengenVerrechner.SollMengeBerechnen(schritt, new WertEinheit(1m, stück), new WertEinheit(5m, stück), new WertEinheit(2m, kg),
				0m, new WertEinheit(0m, kg), 0m, 0m);
			Assert.Equal(kg.ID, soll.AktEinheit.ID);
			Assert.Equal(10m, soll.Wert);
		}

		// Rule: two bookings of one work step merge into one slot from the earlier start to the later end
		// (a second booking that started earlier shrank the slot to 10:00-11:00).
		[Fact]
		public void BookingsOfOneStepMergeFromEarliestStartToLatestEnd()
		{
			string nummer = "RB-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = AuftragAnlegen(TechnologieAnlegen(nummer), nummer, 5m);
			DateTime tag = DateTime.Today;
			mandant.Db.InsertValues("ressourcenbelegung", new Parameter("FEAUID", id), new Parameter("POSID", 7), new Parameter("DATEVON", tag.AddHours(10)), new Parameter("DATEBIS", tag.AddHours(12)));
			mandant.Db.InsertValues("ressourcenbelegung", new Parameter("FEAUID", id), new Parameter("POSID", 7), new Parameter("DATEVON", tag.AddHours(8)), new Parameter("DATEBIS", tag.AddHours(11)));
			var slot = new Fertigungsauftrag(id).RessourcenbelegungenLaden().Single();
			Assert.Equal(tag.AddHours(8), slot.DateVon);
			Assert.Equal(tag.AddHours(12), slot.DateBis);
		}

		// Produktion > Fertigungsleitstand: a booking with the very times of a stored one on the same resource clashes with it,
		// one that only touches it does not (the exact copy was missed, so the resource was booked twice).
		[Fact]
		public void BookingWithTheSameTimesOnTheSameResourceClashes()
		{
			string nummer = "KO-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = AuftragAnlegen(TechnologieAnlegen(nummer), nummer, 5m);
			int ressource = new Random().Next(1000000, 9999999);
			DateTime tag = DateTime.Today.AddDays(1);
			int rb = mandant.Db.InsertValues_ID("ressourcenbelegung", new Parameter("FEAUID", id), new Parameter("POSID", 7), new Parameter("DATEVON", tag.AddHours(8)), new Parameter("DATEBIS", tag.AddHours(10)));
			mandant.Db.InsertValues("ressourcenzuordnung", new Parameter("ressourcenbelegungsID", rb), new Parameter("ressourcenheaderID", ressource));
			Assert.True(Ressourcenbelegung.Kollidiert(tag.AddHours(8), tag.AddHours(10), ressource));
			Assert.False(Ressourcenbelegung.Kollidiert(tag.AddHours(10), tag.AddHours(12), ressource));
		}

		// Produktion > Fertigungsleitstand: a new booking of 90 net minutes hands them to its fine-scheduling row (0 was stored).
		[Fact]
		public void NewBookingStoresItsNetMinutesForFineScheduling()
		{
			string nummer = "NZ-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = AuftragAnlegen(TechnologieAnlegen(nummer), nummer, 5m);
			Ressourcenbelegung rb = new Ressourcenbelegung(id, 7, System.Drawing.Color.Red, Bearbeitungstyp.Durchlauf, FertigungsauftragTyp.Auftrag, FertigungsauftragStatus.Erstellt, 90);
			rb.InvolvedRessourcen = new System.Collections.ArrayList();
			rb.DateVon = DateTime.Today.AddDays(1).AddHours(8);
			rb.DateBis = rb.DateVon.AddMinutes(90);
			rb.Save();
			Assert.Equal(90, Convert.ToInt32(mandant.Db.getScalar("SELECT NettoMinuten FROM flsressourcenbelegung WHERE RessourcenbelegungID = " + rb.ID)));
		}

		// Rule: an archived subcontract price kept for no particular supplier (supplier -1) is restored with the work step
		// (it was dropped, and its archive row deleted).
		[Fact]
		public void ArchivedSupplierIndependentPriceIsRestored()
		{
			string nummer = "FL-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Technologie tech = new Technologie(TechnologieAnlegen(nummer));
			int fapID = new Random().Next(1000000, 9999999);
			mandant.Db.InsertValues("fremdleistungrabattearchiv", new Parameter("FAPID", fapID), new Parameter("LieferantID", -1), new Parameter("fpPreis", 12.5m),
				new Parameter("aBezeichnung", "Lackieren " + nummer));
			// the class is internal: called as the order's restore of a deleted subcontract step calls it
			MethodInfo wiederherstellen = typeof(Fertigungsauftrag).Assembly.GetType("PPS.Fertigungsaufträge.FLRabattCache").GetMethod("FremdleistungTechPosWiederherstellen");
			System.Collections.IList preise = (System.Collections.IList)wiederherstellen.Invoke(null, new object[] { fapID, tech.Positioncollection[0] });
			Assert.Equal(1, preise.Count);
		}

		// Produktion > Fertigung > Fertigungsaufträge, a deleted subcontract step restored: the subcontract record rebuilt from
		// its archive rows is saved with the step (it was dropped, and the archive rows deleted anyway).
		[Fact]
		public void RestoredSubcontractStepKeepsItsArchivedArticle()
		{
			string nummer = "FR-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Technologie tech = new Technologie(TechnologieAnlegen(nummer));
			int fapID = new Random().Next(1000000, 9999999);
			mandant.Db.InsertValues("fremdleistungrabattearchiv", new Parameter("FAPID", fapID), new Parameter("LieferantID", -1), new Parameter("fpPreis", 12.5m),
				new Parameter("aBezeichnung", "Lackieren " + nummer));
			PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition schritt = tech.Positioncollection[0];
			schritt.CanFremdleistung = true;
			typeof(Fertigungsauftrag).Assembly.GetType("PPS.Fertigungsaufträge.FLRabattCache").GetMethod("FremdleistungTechPosWiederherstellen").Invoke(null, new object[] { fapID, schritt });
			tech.Positioncollection.UpdateSinglePosition(schritt, true);
			Assert.Equal("Lackieren " + nummer, mandant.Db.getScalar("SELECT aArtikelBezeichnung FROM fremdleistungtechposzuo WHERE techPosID=@p", new Parameter("p", schritt.PosID)));
		}

		// Produktion > Fertigung > Betriebsdatenerfassung with a worker and a machine chosen: the machine's report is stored
		// under the machine (it was stored under the worker, so the worker had two reports and the machine none).
		[Fact]
		public void ReportWithWorkerAndMachineIsStoredUnderEach()
		{
			int techID = TechnologieAnlegen("BM-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Fertigungsauftrag auftrag = new Fertigungsauftrag();
			auftrag.Bearbeiter = mandant.User;
			auftrag.Sollmenge = new WertEinheit(20m, EinheitenTabelle.GetEinheitByID(1));
			auftrag.Zusatzmenge = new WertEinheit(0m, EinheitenTabelle.GetEinheitByID(1));
			auftrag.CreateFertigungsauftrag(new Technologie(techID), false, false, false);
			auftrag.Save();
			mandant.Db.nonquery("UPDATE fertigungsauftragsposition SET fpSollmenge=20, fpSollmengeOhneAusschuss=20 WHERE AuftragID=@a", new Parameter("a", auftrag.ID));
			auftrag = new Fertigungsauftrag(auftrag.ID);
			FertigungsauftragPosition fap = auftrag.GetAllePositionen().Cast<FertigungsauftragPosition>().First(p => p.Typ == FAPositionsTyp.Arbeitsgang);
			int akHeader = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("aNummer", "AK-" + techID), new Parameter("TypID", (int)WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft));
			int ak = mandant.Db.InsertValues_ID("arbeitskraft", new Parameter("RessourcenHeaderID", akHeader), new Parameter("DetailID", mandant.Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m))));
			int maHeader = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("aNummer", "MA-" + techID), new Parameter("TypID", (int)WindowsControlLibrary.Strukturen.StrukturTyp.Maschine));
			int ma = mandant.Db.InsertValues_ID("maschine", new Parameter("RessourcenHeaderID", maHeader), new Parameter("DetailID", mandant.Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m))));
			using (PPS.Fertigungsaufträge.BDE.BDEDialog dlg = new PPS.Fertigungsaufträge.BDE.BDEDialog(fap, null, auftrag))
			{
				dlg.Show();
				Feld<PPS.Ressourcen.RessourcenPicker>(dlg, "ucMitarbeiter").Ressource = new PPS.Ressourcen.Mitarbeiter.Arbeitskraft(ak);
				Feld<PPS.Ressourcen.RessourcenPicker>(dlg, "ucMaschine").Ressource = new PPS.Ressourcen.Maschinen.Maschine(ma);
				Feld<EinheitenControl>(dlg, "ucZurückgemeldet").Wert = 5m;
				Feld<EinheitenControl>(dlg, "ucZeit").Wert = 10m;
				Feld<EinheitenControl>(dlg, "ucZeitMaschine").Wert = 10m;
				dlg.GetType().GetMethod("buCommit_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
				Assert.Equal(DialogResult.OK, dlg.DialogResult);
			}
			foreach (int header in new[] { akHeader, maHeader })
				Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM fertigungsauftragspositionsrueckmeldung WHERE PositionID=@p AND RessourcenHeaderID=@h",
					new Parameter("p", fap.ID), new Parameter("h", header))));
		}

		/// <summary>The order list and the order mask of a new order, each handed to the check.</summary>
		private void MitBeidenMasken(Action<object> prüfen)
		{
			string nummer = "FH-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Fertigungsauftrag auftrag = new Fertigungsauftrag(AuftragAnlegen(TechnologieAnlegen(nummer), nummer, 5m));
			using (FertigungsauftragFormular liste = new FertigungsauftragFormular())
				prüfen(liste);
			using (FertigungsauftragEditForm maske = new FertigungsauftragEditForm(auftrag))
				prüfen(maske);
			auftrag.LeaveEditmode();
		}

		// Produktion > Fertigung > Fertigungsaufträge, tab Historie (list and order mask): a run of four time entries
		// before a scrap report is put in order with each entry once (none lost, none doubled).
		[Fact]
		public void HistoryTimeEntriesAreSortedWithEachEntryOnce()
		{
			MitBeidenMasken(form =>
			{
				var einträge = new System.Collections.Generic.List<FertigungsauftragHistory>();
				var Zeit = PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zeiterfassung;
				foreach (var status in new[] { Zeit, Zeit, Zeit, Zeit, PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Ausschuss })
					einträge.Add(new FertigungsauftragHistory(1, 0, 0, status, new WertEinheit(1m, EinheitenTabelle.GetEinheitByID(1)), 0, false));
				var sortiert = (System.Collections.Generic.List<FertigungsauftragHistory>)form.GetType().GetMethod("repairSortOfZeitErfassung")
					.Invoke(form, new object[] { einträge.ToList() });
				Assert.Equal(einträge.Count, sortiert.Count);
				Assert.All(einträge, e => Assert.Contains(e, sortiert));
			});
		}

		// Produktion > Fertigung > Fertigungsaufträge, tab Historie (list and order mask): among two time entries of a
		// worker today, an entry without a worker from yesterday is dropped and one from today kept (none was dropped).
		[Fact]
		public void HistoryDropsEntriesWithoutWorkerOfAnotherDay()
		{
			MitBeidenMasken(form =>
			{
				var Zeit = PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zeiterfassung;
				Func<int, int, FertigungsauftragHistory> eintrag = (arbeitskraft, tage) =>
					new FertigungsauftragHistory(1, arbeitskraft, 0, Zeit, new WertEinheit(1m, EinheitenTabelle.GetEinheitByID(1)), 0, false)
					{ EingetragenAm = new ZephirDate(DateTime.Today.AddDays(tage).AddHours(9)) };
				var einträge = new System.Collections.Generic.List<FertigungsauftragHistory> { eintrag(5, 0), eintrag(5, 0), eintrag(0, -1), eintrag(0, 0) };
				var erwartet = new[] { einträge[0], einträge[1], einträge[3] };
				var repariert = (System.Collections.Generic.List<FertigungsauftragHistory>)form.GetType().GetMethod("repairArrNachDate")
					.Invoke(form, new object[] { einträge });
				Assert.Equal(erwartet, repariert);
			});
		}

		// Produktion > Arbeitsgänge, saving a work step with a machine but no times: the result names the missing machine
		// time and the missing times, as the mask's hints read them (its flags stayed 0, so no hint was shown).
		[Fact]
		public void WorkStepWithMachineButNoTimesNamesWhatIsMissing()
		{
			int techID = TechnologieAnlegen("AZ-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			int agID = Convert.ToInt32(mandant.Db.getScalar("SELECT KomponentID FROM techposition WHERE TechnologieID=@t", new Parameter("t", techID)));
			int eigen = Convert.ToInt32(mandant.Db.getScalar("SELECT EigenleistungID FROM eigenleistung WHERE ArbeitsgangID=@a", new Parameter("a", agID)));
			int maHeader = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("aNummer", "MZ-" + techID), new Parameter("TypID", (int)WindowsControlLibrary.Strukturen.StrukturTyp.Maschine));
			int ma = mandant.Db.InsertValues_ID("maschine", new Parameter("RessourcenHeaderID", maHeader), new Parameter("DetailID", mandant.Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m))));
			mandant.Db.nonquery("UPDATE ressourcenheader SET RessourcenID=@r WHERE RessourcenHeaderID=@k", new Parameter("r", ma), new Parameter("k", maHeader));
			mandant.Db.InsertValues("eigenleistungresszuo", new Parameter("EigenleistungID", eigen), new Parameter("RessourcenheaderID", maHeader),
				new Parameter("bEinrichter", false), new Parameter("bBearbeiter", true), new Parameter("AnzahlRessourcen", 1));
			PPS.Planung.Arbeitsgänge.Arbeitsgang ag = new PPS.Planung.Arbeitsgänge.Arbeitsgang(agID);
			// the mask's time fields left empty
			ag.Eigenleistung.Zeitobjekt.TS = null;
			ag.Eigenleistung.Zeitobjekt.TPLohn = null;
			ag.Eigenleistung.Zeitobjekt.TPMasch = null;
			Assert.Single(ag.Eigenleistung.Ressourcen);
			PPS.Planung.Arbeitsgänge.ArbeitsgangNotValidException fehler = ag.Save(true);
			Assert.Equal(PPS.Planung.Arbeitsgänge.Arbeitsgang.KEINETSMASCHINE | PPS.Planung.Arbeitsgänge.Arbeitsgang.KEINEZEITEN, fehler.Flags);
		}

		// Produktion > Fertigung > Fertigungsaufträge, tab Historie (list and order mask): a scrap reason with no text in
		// the client's language shows its code and the placeholder text.
		[Fact]
		public void ScrapReasonWithoutTextShowsItsCode()
		{
			string code = "AG-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int grund = mandant.Db.InsertValues_ID("ausschussgrund", new Parameter("aCode", code), new Parameter("TexteID", -1));
			MitBeidenMasken(form =>
			{
				string[] werte = (string[])form.GetType().GetMethod("AuschussgrundDatenLaden", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(form, new object[] { grund });
				Assert.Equal(new[] { code, "AGSprachVarBez" }, werte);
			});
		}
	}
}
