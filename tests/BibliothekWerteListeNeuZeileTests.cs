using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The library: a number typed into a list of values, the "Neu" row a mask took out, and F5 with and
	/// without a record; on the first client.
	/// </summary>
	public class BibliothekWerteListeNeuZeileTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public BibliothekWerteListeNeuZeileTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		private static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, Flags | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}

		private static object Aufrufen(object Objekt, Type Typ, string Name, params object[] Argumente) =>
			Typ.GetMethods(Flags).First(m => m.Name == Name && m.GetParameters().Length == Argumente.Length).Invoke(Objekt, Argumente);

		/// <summary>Runs Aktion while a timer answers each message box with Antwort; gives the boxes' texts.</summary>
		private static List<string> Beantworten(Action Aktion, DialogResult Antwort = DialogResult.OK)
		{
			List<string> texte = new List<string>();
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						texte.Add(Meldungen.Text(f));
						f.DialogResult = Antwort;
					}
				};
				timer.Start();
				Aktion();
			}
			return texte;
		}

		// Rechnungswesen > Einrichtung > Steuerschlüssel MwSt, Neu, Steuersatz "10,7" typed, Yes to "... noch nicht vorhanden":
		// the rate list gets 10,7 (not 10), the field keeps it chosen and the key is saved with it.
		[Fact]
		public void NumberTypedIntoTheRateListIsStoredAsThatNumber()
		{
			System.Globalization.CultureInfo kultur = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = DbTools.CI_de_DE;
			try
			{
				using (var dialog = new FiBuModul.Steuerschlüssel.SteuerschlüsselDialog(mandant.User))
				{
					dialog.Show();
					Aufrufen(dialog, dialog.GetType(), "Neu");
					EditableComboBox satz = Feld<EditableComboBox>(dialog, "cobStSatz");
					satz.Text = "10,7";
					Assert.Single(Beantworten(() => Aufrufen(satz, typeof(Control), "OnValidating", new CancelEventArgs()), DialogResult.Yes));
					Assert.Equal(10.7m, Convert.ToDecimal(Db.getScalar("SELECT fpSatz FROM steuersatz WHERE StSatzID=" + satz.SelectedID)));
					Assert.Equal("10,7", satz.Text);
					Feld<ComboBox>(dialog, "cobSchlüsselart").SelectedIndex = WindowsControlLibrary.Belege.SchlüsselArt.Mehrwertsteuer.ID;
					Feld<Control>(dialog, "cobSchlNummer").Text = "46";
					Feld<Control>(dialog, "tbBezeichnung").Text = "USt 10,7";
					Feld<CheckBox>(dialog, "cbxSperre").Checked = true;
					Assert.True((bool)Aufrufen(dialog, dialog.GetType(), "Speichern"));
				}
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = kultur;
			}
			Assert.Equal(10.7m, Convert.ToDecimal(Db.getScalar("SELECT fpSteuersatz FROM steuerschluessel WHERE aBezeichnung='USt 10,7'")));
		}

		// Quellensteuerschlüssel, a GwSt key with category 101, Bearbeiten: the "Neu" row the mask took out stays out on a
		// click into the list, and "Neu" gives the mask's rule instead of a second category.
		[Fact]
		public void NeuRowTheMaskTookOutStaysOutOnAClick()
		{
			int ort = Db.InsertValues_ID("ort", new Parameter("aOrt", "Cali"), new Parameter("aPLZ", "760001"));
			int schlüssel = Db.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 7), new Parameter("aBezeichnung", "ICA Cali"),
				new Parameter("eSchluesselart", WindowsControlLibrary.Belege.SchlüsselArt.QuellensteuerGwSt.ID), new Parameter("fpSteuersatz", 0.966m),
				new Parameter("bAktiv", true), new Parameter("SKRNummer", 3), new Parameter("OrtID", ort));
			Db.InsertValues("quellenkategorien", new Parameter("aBezeichnung", "Industria"), new Parameter("OrtID", ort), new Parameter("QStID", schlüssel), new Parameter("Nummer", 101));
			Db.InsertValues("quellenkategorien", new Parameter("aBezeichnung", "Servicios"), new Parameter("OrtID", ort), new Parameter("QStID", null), new Parameter("Nummer", 102));
			using (var form = new FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselDialog(mandant.User))
			{
				form.Show();
				Feld<FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselSuchPanel>(form, "ucSuchPanel").SteuerschlüsselListView.FindByTag(schlüssel).Selected = true;
				Application.DoEvents();
				Aufrufen(form, form.GetType(), "Bearbeiten");
				EditableListView kategorien = Feld<EditableListView>(form, "lvQStKategorie");
				Aufrufen(kategorien, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 25, 0));
				Assert.DoesNotContain(kategorien.NeuItem, kategorien.Items.Cast<ListViewItem>());
				Assert.Equal(new[] { "Je Quellensteuerschlüssel darf nur eine Kategorie zugeordnet werden." }, Beantworten(() => kategorien.ExecuteCommand("Neu")));
				Aufrufen(form, form.GetType(), "BearbeitenVerlassen", false);
			}
			Assert.Equal(1, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM quellenkategorien WHERE QStID=" + schlüssel)));
		}

		// F5: Lager > Inventur with none chosen does nothing (it boxed a NullReferenceException); Produktion >
		// Ausschussgründe, a reason saved, F5: the reason is read again and keeps its Bezeichnung (it was emptied).
		[Fact]
		public void F5ReloadsTheRecordAsChoosingItAgainAndLeavesAMaskWithoutOne()
		{
			List<Exception> fehler = new List<Exception>();
			ThreadExceptionEventHandler handler = (s, e) => fehler.Add(e.Exception);
			Func<Form, bool> f5 = form => (bool)typeof(ZephirBaseForm).GetMethod("ProcessCmdKey", Flags).Invoke(form, new object[] { new Message(), Keys.F5 });
			Application.ThreadException += handler;
			try
			{
				using (var form = new InventurModul.InventurFormular(mandant.User))
				{
					form.Show();
					Assert.True(f5(form));
				}
				Assert.Empty(fehler);
				using (var form = new PPS.Fertigungsaufträge.Auschussgruende.AGFormular(mandant.User))
				{
					form.Show();
					Aufrufen(form, typeof(ZephirBaseForm), "NeuAusführen");
					form.Controls.Find("tbCode", true)[0].Text = "F5";
					MehrsprachenTextTab name = (MehrsprachenTextTab)form.Controls.Find("tabSprachenAG", true)[0];
					name.SelectedTab.Controls[0].Text = "Delle";
					Assert.True((bool)Aufrufen(form, typeof(ZephirBaseForm), "SpeichernAusführen"));
					var gespeichert = form.aktAusschussgrund;
					Assert.True(f5(form));
					Assert.NotSame(gespeichert, form.aktAusschussgrund);
					Assert.Equal("Delle", name.SelectedTab.Controls[0].Text.Trim());
				}
			}
			finally
			{
				Application.ThreadException -= handler;
			}
		}
	}
}
