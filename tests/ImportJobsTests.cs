using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database with the test account and one client row, for the import and export screens of the Datei menu.
	/// </summary>
	public sealed class ImportJobsFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_importjobs");

		public ImportJobsFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Import-Test"), new Parameter("SprachID", 1));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	/// <summary>
	/// Datei > Import (ASCII, XML, ZEPHIR project, technology) and Datei > Export (DATEV, EDIFACT transactions), each screen
	/// created as its menu handler creates it and its import or export run.
	/// </summary>
	public class ImportJobsTests : IClassFixture<ImportJobsFixture>
	{
		private readonly ImportJobsFixture mandant;

		public ImportJobsTests(ImportJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static FieldInfo FeldInfo(Type t, string name)
		{
			FieldInfo f = null;
			while (f == null && t != null)
			{
				f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return f;
		}

		private static T Feld<T>(object form, string name)
		{
			return (T)FeldInfo(form.GetType(), name).GetValue(form);
		}

		private static object Aufruf(object form, string name, params object[] args)
		{
			Type t = form.GetType();
			MethodInfo m = null;
			while (m == null && t != null)
			{
				m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return m.Invoke(form, args);
		}

		private static string Datei(string name)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
		}

		#region EDIFACT

		private static string Feldx(string id, string wert)
		{
			return "<field id=\"" + id + "\"><description/><condition>M</condition><repeatition>1</repeatition><type>an</type><minlength>0</minlength><maxlength>35</maxlength><mapping>" +
				System.Security.SecurityElement.Escape(wert) + "</mapping><occurrence/></field>";
		}

		private static string Gruppe(string id, string felder)
		{
			return "<composite id=\"" + id + "\"><description/><condition>M</condition><repeatition>1</repeatition><occurrence/>" + felder + "</composite>";
		}

		private static string Segment(string tag, string inhalt, string zuordnung = "")
		{
			return "<segment tag=\"" + tag + "\"><description/><condition>M</condition><repeatition>1</repeatition><mapping>" + zuordnung + "</mapping><occurrence/>" + inhalt + "</segment>";
		}

		private static string Profil(string wurzel, string name, string version, string struktur)
		{
			return "<" + wurzel + "><name>" + name + "</name><version>" + version + "</version><description/><text/><structure>" + struktur + "</structure></" + wurzel + ">";
		}

		private int ProfilAnlegen(string name, string typ, string xml)
		{
			return mandant.Db.InsertValues_ID("edifactprofil", new Parameter("ANAME", name), new Parameter("ATYP", typ),
				new Parameter("BLOBPROFIL", System.Text.Encoding.UTF8.GetBytes(xml)));
		}

		// Datei > Export > EDIFACT > Transaktionen: the dialog lists the transaction, loads it with its stored interchange,
		// shows the message and exports it to the transaction's file; the transaction is then marked exported.
		[Fact]
		public void EdifactTransactionExported()
		{
			int nachricht = ProfilAnlegen("Bestellantwort", "message", Profil("message", "ORDRSP", "D96A",
				Segment("UNH", Feldx("0062", "1") + Gruppe("S009", Feldx("0065", "ORDRSP") + Feldx("0052", "D") + Feldx("0054", "96A") + Feldx("0051", "UN"))) +
				Segment("BGM", Gruppe("C002", Feldx("1001", "231")) + Feldx("1004", "AB-5")) +
				Segment("UNT", Feldx("0074", "3") + Feldx("0062", "1"))));
			int rahmen = ProfilAnlegen("Rahmen Bestellantwort", "rahmen", Profil("rahmen", "", "",
				Segment("UNB", Gruppe("S001", Feldx("0001", "UNOC") + Feldx("0002", "3")) + Gruppe("S002", Feldx("0004", "ICH")) +
					Gruppe("S003", Feldx("0010", "4000000000001") + Feldx("0007", "14"))) +
				Segment("Nachricht", "", nachricht.ToString()) +
				Segment("UNZ", Feldx("0036", "1") + Feldx("0020", "9"))));
			int kunde = mandant.Db.InsertValues_ID("kunden", new Parameter("Nummer", 10099), new Parameter("aFirm1", "Empfänger AG"));
			int ta = mandant.Db.InsertValues_ID("edifacttransaktionen", new Parameter("ANUMMER", "9"), new Parameter("ABEZEICHNUNG", "Transaktion9"),
				new Parameter("DATEERSTELLDATUM", DateTime.Today), new Parameter("PROFIL", rahmen.ToString()), new Parameter("KUNDE", kunde.ToString()),
				new Parameter("ASTATUS", "D"));
			mandant.Db.InsertValues("edifactnachrichten", new Parameter("PROFIL", nachricht.ToString()), new Parameter("TRANSAKTION", ta.ToString()),
				new Parameter("AOBJEKT", ""), new Parameter("NUMMER", 1));
			string datei = Path.Combine(Path.GetTempPath(), "edifact_export_" + ta + ".edi");

			using (EDIFACT.EdifactExportDialog form = new EDIFACT.EdifactExportDialog(mandant.User))
			{
				form.Show();
				EDIFACT.TreeListViewColumnIndex spalten = Feld<EDIFACT.TreeListViewColumnIndex>(form, "tlvColInd");
				System.Xml.XmlDocument doc = EDIFACT.EdifactParser.InsertNachrichtenInProfil(EDIFACT.EdifactParser.ProfilLaden(mandant.Db, rahmen.ToString()), nachricht.ToString(), 0, spalten);
				WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem baum = EDIFACT.EdifactParser.EdifactStrukturAusProfil(mandant.Db, doc, spalten, true, "0");
				mandant.Db.UpdateValues("edifacttransaktionen", "EDIFACTTRANSAKTIONENID=" + ta,
					new Parameter("BLOBINTERCHANGE", EDIFACT.EdifactParser.XMLProfilErzeugen(mandant.Db, "transaktion", baum, spalten)));

				EDIFACT.Controls.TransaktionenSuchPanel panel = Feld<EDIFACT.Controls.TransaktionenSuchPanel>(form, "transaktionenSuchPanel1");
				panel.SucheBeginnen();
				foreach (ListViewItem lvi in panel.LvTransaktion.Items)
					if (ta.Equals(lvi.Tag))
						lvi.Selected = true;
				Assert.Equal("Transaktion9", Feld<TextBox>(form, "tbTaBezeichnung").Text);
				Assert.Equal("Entwurf", Feld<TextBox>(form, "tbTaStatus").Text);

				Aufruf(form, "TabEdifactLaden");
				Assert.Equal("UNB+UNOC:3+ICH+4000000000001:14'\nUNH+1+ORDRSP:D:96A:UN'\nBGM+231+AB-5'\nUNT+3+1'\nUNZ+1+9'\n",
					Feld<TextBoxBase>(form, "tbEdifactNachricht").Text.Replace("\r\n", "\n"));

				// the export is offered in edit mode (it saves the transaction's new status)
				Aufruf(form, "Bearbeiten");
				Feld<TextBox>(form, "tbTaDateiname").Text = datei;
				Aufruf(form, "Exportieren");
			}
			Assert.Equal("UNB+UNOC:3+ICH+4000000000001:14'UNH+1+ORDRSP:D:96A:UN'BGM+231+AB-5'UNT+3+1'UNZ+1+9'", File.ReadAllText(datei));
			File.Delete(datei);
			Assert.Equal("E", mandant.Db.getScalar("SELECT ASTATUS FROM edifacttransaktionen WHERE EDIFACTTRANSAKTIONENID=@I", new Parameter("I", ta)).ToString());
		}

		#endregion
	}
}
