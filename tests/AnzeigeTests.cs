using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using Xunit;

namespace Tests
{
	/// <summary>
	/// What a field or list shows is what is stored, and a double-click edits only where Bearbeiten would,
	/// on the first client as the README makes it.
	/// </summary>
	public class AnzeigeTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public AnzeigeTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		private static T Feld<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		/// <summary>Text in this colour on this background can be read (not drawn almost in the background's colour).</summary>
		private static bool Lesbar(Color Schrift, Color Grund) => Math.Abs(Schrift.GetBrightness() - Grund.GetBrightness()) > 0.5f;

		// Lager > Bestandsabgleich Kardex > Einrichtung: the place the settings hold is shown by its name (store, area and
		// place), as a place chosen by the search is shown; it showed only store and area.
		[Fact]
		public void KardexSetupShowsTheNameOfItsPlace()
		{
			int bereich = Db.InsertValues_ID("lagerbereich", new Parameter("LagerOrtID", 2), new Parameter("aNummer", "8"), new Parameter("aBez", "Regal A"),
				new Parameter("bDefault", false), new Parameter("eTyp", WaWi.Artikel.Lagerverwaltung.LagerTyp.Normal.ID));
			int platz = Db.InsertValues_ID("lagerplatz", new Parameter("LagerbereichID", bereich), new Parameter("LagerortID", 2), new Parameter("Nummer", 3),
				new Parameter("aBez", "Fach 3"), new Parameter("bDefault", false));
			Db.nonquery("DELETE FROM postgresqlverbindung");
			Db.InsertValues("postgresqlverbindung", new Parameter("PostgresqlverbindungID", WaWi.ImportExport.Kardex.MsSQLEinrichtung.MsSQL_EinrichtungID),
				new Parameter("aServerIP", "10.0.0.5"), new Parameter("LagerplatzID", platz));
			// the set-up is kept in a static of its first loader (another class's client): this client's is read anew
			typeof(WaWi.ImportExport.Kardex.MsSQLEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			using (WaWi.ImportExport.Kardex.MsSQLEinrichtungsFormular form = new WaWi.ImportExport.Kardex.MsSQLEinrichtungsFormular(mandant.User))
			{
				form.Show();
				WaWi.Artikel.Lagerverwaltung.LagerPicker picker = Feld<WaWi.Artikel.Lagerverwaltung.LagerPicker>(form, "uclagerPicker");
				Assert.Equal(platz, picker.Lagerplatz.ID);
				string name = picker.Controls.Find("tbBezeichnung", true)[0].Text;
				Assert.Equal(picker.Lagerplatz.FullName, name);
				Assert.EndsWith("Fach 3", name);
			}
		}

		// Post > Postbücher, Postbuch "...": the post books are listed by their names in the user's language, not by the
		// language text as it is stored.
		[Fact]
		public void PostBookSearchListsThePlainNames()
		{
			DatabaseLibrary.JSON.ZJson name = new DatabaseLibrary.JSON.ZJson(mandant.User.ISO639_2B);
			name.SetString("Einkauf Post X");
			int buch = Db.InsertValues_ID("postbuecher", new Parameter("BereichID", 0), new Parameter("aBezeichnung", name.JSON), new Parameter("Nummer", 7));
			Db.InsertValues("postbuchuser", new Parameter("PostbuchID", buch), new Parameter("UserID", mandant.User.ID), new Parameter("Leserecht", true));
			List<string> gelistet = new List<string>();
			using (Timer wahl = new Timer { Interval = 100 })
			using (Form form = new Form())
			{
				WaWi.Postbuch.PostbuchPicker picker = new WaWi.Postbuch.PostbuchPicker();
				form.Controls.Add(picker);
				form.Show();
				wahl.Tick += delegate
				{
					foreach (Form liste in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Controls.OfType<ListBox>().Any()).ToList())
					{
						gelistet.AddRange(liste.Controls.OfType<ListBox>().Single().Items.Cast<object>().Select(i => i.ToString()));
						liste.DialogResult = DialogResult.Cancel;
					}
				};
				wahl.Start();
				picker.Controls.Find("buSuchen", true).Cast<Button>().Single().PerformClick();
			}
			Assert.Contains("7  Einkauf Post X", gelistet);
		}

