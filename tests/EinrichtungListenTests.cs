using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Sachkonto;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Set-up lists that boxed in the edit mode (Umsatzsteuererklärung, Kontenkategorien), Staffeldefinitionen'
	/// Staffeln outside it, the tax key's Datevschlüssel, the Meldedatensatz' Kennzahl and the Aufgaben' Bearbeiter choice,
	/// on the first client without a licence.
	/// </summary>
	public class EinrichtungListenTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public EinrichtungListenTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		private static FieldInfo FeldInfo(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, Flags | BindingFlags.DeclaredOnly);
				if (f != null)
					return f;
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}

		private static T Feld<T>(object Objekt, string Name) => (T)FeldInfo(Objekt, Name).GetValue(Objekt);

		private static object Aufrufen(object Objekt, string Name, params object[] Argumente)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(Flags | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == Name && x.GetParameters().Length == Argumente.Length);
				if (m != null)
					return m.Invoke(Objekt, Argumente);
			}
			throw new MissingMethodException(Objekt.GetType().Name, Name);
		}

		/// <summary>
		/// Runs Aktion while a timer notes the text of each message box and answers it (Yes, or OK where it asks OK/Cancel),
		/// chooses the account Konto in an account picker (OK) and notes and cancels any other modal dialog.
		/// </summary>
		private static List<string> Beantworten(Action Aktion, List<string> Dialoge = null, int Konto = 0)
		{
			List<string> texte = new List<string>();
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
						if (f.GetType().Name == "MessageBoxForm")
						{
							texte.Add(Meldungen.Text(f));
							bool okAbbrechen = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f) == MessageBoxButtons.OKCancel;
							f.DialogResult = okAbbrechen ? DialogResult.OK : DialogResult.Yes;
						}
						else if (f is SachKontoFormular)
						{
							ListViewItem zeile = Feld<FiBuModul.KontoSuchPanel>(f, "ucSuchPanel").SachKontoListView.FindByTag(Konto);
							if (zeile == null)
								continue;
							zeile.Selected = true;
							f.DialogResult = DialogResult.OK;
						}
						else
						{
							Dialoge?.Add(f.GetType().Name);
							f.DialogResult = DialogResult.Cancel;
						}
				};
				timer.Start();
				Aktion();
				// the account picker's search starts 500 ms after its text is set: it runs here, while the test's database stands
				for (DateTime ende = DateTime.Now.AddMilliseconds(700); DateTime.Now < ende; )
					Application.DoEvents();
			}
			return texte;
		}

		private int KontoID(int Nummer) => Convert.ToInt32(Db.getScalar("SELECT SachKontoID FROM sachkonto WHERE SKRNummer=3 AND Nummer=" + Nummer));

		private static string[] Zeilen(ListView Liste) => Liste.Items.Cast<ListViewItem>().Where(i => i.Tag != null).Select(i => i.Text).ToArray();

		// Rechnungswesen > Einrichtung > Auswertungsaufbau > Umsatzsteuer > Umsatzsteuererklärung, a position, Bearbeiten:
		// the Sachkonten' "Neu" row with 8400 links the account without a box and the list shows it; Entf, Yes unlinks it
		// and the row goes.
		[Fact]
		public void VatReturnAccountIsLinkedAndUnlinkedWithoutABox()
		{
			int position = Db.InsertValues_ID("ustpositionen", new Parameter("aBezeichnung", "Umsätze"), new Parameter("UstPosition", "1"), new Parameter("aDetailliert", "Umsätze 19 %"),
				new Parameter("Kennzahl", 81), new Parameter("Jahr", DateTime.Today.Year), new Parameter("eTyp", (int)FiBuModul.AuswertungsAufbau.Umsatzsteuer.PositionsTyp.Erklärung),
				new Parameter("eSKR", 3));
			int konto = KontoID(8400);
			using (FiBuModul.UStAufbauFormular form = new FiBuModul.UStAufbauFormular(mandant.User, FiBuModul.Base.UStVoranmeldungArt.Jährliche))
			{
				form.Show();
				FeldInfo(form, "aktPosition").SetValue(form, new FiBuModul.AuswertungsAufbau.Umsatzsteuer.UStPosition(mandant.User, position));
				Aufrufen(form, "MaskenLaden");
				Aufrufen(form, "Bearbeiten");
				EditableListView konten = Feld<EditableListView>(form, "lvKonten");
				List<string> meldungen = Beantworten(() => Aufrufen(form, "KontoHinzufügen"), null, konto);
				Assert.DoesNotContain(meldungen, m => m.Contains("Bearbeitungsmodus"));
				Assert.Equal(new[] { "8400" }, Zeilen(konten));
				Assert.Equal(position, Convert.ToInt32(Db.getScalar("SELECT UStEID FROM sachkonto WHERE SachKontoID=" + konto)));

				konten.FindByTag(konto).Selected = true;
				meldungen = Beantworten(() => Aufrufen(form, "KontoEntfernen"));
				Assert.DoesNotContain(meldungen, m => m.Contains("Bearbeitungsmodus"));
				Assert.Empty(Zeilen(konten));
				Assert.Equal(0, Convert.ToInt32(Db.getScalar("SELECT IFNULL(UStEID,0) FROM sachkonto WHERE SachKontoID=" + konto)));
			}
		}

		// Einrichtung > Auswertungsaufbau > Kontenkategorien, Bearbeiten, Konten list: the "Neu" row with 8400 puts the
		// account into the category, Entf on 1000, Yes takes it out, without a box.
		[Fact]
		public void AccountCategoryTakesAndLeavesAnAccountWithoutABox()
		{
			int kategorie = Convert.ToInt32(Db.getScalar("SELECT KategorieID FROM sachkonto WHERE SKRNummer=3 AND Nummer=1000"));
			int kasse = KontoID(1000), erlöse = KontoID(8400);
			using (FiBuModul.KategorienFormular form = new FiBuModul.KategorienFormular(mandant.User))
			{
				form.Show();
				FeldInfo(form, "aktPosition").SetValue(form, FiBuModul.Base.KontenKategorie.GetByID(kategorie));
				Aufrufen(form, "MaskenLaden");
				Aufrufen(form, "Bearbeiten");
				EditableListView konten = Feld<EditableListView>(form, "lvKonten");
				List<string> meldungen = Beantworten(() => Aufrufen(form, "KontoHinzufügen"), null, erlöse);
				Assert.DoesNotContain(meldungen, m => m.Contains("Bearbeitungsmodus"));
				Assert.Contains("8400", Zeilen(konten));
				Assert.Equal(kategorie, Convert.ToInt32(Db.getScalar("SELECT KategorieID FROM sachkonto WHERE SachKontoID=" + erlöse)));

				konten.FindByTag(kasse).Selected = true;
				meldungen = Beantworten(() => Aufrufen(form, "KontoEntfernen"));
				Assert.DoesNotContain(meldungen, m => m.Contains("Bearbeitungsmodus"));
				Assert.DoesNotContain("1000", Zeilen(konten));
				Assert.Equal(0, Convert.ToInt32(Db.getScalar("SELECT IFNULL(KategorieID,0) FROM sachkonto WHERE SachKontoID=" + kasse)));
			}
		}

		// Lager > Staffeldefinitionen, a definition chosen: outside the edit mode a double-click on a Staffel, the "Neu"
		// row and Entf open nothing and change neither the list nor the table; in the edit mode Entf, OK deletes the Staffel.
		[Fact]
		public void ScaleEntriesChangeOnlyInTheEditMode()
		{
			int definition = Db.InsertValues_ID("staffeldefinition", new Parameter("aNummer", "ST-1"), new Parameter("aBezeichnung", "Mengenstaffel"));
			Db.InsertValues("staffeldefinitioneneintrag", new Parameter("StaffeldefinitionID", definition), new Parameter("fpAbMenge", 5m), new Parameter("fpVK1", 9m));
			using (var form = new WaWi.Artikel.Staffeldefinitionen.StaffeldefinitionenFormular(mandant.User))
			{
				form.Show();
				Aufrufen(form, "StaffeldefinitionLaden", definition);
				EditableListView staffeln = Feld<EditableListView>(form, "lvStaffeldefinitionen");
				Assert.Single(staffeln.Items.Cast<ListViewItem>().Where(i => i.Tag != null));
				ListViewItem staffel = staffeln.Items.Cast<ListViewItem>().First(i => i.Tag != null);
				List<string> dialoge = new List<string>();
				List<string> meldungen = Beantworten(() =>
				{
					Aufrufen(form, "lvStaffeldefinitionen_ItemBearbeiten", staffeln, new ListViewEditEventArgs(staffel));
					Aufrufen(form, "lvStaffeldefinitionen_ItemHinzufügen", staffeln, new ListViewEditEventArgs());
					Aufrufen(form, "lvStaffeldefinitionen_ItemLöschen", staffeln, new ListViewEditEventArgs(staffel));
				}, dialoge);
				Assert.Empty(meldungen);
				Assert.Empty(dialoge);
				Assert.Single(staffeln.Items.Cast<ListViewItem>().Where(i => i.Tag != null));
				Assert.Equal(1, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM staffeldefinitioneneintrag WHERE StaffeldefinitionID=" + definition)));

				Aufrufen(form, "Bearbeiten");
				Assert.True(form.IstImEditiermodus);
				staffel = staffeln.Items.Cast<ListViewItem>().First(i => i.Tag != null);
				meldungen = Beantworten(() => Aufrufen(form, "lvStaffeldefinitionen_ItemLöschen", staffeln, new ListViewEditEventArgs(staffel)));
				Assert.DoesNotContain(meldungen, m => m.Contains("Bearbeitungsmodus"));
				Assert.Equal(0, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM staffeldefinitioneneintrag WHERE StaffeldefinitionID=" + definition)));
				Aufrufen(form, "BearbeitenVerlassen", false);
			}
		}

		// Einrichtung > Steuerschlüssel MwSt, a key with Datevschlüssel 1, Speichern: steuerschluessel.DATEV holds the
		// Datev key's ID, and the key read again has it.
		[Fact]
		public void TaxKeyStoresItsDatevKey()
		{
			int datev = Db.InsertValues_ID("datevsteuerschluessel", new Parameter("Nummer", 1), new Parameter("aBezeichnung", "Umsatzsteuerfrei"));
			int schlüssel = Convert.ToInt32(Db.getScalar("SELECT SteuerschluesselID FROM steuerschluessel WHERE SKRNummer=3 AND Nummer=19"));
			var steuerschlüssel = new FiBuModul.Steuerschlüssel.Steuerschlüssel(mandant.User, schlüssel);
			steuerschlüssel.DatevID = datev;
			steuerschlüssel.Save();
			Assert.Equal(datev, Convert.ToInt32(Db.getScalar("SELECT DATEV FROM steuerschluessel WHERE SteuerschluesselID=" + schlüssel)));
			Assert.Equal(datev, new FiBuModul.Steuerschlüssel.Steuerschlüssel(mandant.User, schlüssel).DatevID);
		}

		// Rechnungswesen > Zahlungsverkehr > Bearbeitung, tab Meldedatensätze: Kennzahl 500 typed and OK is stored in
		// opmeldedatensatz.Kennzahl, and the dialog opened again shows it.
		[Fact]
		public void ReportRecordStoresItsKennzahl()
		{
			var satz = new BuchungModul.Meldedatensatz(1, false);
			using (var dialog = new Zahlungsverkehr.MeldedatensatzEditFormular(mandant.User, satz))
			{
				dialog.Show();
				Feld<IntegerTextBox>(dialog, "tbKennzahl").Value = 500;
				Assert.True(dialog.Speichern());
			}
			Assert.Equal(500, Convert.ToInt32(Db.getScalar("SELECT Kennzahl FROM opmeldedatensatz WHERE OPMeldedatensatzID=" + satz.ID)));
			using (var dialog = new Zahlungsverkehr.MeldedatensatzEditFormular(mandant.User, new BuchungModul.Meldedatensatz(satz.ID)))
				Assert.Equal(500, Feld<IntegerTextBox>(dialog, "tbKennzahl").Value);
		}

		// Management > Aufgaben, "Bearbeiter": the drop-down offers the active staff, not the template
		// "Standardmitarbeiter" (PersID 1), an applicant or a former employee.
		[Fact]
		public void TaskAssigneeChoiceOffersTheActiveStaff()
		{
			Db.InsertValues("personal", new Parameter("PersID", 2), new Parameter("aName", "Meier"), new Parameter("aVName", "Anna"),
				new Parameter("bmitarbeiternochaktiv", true), new Parameter("bBewerber", false));
			Db.InsertValues("personal", new Parameter("PersID", 3), new Parameter("aName", "Bewerber"), new Parameter("aVName", "Bert"),
				new Parameter("bmitarbeiternochaktiv", true), new Parameter("bBewerber", true));
			Db.InsertValues("personal", new Parameter("PersID", 4), new Parameter("aName", "Ehemalig"), new Parameter("aVName", "Eva"),
				new Parameter("bmitarbeiternochaktiv", false), new Parameter("bBewerber", false));
			using (var form = new ProjektModul.Aufgaben.AufgabenFormular())
			{
				ComboBox bearbeiter = Feld<ComboBox>(form, "cobBearbeiter");
				Assert.Equal(new[] { 0, 2 }, bearbeiter.Items.Cast<System.Collections.DictionaryEntry>().Select(e => (int)e.Key).ToArray());
			}
		}
	}
}
