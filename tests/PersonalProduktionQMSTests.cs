using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PersonalModul;
using PersonalModul.Arbeitszeiterfassung;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client of its own as the README makes it (the first client's rows: Deutsch its language), the test account with
	/// all rights logged in, and the staff's first booking month set: the month before the server's date is closed.
	/// </summary>
	public sealed class PersonalProduktionQMSFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_ppqms");
		public readonly DateTime Buchungsmonat;

		public PersonalProduktionQMSFixture()
		{
			foreach (string sql in Datenbank.Anweisungen(Datenbank.SchemaDatei("erster_mandant.sql")))
				if (sql.TrimStart().StartsWith("INSERT") && !sql.Contains("mandanten.mandanten"))
					datenbank.Conn.nonquery(sql);
			datenbank.Conn.InsertValues("user", new Parameter("UserID", 2), new Parameter("aUserName", Datenbank.Benutzer), new Parameter("aName", "Test"),
				new Parameter("eTyp", 0), new Parameter("dateAngelegt", DateTime.Now), new Parameter("Rechte_UsrGrpMnd", 7),
				new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			DateTime heute = datenbank.Conn.GetDate();
			Buchungsmonat = new DateTime(heute.Year, heute.Month, 1);
			datenbank.Conn.InsertValues("pmonatsabschluss", new Parameter("PMonatsabschlussID", 1), new Parameter("Monat", Buchungsmonat.AddMonths(-1).Month.ToString()),
				new Parameter("Jahr", Buchungsmonat.AddMonths(-1).Year));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>Makes the test account of this client User.Current again; the staff set-up of another client is read anew.</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			typeof(PersonalModul.PersonalEinrichtung.PersonalEinrichtung).GetField("personaleinrichtung", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class PersonalProduktionQMSTests : IClassFixture<PersonalProduktionQMSFixture>
	{
		private readonly PersonalProduktionQMSFixture mandant;

		public PersonalProduktionQMSTests(PersonalProduktionQMSFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object objekt, string name)
		{
			for (Type t = objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(objekt);
			}
			throw new MissingFieldException(objekt.GetType().Name, name);
		}

		/// <summary>Runs a protected step of a control (OnMouseDown, OnKeyPress …) as the user's mouse or key does.</summary>
		private static void Ereignis(Control control, string methode, EventArgs e)
		{
			typeof(Control).GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
		}

		// QMS > Prüfmittel > Neu: the short text shows only "+"; a click on it adds the client's language, and the text
		// typed there is saved with the test item.
		[Fact]
		public void ShortTextOfNewTestItemIsEnteredBehindPlusAndSaved()
		{
			using (QMModul.OBRAVO.PrüfmittelFormular form = new QMModul.OBRAVO.PrüfmittelFormular(false))
			{
				form.Show();
				Application.DoEvents();
				typeof(QMModul.OBRAVO.PrüfmittelFormular).GetMethod("Neu", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
				Application.DoEvents();
				Feld<Control>(form, "tbBezeichnung").Text = "Messschieber";
				MehrsprachenTextTab kurztext = Feld<MehrsprachenTextTab>(form, "tabSprachenKurztext");
				Assert.Same(kurztext.tabPageNeu, kurztext.SelectedTab);
				Rectangle plus = kurztext.GetTabRect(0);
				Ereignis(kurztext, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, plus.X + plus.Width / 2, plus.Y + plus.Height / 2, 0));
				Application.DoEvents();
				RichTextBox text = (RichTextBox)kurztext.SelectedTab.Controls[0];
				text.SelectedText = "kalibriert bis 150 mm";
				Assert.True((bool)typeof(WindowsControlLibrary.ZephirBaseForm).GetMethod("SpeichernAusführen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
				int id = form.AktPrüfmittel.ID;
				Assert.Equal("kalibriert bis 150 mm", new QMModul.OBRAVO.Prüfmittel(id).KurzText.DefaultText.Trim());
			}
		}

		// Personal > Zeitwirtschaft > Anwesenheiten > Neu: the dialog shows the booking month (the month after the last
		// closed one), and a time field entered by the keyboard takes typed digits and the Up key.
		[Fact]
		public void AttendanceDialogShowsBookingMonthAndTimeFieldTakesKeys()
		{
			DB_Connection db = mandant.Db;
			// an early shift Monday to Friday from 1 January 2025
			int schicht = db.InsertValues_ID("betriebskalender", new Parameter("aBezeichnung", "Frühschicht"), new Parameter("ARBEITFEIERTAG", "0"),
				new Parameter("DATEERSTELLT", new DateTime(2025, 1, 1)));
			for (int tag = 1; tag <= 7; tag++)
				db.nonquery("UPDATE betriebskalender SET " + tag + "_VON=?, " + tag + "_BIS=?, " + tag + "_P_VON1='00:00', " + tag + "_P_BIS1='00:00', "
					+ tag + "_P_VON2='00:00', " + tag + "_P_BIS2='00:00', " + tag + "_ARBEITSTAG=? WHERE BETRIEBSKALENDARID=?",
					new Parameter("von", tag <= 5 ? "06:00" : "00:00"), new Parameter("bis", tag <= 5 ? "14:00" : "00:00"),
					new Parameter("arbeitstag", tag <= 5 ? 1 : 0), new Parameter("id", schicht));
			int modell = db.InsertValues_ID("schichtmodell", new Parameter("aBezeichnung", "Mo-Fr"), new Parameter("WoAnzahl", 1));
			for (int tag = 1; tag <= 5; tag++)
				db.InsertValues("modellaufbau", new Parameter("SCHICHTMODELLID", modell), new Parameter("WOCHENNUMMER", 1),
					new Parameter("WOCHENTAG", tag), new Parameter("SCHICHTID", schicht));
			int set = db.InsertValues_ID("schichtmodellset");
			db.InsertValues("schichtmodellhistoryset", new Parameter("SchichtModellSetID", set), new Parameter("SchichtModellID", modell),
				new Parameter("Eintrittsdatum", new DateTime(2025, 1, 1)), new Parameter("AnfangsSchichtID", schicht));
			int id = db.InsertValues_ID("personal", new Parameter("aName", "Meier"), new Parameter("SchichtModellSetID", set),
				new Parameter("bMitarbeiternochaktiv", 1), new Parameter("UJahresabschlussID", 0), new Parameter("PMonatsabschlussID", 1));
			Personal personal = new Personal(id);
			DateTime arbeitstag = mandant.Buchungsmonat;
			while (arbeitstag.DayOfWeek == DayOfWeek.Saturday || arbeitstag.DayOfWeek == DayOfWeek.Sunday
				|| Betriebskalender.Kalender.Feiertage.IsFeiertag(arbeitstag, mandant.User.Mandant.DefaultBundID))
				arbeitstag = arbeitstag.AddDays(1);

			string buchungsmonat = null;
			int stunde = -1;
			using (AnwesenheitDialog dialog = new AnwesenheitDialog(new Anwesenheit(personal), personal))
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					timer.Stop();
					buchungsmonat = Feld<Control>(dialog, "tbBuchungsmonat").Text;
					Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(dialog, "ucDatum").DateValue = arbeitstag;
					// the user tabs from the date into "Uhrzeit von" and types 07, then Up
					DateTimePicker von = Feld<DateTimePicker>(dialog, "ucUhrzeitVon");
					von.Focus();
					Application.DoEvents();
					Ereignis(von, "OnKeyPress", new KeyPressEventArgs('0'));
					Ereignis(von, "OnKeyPress", new KeyPressEventArgs('7'));
					Ereignis(von, "OnKeyDown", new KeyEventArgs(Keys.Up));
					stunde = von.Value.Hour;
					dialog.DialogResult = DialogResult.Cancel;
				};
				timer.Start();
				dialog.ShowDialog();
			}
			Assert.Equal(mandant.Buchungsmonat.Month + "/" + mandant.Buchungsmonat.Year, buchungsmonat);
			Assert.Equal(8, stunde);
		}
	}
}
