using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using DatabaseLibrary;
using WaWi.Postbuch;
using WindowsControlLibrary.BaseControls;
using Xunit;

namespace Tests
{
	public class ProduktionLogistikRestTests : IClassFixture<ProduktionLogistikFixture>
	{
		private readonly ProduktionLogistikFixture mandant;

		public ProduktionLogistikRestTests(ProduktionLogistikFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object Objekt, string Name)
		{
			return (T)Objekt.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Objekt);
		}

		private static object Schritt(object Objekt, string Name, params object[] Werte)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (m.Name == Name && m.GetParameters().Length == Werte.Length)
						return m.Invoke(Objekt, Werte);
			throw new MissingMethodException(Name);
		}

		// Briefdokumente: a letter to a recipient of type Sonstige is saved with address type and recipient;
		// "Dokument erstellen" (no template: an empty document) files it under the letter's new mail entry.
		[Fact]
		public void LetterGetsRecipientAndItsDocument()
		{
			DB_Connection db = mandant.Db;
			string ablage = Path.Combine(Path.GetTempPath(), "prodlog-post");
			Directory.CreateDirectory(ablage);
			db.nonquery("DELETE FROM dokumentenpfade");
			db.InsertValues("dokumentenpfade", new Parameter("Postbuch", ablage));
			if (Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM bereiche WHERE BereicheID = 0")) == 0)
				db.nonquery("INSERT INTO bereiche (BereicheID, aBez, lft, rgt) VALUES (99, 'Firma', 1, 2); UPDATE bereiche SET BereicheID = 0 WHERE BereicheID = 99");
			db.nonquery("INSERT IGNORE INTO anrede (AnredeID) VALUES (1)");
			db.nonquery("INSERT IGNORE INTO titel (TitelID) VALUES (1)");
			int empfänger = db.InsertValues_ID("ansprechpartner", new Parameter("aFirmBez1", "Anna Maria Berg"), new Parameter("AnredeID", 1), new Parameter("TitelID", 1));
			using (PostbuchModul.BriefeFormular form = new PostbuchModul.BriefeFormular(mandant.User))
			{
				Schritt(form, "Neu");
				Feld<ZephirComboBox>(form, "cobAdresstyp").SelectedItem = PostAdresstyp.Sonstige;
				Feld<ZephirComboBox>(form, "cobEmpfänger").SelectedID = empfänger;
				Feld<ZephirTextBox>(form, "tbBetreff").Text = "Angebot";
				Assert.True((bool)Schritt(form, "SpeichernAusführen"));
				Schritt(form, "Editiermodus", false);
				// the right that "Dokument erstellen" asks, given by hand
				new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				string datei = (string)Schritt(form, "DokumentErstellen", false);
				Assert.True(File.Exists(datei.Replace('\\', '/')));
				Briefdokument brief = new Briefdokument(mandant.User, form.GewählterBrief.ID);
				Assert.Same(PostAdresstyp.Sonstige, brief.Adresstyp);
				Assert.Equal(empfänger, brief.EmpfängerID);
				Assert.NotNull(brief.PostbuchEintrag);
			}
		}

		// Intrastat: a saved report of this month takes the goods-receipt position of an EU supplier (article with
		// commodity code) as its position and marks it reported; a second run finds nothing, a closed report is refused.
		[Fact]
		public void IntrastatReportGetsThePeriodsReceipts()
		{
			DB_Connection db = mandant.Db;
			int land = db.InsertValues_ID("land", new Parameter("aLandname", "Frankreich"), new Parameter("aIntrastatKrzZeichen", "FR"));
			int anschrift = db.InsertValues_ID("anschrift", new Parameter("LandID", land));
			int basis = db.InsertValues_ID("basisartikel", new Parameter("aWarenNr", "84433210"));
			int variante = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis));
			int bestellpos = db.InsertValues_ID("bestellungartikelpositionen", new Parameter("ArtikelID", variante));
			int beleg = db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)WindowsControlLibrary.Belege.BelegTyp.Wareneingang),
				new Parameter("AnschriftID", anschrift), new Parameter("dateErstellung", DateTime.Today));
			int pos = db.InsertValues_ID("einkaufartikelpositionen", new Parameter("BelegID", beleg), new Parameter("BestellungArtikelPositionenID", bestellpos),
				new Parameter("fpMenge", 3), new Parameter("fpGesamtpreis", 120), new Parameter("aArtikelbezeichnungSprache", "Drucker"));
			using (Logistik.Intrastat.IntrastatFormular form = new Logistik.Intrastat.IntrastatFormular(mandant.User))
			{
				Schritt(form, "Neu");
				Feld<System.Windows.Forms.DateTimePicker>(form, "dtVon").Value = DateTime.Today.AddDays(-1);
				Feld<System.Windows.Forms.DateTimePicker>(form, "dtBis").Value = DateTime.Today;
				Assert.True((bool)Schritt(form, "SpeichernAusführen"));
				Schritt(form, "Editiermodus", false);
				// the right that "Positionen erzeugen" asks, given by hand
				new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Schritt(form, "btPositionen_Click", null, EventArgs.Empty);
				Assert.Single(Feld<System.Windows.Forms.ListView>(form, "lvPositionen").Items);
				Logistik.Intrastat.IntraMeldung meldung = Feld<Logistik.Intrastat.IntraMeldung>(form, "aktMeldung");
				Assert.Equal(120m, Convert.ToDecimal(db.getScalar("SELECT RechnungsBetrag FROM intrastatmeldungspositionen WHERE IntraMeldungsID=@m AND VersendungsBestimmungsLandID=@l AND aWarenNummer='84433210'",
					new Parameter("m", meldung.ID), new Parameter("l", land))));
				Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT bIntraGemeldet FROM einkaufartikelpositionen WHERE EinkaufArtikelPositionenID=@p", new Parameter("p", pos))));
				Assert.Equal(0, meldung.PositionenErzeugen());
				meldung.Abgeschlossen = true;
				Assert.Throws<ArgumentException>(() => meldung.PositionenErzeugen());
			}
		}

		// Sendungen und Verladungen: a new loading is saved with its first shipment, the second gets the next
		// position; both are listed, and the transfer dialog opens for the chosen shipment.
		[Fact]
		public void LoadingMakesListsAndTransfersShipments()
		{
			mandant.Db.nonquery("INSERT IGNORE INTO wawieinrichtung (WaWiEinrichtungID) VALUES (1)");
			WaWi.Pakete.Verladung verladung = new WaWi.Pakete.Verladung();
			using (WaWi.Pakete.VerladungEditForm form = new WaWi.Pakete.VerladungEditForm(verladung, true))
			{
				form.NeueSendung();
				WaWi.Pakete.Sendung3 zweite = form.NeueSendung();
				Assert.False(verladung.IsNew);
				Assert.Equal(2, Feld<System.Windows.Forms.ListView>(form, "lvSendungen").Items.Count);
				Assert.Equal(verladung.Nummer + "/2", zweite.ColNummer);
				Assert.Equal(2L, Convert.ToInt64(mandant.Db.getScalar("SELECT COUNT(*) FROM sendung3 WHERE verladungid=@v", new Parameter("v", verladung.ID))));
				using (WaWi.Belege.Verkauf.VerladungÜberführungFormular überführung = new WaWi.Belege.Verkauf.VerladungÜberführungFormular(zweite))
					Assert.Contains(zweite.ColNummer, überführung.Text);
			}
		}

		// Order mask: the Funktionen/Planen/Drucken entries and the BDE correction have their handlers; without a
		// loaded order they open nothing.
		[Fact]
		public void OrderMaskMenuEntriesHaveHandlersAndNeedAnOrder()
		{
			using (PPS.Fertigungsaufträge.FertigungsauftragEditForm form = new PPS.Fertigungsaufträge.FertigungsauftragEditForm(new PPS.Fertigungsaufträge.Fertigungsauftrag()))
			{
				EventHandlerList ereignisse(Component c) => (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
				object schlüssel = (typeof(ToolStripItem).GetField("EventClick", BindingFlags.NonPublic | BindingFlags.Static)
					?? typeof(ToolStripItem).GetField("ClickEvent", BindingFlags.NonPublic | BindingFlags.Static)).GetValue(null);
				foreach (string name in new[] { "miNachkalkulation", "miTerminübersicht", "miDispoübersicht", "miMaterialKosten", "miMatEntAuto", "miEinlagerung",
					"miEinlagerungRückgängig", "miTerminieren", "miPlantafelÖffnen", "miGrobterminierung", "miDisponieren", "miEtikettenDruck", "miBDEListe",
					"miLohnscheinWB", "miProdDLScheinWB", "miPackanweisung", "tsÜbergabe" })
				{
					ToolStripItem eintrag = Feld<ToolStripItem>(form, name);
					Assert.NotNull(ereignisse(eintrag)[schlüssel]);
					if (name != "miTerminieren" && name != "miPlantafelÖffnen" && name != "tsÜbergabe")
						eintrag.PerformClick();
				}
				Assert.Empty(Application.OpenForms.Cast<Form>().Where(f => f.Modal));
			}
		}

		// Materialscheine: booking a withdrawal or return needs a slip, a material position and a quantity above 0;
		// otherwise nothing is booked and the mask says so.
		[Fact]
		public void MaterialSlipBookingNeedsSlipPositionAndQuantity()
		{
			using (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular form = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular())
			{
				Assert.False(form.Buchen(true));
				Assert.False(form.Buchen(false));
				Assert.StartsWith("Bitte Schein", form.Meldung);
			}
		}

		// Logistik > Einrichtung: the stored Rückgabeart stands chosen in the list of the Transportart's
		// service that the mask fills, and is kept through the next Speichern.
		[Fact]
		public void StoredReturnTypeIsKeptThroughTheNextSave()
		{
			DB_Connection db = mandant.Db;
			int dienst = db.InsertValues_ID("transportdienste", new Parameter("aBezeichnung", "Paketdienst"), new Parameter("aMatchcode", "PD"));
			int paket = db.InsertValues_ID("transportarten", new Parameter("glTransportdienstID", dienst), new Parameter("aBezeichnung", "Paket"));
			int retoure = db.InsertValues_ID("transportarten", new Parameter("glTransportdienstID", dienst), new Parameter("aBezeichnung", "Retoure"));
			db.nonquery("INSERT IGNORE INTO ujahresabschluss (UJahresabschlussID, Jahr) VALUES (8, ?)", new Parameter("Jahr", DateTime.Today.Year));
			int packer = db.InsertValues_ID("personal", new Parameter("aName", "Packer"), new Parameter("UJahresabschlussID", 8));
			db.nonquery("DELETE FROM logistikeinrichtung");
			db.InsertValues("logistikeinrichtung", new Parameter("TransportDienstID", dienst), new Parameter("TransportArtID", paket), new Parameter("WrTransportArtID", retoure),
				new Parameter("PackerID", packer));
			using (Logistik.LogistikEinrichtungFormular form = new Logistik.LogistikEinrichtungFormular())
			{
				Schritt(form, "Bearbeiten");
				Feld<TextBox>(form, "tbDatenbankPfad").Text = "D:\\logistik\\";
				Schritt(form, "DatensatzWurdeVerändert");
				Assert.True((bool)Schritt(form, "Speichern"));
			}
			Assert.Equal(retoure.ToString(), Convert.ToString(db.getScalar("SELECT WrTransportArtID FROM logistikeinrichtung")));
		}
	}
}
