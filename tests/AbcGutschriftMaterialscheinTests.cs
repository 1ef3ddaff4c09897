using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using GeschäftspartnerModul.AbcAnalyse;
using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client, without a licence: the ABC analyses' Beenden stores the
	/// thresholds only with the right; a credit note's ZUGFeRD XML is of type 381, UBL exports an invoice as an Invoice;
	/// Materialscheine filtered by an order number no order carries lists no slip.
	/// </summary>
	public class AbcGutschriftMaterialscheinTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public AbcGutschriftMaterialscheinTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		private static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}

		/// <summary>The modal boxes the step opens (each answered Yes), by their caption.</summary>
		private static List<string> Boxen(Action Schritt)
		{
			List<string> boxen = new List<string>();
			using (Timer wache = new Timer { Interval = 100 })
			{
				wache.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					{
						boxen.Add(f.Text);
						f.DialogResult = DialogResult.Yes;
					}
				};
				wache.Start();
				Schritt();
			}
			return boxen;
		}

		// Einkauf > Berichte > Lieferanten ABC-Analyse (Marketing's Kunden ABC-Analyse is the same form) and Lager >
		// Berichte > ABC-Analyse Artikel nach Verkauf: a changed threshold, Beenden: without the licence no question and
		// nothing stored (LieferantenUntergrenzeA 0 -> 80); with the right given by hand it asks and Yes stores as before.
		[Fact]
		public void AbcAnalysisStoresItsThresholdsOnCloseOnlyWithTheRight()
		{
			foreach (string grenze in new[] { "SELECT LieferantenUntergrenzeA FROM wawieinrichtung", "SELECT ArtikelUmsatzAbcUntergrenzeA FROM lagereinrichtung" })
			{
				decimal vorher = Convert.ToDecimal(Db.getScalar(grenze));
				foreach (bool recht in new[] { false, true })
				{
					Form form = grenze.Contains("Lieferanten") ? new GeschäftspartnerAbcAnalyseForm(GeschäftspartnerTyp.Lieferant)
						: (Form)new ArtikelModul.AbcAnalyse.ArtikelAbcAnalyseForm(WaWiBereich.Verkauf);
					if (recht)
						new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
					form.Show();
					Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbAKundenAb").Value = vorher + 80m;
					Assert.Equal(recht ? new[] { "Speichern" } : new string[0], Boxen(form.Close));
					Assert.Equal(recht ? vorher + 80m : vorher, Convert.ToDecimal(Db.getScalar(grenze)));
				}
			}
		}

		// Verkauf > Elektronische Rechnung: a credit note's ZUGFeRD XML is of TypeCode 381, an invoice's stays 380.
		[Fact]
		public void CreditNoteIsExportedAsTypeCode381()
		{
			foreach (BelegTyp typ in new[] { BelegTyp.Gutschrift, BelegTyp.Rechnung })
			{
				BelegBase beleg = Belege.BelegErzeugen(typ);
				beleg.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(1);
				beleg.Bearbeiter = mandant.User;
				beleg.Save();
				string xml = new WaWi.Belege.UBLXML.ZugferdXMLExport(mandant.User, beleg, WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung(), true).XML;
				Assert.Contains("<ram:TypeCode>" + (typ == BelegTyp.Gutschrift ? "381" : "380") + "</ram:TypeCode>", xml);
			}
		}

		// Verkauf > Elektronische Rechnung with the kind UBL: a Rechnung is exported as an <Invoice> (it was a <CreditNote>),
		// a Gutschrift as a <CreditNote>; each file lands in the set-up's export folder.
		[Fact]
		public void UblExportsAnInvoiceAsInvoiceAndACreditNoteAsCreditNote()
		{
			WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung einrichtung = WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
			string pfad = einrichtung.DokPfadERechnungExport;
			string ordner = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bv3_" + Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(ordner);
			einrichtung.DokPfadERechnungExport = ordner + System.IO.Path.DirectorySeparatorChar;
			try
			{
				foreach (BelegTyp typ in new[] { BelegTyp.Rechnung, BelegTyp.Gutschrift })
				{
					BelegBase beleg = Belege.BelegErzeugen(typ);
					beleg.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(1);
					beleg.Bearbeiter = mandant.User;
					beleg.Save();
					string art = typ == BelegTyp.Rechnung ? "Invoice" : "CreditNote";
					Assert.Contains("<" + art + " xmlns=\"urn:oasis:names:specification:ubl:schema:xsd:" + art + "-2\"",
						new WaWi.Belege.UBLXML.UBLXMLExport(mandant.User, beleg, einrichtung, true).xml);
				}
				Assert.Equal(2, System.IO.Directory.GetFiles(ordner, "*.xml").Length);
			}
			finally
			{
				einrichtung.DokPfadERechnungExport = pfad;
				System.IO.Directory.Delete(ordner, true);
			}
		}

		// Produktion > Materialscheine, Filtern: an order number no order carries (9999) lists no slip; an empty field
		// lists them all.
		[Fact]
		public void MaterialSlipFilterOfAnUnknownOrderListsNothing()
		{
			Db.InsertValues("materialentnahmeschein", new Parameter("aMaterialentnahmescheinnummer", "BT6"), new Parameter("AuftragID", 0));
			using (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular form = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular())
			{
				form.Show();
				TextBox auftrag = Feld<TextBox>(form, "tbAuftrag");
				Button filtern = Feld<Button>(form, "buFiltern");
				auftrag.Text = "9999";
				filtern.PerformClick();
				Assert.Empty(form.Scheine.Items);
				auftrag.Text = "";
				filtern.PerformClick();
				Assert.NotEmpty(form.Scheine.Items);
			}
		}
	}
}
