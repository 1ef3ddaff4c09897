using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using ReWeModul.Buchung.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The payment screens of 020 (Rechnungswesen > Zahlungsverkehr > Buchung) on the client of FiBuMandant.
	/// </summary>
	public class ZahlungsverkehrTests
	{
		/// <summary>
		/// The client of FiBuMandant with its currency; the FiBu statics are reset on creation and again on Dispose.
		/// </summary>
		private sealed class Zahlungsmandant : IDisposable
		{
			public readonly FiBuMandant M = new FiBuMandant();
			public readonly User User;

			public Zahlungsmandant()
			{
				M.Db.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
					new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2));
				M.Db.Conn.nonquery("UPDATE mandant SET WaehrungID=1, SprachID=1");
				M.Db.Conn.nonquery("UPDATE fibuparameter SET bEingerichtet=1");
				M.User.Datenbankverbindung.Close();
				User = new User(M.Db.Name, "127.0.0.1", 3306, "", "zephir_test", "zephir_test");
				Zurücksetzen();
			}

			public static void Zurücksetzen()
			{
				foreach (Type t in new[] { typeof(FiBuParameter), typeof(BuchungPeriode), typeof(Steuerschlüssel), typeof(MahnwesenEinrichtung) })
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly)
							f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}

			/// <summary>A payment of the payment screen (origin ZV), saved as its data class saves it.</summary>
			public Zahlung Zahlung(decimal betrag, string datei, bool verbucht)
			{
				Zahlung z = new Zahlung(User, ZahlungsArt.Überweisung);
				z.Herkunft = Herkunft.Zahlung;
				z.GesamtBetrag = betrag;
				z.Dateiname = datei;
				z.DatumFällig = new ZephirDate(new DateTime(2026, 3, 20));
				z.Verbucht = verbucht;
				z.Save();
				return z;
			}

			public void Dispose()
			{
				Zurücksetzen();
				User.Datenbankverbindung.Close();
				M.Dispose();
			}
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

		// Job: Rechnungswesen > Zahlungsverkehr > Buchung: a saved open payment is listed by the form, and selecting
		// it loads its amount, file name and number into the mask.
		[Fact]
		public void SavedPaymentIsListedAndLoaded()
		{
			using (Zahlungsmandant m = new Zahlungsmandant())
			{
				Zahlung z = m.Zahlung(350.80m, "DTAUS0.TXT", false);
				Assert.Equal(350.80m, new Zahlung(m.User, z.ID).GesamtBetrag);
				using (Zahlungsverkehr.Verbuchen.ZahlungVerbuchenFormular form = new Zahlungsverkehr.Verbuchen.ZahlungVerbuchenFormular(m.User))
				{
					form.Show();
					Zahlungsverkehr.ZahlungSuchPanel panel = Feld<Zahlungsverkehr.ZahlungSuchPanel>(form, "ucSuchPanel");
					Assert.Single(panel.ZahlungListView.Items);
					Assert.Equal(z.ID, (int)panel.ZahlungListView.Items[0].Tag);
					panel.ZahlungListView.Items[0].Selected = true;
					Application.DoEvents();
					Assert.Equal(350.80m, Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbGesamtbetrag").Value);
					Assert.Equal("DTAUS0.TXT", Feld<Control>(form, "tbDateiname").Text);
					Assert.Equal(z.Nummer.Nummer, Feld<Control>(form, "tbZahlungNr").Text);
				}
			}
		}

		// A payment already posted is not offered for posting again: the open list leaves it out.
		[Fact]
		public void PostedPaymentIsNotListedAsOpen()
		{
			using (Zahlungsmandant m = new Zahlungsmandant())
			{
				Zahlung offen = m.Zahlung(100m, "OFFEN.TXT", false);
				m.Zahlung(250.50m, "GEBUCHT.TXT", true);
				using (Zahlungsverkehr.Verbuchen.ZahlungVerbuchenFormular form = new Zahlungsverkehr.Verbuchen.ZahlungVerbuchenFormular(m.User))
				{
					form.Show();
					Zahlungsverkehr.ZahlungSuchPanel panel = Feld<Zahlungsverkehr.ZahlungSuchPanel>(form, "ucSuchPanel");
					Assert.Single(panel.ZahlungListView.Items);
					Assert.Equal(offen.ID, (int)panel.ZahlungListView.Items[0].Tag);
				}
			}
		}
	}
}
