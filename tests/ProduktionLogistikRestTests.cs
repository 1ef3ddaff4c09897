using System;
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

		// E7 Briefdokumente: a letter to a recipient of type Sonstige is saved with address type and recipient;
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
				string datei = (string)Schritt(form, "DokumentErstellen", false);
				Assert.True(File.Exists(datei.Replace('\\', '/')));
				Briefdokument brief = new Briefdokument(mandant.User, form.GewählterBrief.ID);
				Assert.Same(PostAdresstyp.Sonstige, brief.Adresstyp);
				Assert.Equal(empfänger, brief.EmpfängerID);
				Assert.NotNull(brief.PostbuchEintrag);
			}
		}
	}
}