		// Logistik > Einrichtung: after the carrier is changed, the Rückgabeart the new carrier does not offer is shown as
		// none, as none is saved; it kept showing the old carrier's "Retoure".
		[Fact]
		public void ReturnMethodTheNewCarrierLacksIsShownAndSavedAsNone()
		{
			Db.nonquery("DELETE FROM logistikeinrichtung");
			int dhl = Db.InsertValues_ID("transportdienste", new Parameter("aBezeichnung", "DHL Paket"), new Parameter("aMatchcode", "DHL"));
			int ups = Db.InsertValues_ID("transportdienste", new Parameter("aBezeichnung", "UPS"), new Parameter("aMatchcode", "UPS"));
			int paket = Db.InsertValues_ID("transportarten", new Parameter("glTransportdienstID", dhl), new Parameter("aBezeichnung", "Paket"));
			int retoure = Db.InsertValues_ID("transportarten", new Parameter("glTransportdienstID", dhl), new Parameter("aBezeichnung", "Retoure"), new Parameter("bWarenrueckgabe", true));
			int standard = Db.InsertValues_ID("transportarten", new Parameter("glTransportdienstID", ups), new Parameter("aBezeichnung", "Standard"));
			Db.InsertValues("transportarten", new Parameter("glTransportdienstID", ups), new Parameter("aBezeichnung", "Express"));
			Db.InsertValues("logistikeinrichtung", new Parameter("TransportDienstID", dhl), new Parameter("TransportArtID", paket), new Parameter("WrTransportArtID", retoure),
				new Parameter("PackerID", 1), new Parameter("aDatenbank", ""), new Parameter("Direktversand", false));
			using (Logistik.LogistikEinrichtungFormular form = new Logistik.LogistikEinrichtungFormular())
			{
				form.Show();
				ComboBox rückgabe = Feld<ComboBox>(form, "cbRückgabe");
				Assert.Equal("Retoure", rückgabe.Text);
				BuchungTests.Aufrufen(form, "Bearbeiten");
				// the carrier chosen by its "..." (or typed), which brings its first method
				Feld<Logistik.Transportdienste.TransportdienstPicker>(form, "tdPicker").Transportart = Logistik.Transportdienste.Transportart.GetByID(standard);
				BuchungTests.Aufrufen(form, "DatensatzWurdeVerändert");
				Assert.Equal(new[] { "Standard", "Express" }, rückgabe.Items.Cast<object>().Select(i => i.ToString()));
				Assert.Equal("", rückgabe.Text);
				Assert.True((bool)BuchungTests.Aufrufen(form, "Speichern"));
			}
			Assert.Equal(ups, Convert.ToInt32(Db.getScalar("SELECT TransportDienstID FROM logistikeinrichtung")));
			object wr = Db.getScalar("SELECT WrTransportArtID FROM logistikeinrichtung");
			Assert.True(wr is DBNull || Convert.ToInt32(wr) == 0, "WrTransportArtID " + wr);
		}

