using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>A client database of its own, made from the shipped schema, with the test account logged in.</summary>
	public sealed class RessourcenFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_ressourcen");

		public RessourcenFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer), new Parameter("blobRollenRechte", System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Repeat((byte)0xFF, 256))));
			datenbank.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", DateTime.Today), new Parameter("dateRefDatum", DateTime.Today));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Ressourcen-Test"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			Anmelden();
		}

		public User User { get; private set; }

		/// <summary>Makes the test account of this client User.Current again (another test class may have logged in since).</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Neuladen();
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	/// <summary>
	/// Screens that read a part's Properties.Resources at open: they open with the part's .resx embedded
	/// (each image a blank placeholder).
	/// </summary>
	public class RessourcenTests : IClassFixture<RessourcenFixture>
	{
		public RessourcenTests(RessourcenFixture Mandant)
		{
			Mandant.Anmelden();
		}

		// Produktion > Arbeitsvorbereitung > Arbeitsgänge: the mask's time inputs show the time bar picture of PPS.Properties.Resources.
		[Fact]
		public void WorkStepMaskOpensWithTimeBarPicture()
		{
			using (PPS.Planung.Arbeitsgänge.ArbeitsgangFormular form = new PPS.Planung.Arbeitsgänge.ArbeitsgangFormular())
			{
				form.Show();
				Application.DoEvents();
				Assert.True(form.Visible);
				PPS.Planung.Arbeitsgänge.ProduktionZeitEingabeControl zeit = (PPS.Planung.Arbeitsgänge.ProduktionZeitEingabeControl)form.GetType()
					.GetField("ucDurchlaufzeit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
				PictureBox bild = (PictureBox)zeit.GetType().GetField("pictureBox1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(zeit);
				Assert.NotNull(bild.Image);
				form.Close();
			}
		}
	}
}
