using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The library's text box and attachments as the user meets them (the greyed drop-down lists in GrauesDropDownTests), on the
	/// first client as the README makes it.
	/// </summary>
	public class BibliothekEingabeTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public BibliothekEingabeTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		private static T Feld<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		// Lager > Stücklisten: "Rahmen" typed into Suche and Enter lists what it finds and the focus stays in Suche; the
		// library's Enter-as-Tab moved the focus to Suchen before the form's own Enter handler saw the key.
		[Fact]
		public void EnterInTheSearchFieldSearches()
		{
			Db.InsertValues("stuecklisten", new Parameter("aNummer", "SL-100"), new Parameter("aBezeichnung", "Gestell"));
			Db.InsertValues("stuecklisten", new Parameter("aNummer", "SL-200"), new Parameter("aBezeichnung", "Rahmen"));
			using (StücklistenModul.StücklistenFormular form = new StücklistenModul.StücklistenFormular(mandant.User))
			{
				form.Show();
				ZephirTextBox suche = Feld<ZephirTextBox>(form, "tbSuche");
				suche.Focus();
				suche.Text = "Rahmen";
				Message m = Message.Create(suche.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero); // WM_KEYDOWN
				if (suche.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed)
					typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(suche, new object[] { m });
				Application.DoEvents();
				ListView liste = Feld<ListView>(form, "lv");
				Assert.Single(liste.Items);
				Assert.Equal("SL-200", liste.Items[0].Text);
				Assert.True(suche.Focused);
			}
		}

		// Post > Postbücher, Anhänge > Hinzufügen of "Angebot.txt" from two folders: each row keeps its own file and
		// content; the second was copied over the first, and both rows named one file.
		[Fact]
		public void AttachmentsOfOneNameKeepTheirOwnContent()
		{
			string wurzel = Path.Combine(Path.GetTempPath(), "ba11_" + Guid.NewGuid().ToString("N"));
			int eintrag = 911;
			try
			{
				foreach (string inhalt in new[] { "erste", "zweite" })
				{
					string ordner = Path.Combine(wurzel, inhalt);
					Directory.CreateDirectory(ordner);
					File.WriteAllText(Path.Combine(ordner, "Angebot.txt"), inhalt);
					Dokumente dok = new Dokumente("postbuchdokumente", eintrag) { Pfad = Path.Combine(ordner, "Angebot.txt"), ZielVerzeichnis = eintrag.ToString() };
					dok.SetFileInformations();
					dok.Add(dok.SetDataTable(Path.Combine(wurzel, "Ablage" + eintrag)));
				}
				Assert.Equal(2, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM postbuchdokumente WHERE DOKUMENTENID = " + eintrag)));
				Assert.Equal("erste", File.ReadAllText((string)Db.getScalar("SELECT APFAD FROM postbuchdokumente WHERE DOKUMENTENID = " + eintrag + " ORDER BY ID LIMIT 0, 1")));
				Assert.Equal("zweite", File.ReadAllText((string)Db.getScalar("SELECT APFAD FROM postbuchdokumente WHERE DOKUMENTENID = " + eintrag + " ORDER BY ID LIMIT 1, 1")));
			}
			finally
			{
				Db.nonquery("DELETE FROM postbuchdokumente WHERE DOKUMENTENID = " + eintrag);
				Directory.Delete(wurzel, true);
			}
		}
	}
}