		// Rechnungswesen > Zahlungsverkehr > Buchung: the rows of Zahlungen and Zahlungspositionen are drawn readable, not
		// in the colour of the list, and the Buchen dialog's Belegnummer shows the payment's number it holds (unseen, it was
		// kept before the typed number: "LS-1" was booked as "2LS-1").
		[Fact]
		public void PaymentRowsAndBookingNumberAreReadable()
		{
			if (Convert.ToInt32(Db.getScalar("SELECT bEingerichtet FROM fibuparameter")) == 0)
				using (Form einrichtung = new FiBuModul.FiBuEinrichtungDialog(mandant.User, false))
				{
					einrichtung.Show();
					Assert.True((bool)BuchungTests.Aufrufen(einrichtung, "Speichern"));
				}
			ReWeModul.Buchung.Data.Zahlung zahlung = new ReWeModul.Buchung.Data.Zahlung(mandant.User, FiBuModul.Base.ZahlungsArt.Lastschrift);
			zahlung.Herkunft = FiBuModul.Base.Herkunft.Zahlung;
			zahlung.GesamtBetrag = 1190m;
			zahlung.Dateiname = "DTAUS0.TXT";
			zahlung.DatumFällig = new DatabaseLibrary.ZephirDate(DateTime.Today);
			zahlung.Save();
			Db.InsertValues("zahlungsposition", new Parameter("ZahlungID", zahlung.ID), new Parameter("fpBetrag", 1190m), new Parameter("aFirmenname", "Meier GmbH"),
				new Parameter("aVerwZweck1", "AR-1"));
			using (Zahlungsverkehr.Verbuchen.ZahlungVerbuchenFormular form = new Zahlungsverkehr.Verbuchen.ZahlungVerbuchenFormular(mandant.User))
			{
				form.Show();
				Zahlungsverkehr.ZahlungSuchPanel panel = Feld<Zahlungsverkehr.ZahlungSuchPanel>(form, "ucSuchPanel");
				ListViewItem zeile = panel.ZahlungListView.FindByTag(zahlung.ID);
				zeile.Selected = true;
				Application.DoEvents();
				ListViewItem position = Assert.Single(panel.PositionListView.Items.Cast<ListViewItem>());
				foreach (ListViewItem z in new[] { zeile, position })
					Assert.True(Lesbar(z.ForeColor, z.BackColor), z.ListView.Name + ": " + z.ForeColor + " auf " + z.BackColor);
			}
			using (Zahlungsverkehr.ZahlungVerbuchenVerwaltung buchen = new Zahlungsverkehr.ZahlungVerbuchenVerwaltung(mandant.User, DateTime.Today, zahlung.Nummer.Nummer))
			{
				TextBox belegNr = Feld<TextBox>(buchen, "tbBelegNr");
				Assert.Equal(zahlung.Nummer.Nummer, belegNr.Text);
				Assert.True(Lesbar(belegNr.ForeColor, belegNr.BackColor), belegNr.ForeColor + " auf " + belegNr.BackColor);
			}
		}

		// Logistik > Sendungen und Verladungen and Packpläne, without the licence that Bearbeiten asks: a double-click on a
		// row opens no edit dialog (it opened one with OK).
		[Fact]
		public void DoubleClickOpensNoEditDialogWhereBearbeitenIsOff()
		{
			Db.InsertValues("verladung", new Parameter("nummer", 1), new Parameter("jahr", DateTime.Today.Year), new Parameter("abeschreibung", "Tour Nord"),
				new Parameter("barchiv", false));
			Db.InsertValues("vdapackplan", new Parameter("nummer", 1), new Parameter("abez", "Palette"));
			List<string> geöffnet = new List<string>();
			using (Timer wache = new Timer { Interval = 100 })
			using (Form verladungen = new WaWi.Pakete.VerladungFormular("", false))
			using (Form packpläne = new WaWi.Pakete.PackplanFormular("", false))
			{
				wache.Tick += delegate
				{
					foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.GetType().Name.Contains("MessageBox")).ToList())
					{
						geöffnet.Add(dialog.GetType().Name);
						dialog.DialogResult = DialogResult.Cancel;
					}
				};
				wache.Start();
				foreach (Form form in new[] { verladungen, packpläne })
				{
					form.Show();
					ListView liste = form.Controls.Find(form is WaWi.Pakete.VerladungFormular ? "lvVerladungen" : "lvPackpläne", true).Cast<ListView>().Single();
					liste.Items[0].Selected = true;
					Application.DoEvents();
					Assert.False(Feld<ToolStripItem>(form, "tsBearbeiten").Enabled);
					typeof(ListView).GetMethod("OnItemActivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(liste, new object[] { EventArgs.Empty });
				}
			}
			Assert.Empty(geöffnet);
		}
	}
}
