using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge.Auschussgruende;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client of its own (the first client as the README makes it: Deutsch its language, Englisch, Spanisch and
	/// Französisch in the language table) for the language tabs (MehrsprachenTextTab) of the masks that use them.
	/// </summary>
	public sealed class SprachTabFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_sprachtab");

		public SprachTabFixture()
		{
			foreach (string sql in Datenbank.Anweisungen(Datenbank.SchemaDatei("erster_mandant.sql")))
				if (sql.TrimStart().StartsWith("INSERT") && !sql.Contains("mandanten.mandanten"))
					datenbank.Conn.nonquery(sql);
			datenbank.Conn.InsertValues("user", new Parameter("UserID", 2), new Parameter("aUserName", Datenbank.Benutzer), new Parameter("aName", "Test"),
				new Parameter("eTyp", 0), new Parameter("dateAngelegt", DateTime.Now), new Parameter("Rechte_UsrGrpMnd", 7),
				new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			Anmelden();
		}

		public User User { get; private set; }

		/// <summary>Makes the test account of this client User.Current again.</summary>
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

	public class SprachTabTests : IClassFixture<SprachTabFixture>
	{
		private readonly SprachTabFixture mandant;

		public SprachTabTests(SprachTabFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object objekt, string name)
		{
			return (T)objekt.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objekt);
		}

		private static object Aufrufen(Form form, string name)
		{
			return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(form, null);
		}

		/// <summary>
		/// Runs Aktion while a timer watches the dialogs it opens: the language picker gets Sprache chosen and OK; any
		/// other dialog is noted in Fremde and cancelled (none is expected).
		/// </summary>
		private static void Bedient(string Sprache, List<string> Fremde, Action Aktion)
		{
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					{
						if (f is Sprachauswahl && Sprache != null)
						{
							Feld<ListBox>(f, "lbSprachen").SelectedItem = Sprache;
							f.DialogResult = DialogResult.OK;
						}
						else
						{
							FieldInfo meldung = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
							Fremde.Add(f.Text + ": " + (meldung != null ? meldung.GetValue(f) : string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text))));
							f.DialogResult = DialogResult.Cancel;
						}
					}
				};
				timer.Start();
				try
				{
					Aktion();
					Application.DoEvents();
				}
				finally
				{
					timer.Stop();
				}
			}
		}

		private static string[] Sprachen(MehrsprachenTextTab tab)
		{
			return tab.TabPages.Cast<TabPage>().Skip(1).Select(tp => ((SprachText)tp.Controls[0].Tag).Sprache + "=" + tp.Controls[0].Text.Trim()).ToArray();
		}

		private static int Neu(AGFormular form, string code, string name)
		{
			Aufrufen(form, "NeuAusführen");
			Application.DoEvents();
			form.Controls.Find("tbCode", true)[0].Text = code;
			MehrsprachenTextTab tab = (MehrsprachenTextTab)form.Controls.Find("tabSprachenAG", true)[0];
			tab.SelectedTab.Controls[0].Text = name;
			Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
			Application.DoEvents();
			return form.aktAusschussgrund.AusschussgrundID;
		}

		// Produktion > Fertigung > Ausschussgründe: name and text typed into the new scrap reason's empty language tabs are
		// saved as typed, without the empty first line Mono's rich text box makes of an empty document.
		[Fact]
		public void NameAndTextAreSavedAsTyped()
		{
			using (AGFormular form = new AGFormular(mandant.User))
			{
				form.Show();
				Aufrufen(form, "NeuAusführen");
				Application.DoEvents();
				form.Controls.Find("tbCode", true)[0].Text = "K31";
				((RichTextBox)((MehrsprachenTextTab)form.Controls.Find("tabSprachenAG", true)[0]).SelectedTab.Controls[0]).SelectedText = "Kratzer";
				((RichTextBox)((MehrsprachenTextTab)form.Controls.Find("tabSprachenAGText", true)[0]).SelectedTab.Controls[0]).SelectedText = "Lack zerkratzt";
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				string gespeichert = "FROM ausschussgrund WHERE AusschussgrundID=" + form.aktAusschussgrund.AusschussgrundID;
				Assert.Equal("Kratzer", mandant.User.Datenbankverbindung.getScalar("SELECT aBez " + gespeichert));
				Assert.Equal("Lack zerkratzt", mandant.User.Datenbankverbindung.getScalar("SELECT aText " + gespeichert));
			}
		}

		// Produktion > Fertigung > Ausschussgründe: after a saved scrap reason, a second "Neu" starts a fresh record whose
		// name tabs are "+" first and then only the client's language, empty and selected, without any dialog.
		[Fact]
		public void ZweitesNeuBeginntMitDerMandantensprache()
		{
			List<string> fremde = new List<string>();
			using (AGFormular form = new AGFormular(mandant.User))
			{
				MehrsprachenTextTab name = (MehrsprachenTextTab)form.Controls.Find("tabSprachenAG", true)[0];
				Bedient(null, fremde, () =>
				{
					form.Show();
					Application.DoEvents();
					Neu(form, "R1", "Riss");
					Aufrufen(form, "NeuAusführen");
				});

				Assert.Empty(fremde);
				Assert.Same(name.tabPageNeu, name.TabPages[0]);
				Assert.Equal(new[] { "Deutsch=" }, Sprachen(name));
				Assert.Equal(1, name.SelectedIndex);
				Assert.Equal(mandant.User.Mandant.SprachID, ((SprachText)name.SelectedTab.Controls[0].Tag).SprachID);
			}
		}

		// Ausschussgründe: "+" on the name tabs adds a language (picked in the language dialog) to the name and to the
		// description tabs; its text is saved with the record, and switching to another record and back shows it again.
		[Fact]
		public void HinzugefügteSpracheWirdGespeichertUndWiederGezeigt()
		{
			List<string> fremde = new List<string>();
			using (AGFormular form = new AGFormular(mandant.User))
			{
				MehrsprachenTextTab name = (MehrsprachenTextTab)form.Controls.Find("tabSprachenAG", true)[0];
				MehrsprachenTextTab text = (MehrsprachenTextTab)form.Controls.Find("tabSprachenAGText", true)[0];
				ListView liste = Feld<AusschussgruendeSuchPanel>(form, "AGSuchPanel").AuschussgrundeListView;
				int andere = 0, zwei = 0;
				Action<int> wählen = id =>
				{
					liste.SelectedItems.Clear();
					liste.Items.Cast<ListViewItem>().First(li => (int)li.Tag == id).Selected = true;
					Application.DoEvents();
				};
				Bedient("Englisch", fremde, () =>
				{
					form.Show();
					Application.DoEvents();
					andere = Neu(form, "B1", "Beule");

					Aufrufen(form, "NeuAusführen");
					Application.DoEvents();
					form.Controls.Find("tbCode", true)[0].Text = "B2";
					name.SelectedTab.Controls[0].Text = "Bruch";
					name.SelectedTab = name.tabPageNeu;
					Application.DoEvents();
					Assert.Equal("Englisch", name.SelectedTab.Text);
					Assert.Equal(new[] { "Deutsch=", "Englisch=" }, Sprachen(text));
					name.SelectedTab.Controls[0].Text = "breakage";
					Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
					Application.DoEvents();
					zwei = form.aktAusschussgrund.AusschussgrundID;

					wählen(andere);
					Assert.Equal(new[] { "Deutsch=Beule" }, Sprachen(name));
					wählen(zwei);
				});

				Assert.Empty(fremde);
				Assert.Equal(zwei, form.aktAusschussgrund.AusschussgrundID);
				Assert.Same(name.tabPageNeu, name.TabPages[0]);
				Assert.Equal(new[] { "Deutsch=Bruch", "Englisch=breakage" }, Sprachen(name));
				Assert.Equal("breakage", new Ausschussgrund(mandant.User, zwei).SprachenAG[2].Trim());
			}
		}

		// Ausschussgründe, Bearbeiten, "+" > Französisch: "Chute" typed into the new tab marks the record changed
		// (Speichern lit; it was no change) and is stored; outside the edit mode "+" adds no tab and the language stays shown.
		[Fact]
		public void TextDerNeuenSpracheIstEineÄnderung()
		{
			List<string> fremde = new List<string>();
			using (AGFormular form = new AGFormular(mandant.User))
			{
				MehrsprachenTextTab name = (MehrsprachenTextTab)form.Controls.Find("tabSprachenAG", true)[0];
				Bedient("Französisch", fremde, () =>
				{
					form.Show();
					Application.DoEvents();
					name.SelectedTab = name.tabPageNeu;
					Application.DoEvents();
					Assert.Equal(new[] { "Deutsch=" }, Sprachen(name));
					Assert.Equal(1, name.SelectedIndex);
					Neu(form, "C1", "Abfall");
					Aufrufen(form, "BearbeitenAusführen");
					name.SelectedTab = name.tabPageNeu;
					Application.DoEvents();
					((RichTextBox)name.SelectedTab.Controls[0]).SelectedText = "Chute";
					Assert.True((bool)form.GetType().GetMethod("SchaltflächeAktiv", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { "Speichern" }));
					Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				});
				Assert.Empty(fremde);
				Assert.Equal("Chute", new Ausschussgrund(mandant.User, form.aktAusschussgrund.AusschussgrundID).SprachenAG[4].Trim());
			}
		}

		// The scrap reason's language-variant dialog lists the saved languages of its name behind "+" (each text box
		// carrying its SprachText), and a changed second language is saved by the tab control and reads back.
		[Fact]
		public void SprachvariantenDialogZeigtUndSpeichertZweiteSprache()
		{
			MehrsprachenText varianten = new MehrsprachenText(mandant.User, 0);
			new SprachText(varianten, 2, "Englisch").Text = "scratch";
			varianten.Save();
			Ausschussgrund grund = new Ausschussgrund(mandant.User) { Bezeichnung = "Kratzer", ASCGrundBezeichnungSprachvarianten = varianten };
			List<string> fremde = new List<string>();
			using (AusschussgrundSprachvariantenDialog dialog = new AusschussgrundSprachvariantenDialog(grund))
			{
				Bedient(null, fremde, () =>
				{
					dialog.Show();
					Application.DoEvents();
					Assert.Same(dialog.tabart1.tabPageNeu, dialog.tabart1.TabPages[0]);
					Assert.Equal(new[] { "Deutsch=Kratzer", "Englisch=scratch" }, Sprachen(dialog.tabart1));
					dialog.tabart1.SelectedIndex = 2;
					dialog.tabart1.SelectedTab.Controls[0].Text = "deep scratch";
					dialog.tabart1.Speichern();
				});
				Assert.Empty(fremde);
			}
			MehrsprachenText gelesen = new MehrsprachenText(mandant.User, varianten.ID);
			Assert.Equal("Kratzer", gelesen[1].Trim());
			Assert.Equal("deep scratch", gelesen[2].Trim());
		}

		// Lager > Artikel, Sprachen: a name in Deutsch and Englisch beside a description in Deutsch and Spanisch (as
		// many languages, not the same ones) gets each list's missing language, so both controls show the same tabs.
		[Fact]
		public void ArtikelSprachvariantenGleichenGleichVieleAndereSprachenAn()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			int v = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", db.InsertValues_ID("basisartikel", new Parameter("EKFaktorID", 1),
				new Parameter("fpVKMenge", 1m), new Parameter("VkEinheitID", 32), new Parameter("PPSEinheitID", 32), new Parameter("fpFaktorVKzuPPS", 1m))),
				new Parameter("aArtikelNummer", "SV-1"), new Parameter("aBez", "Winkel"));
			WaWi.Artikel.Artikelstamm.BasisArtikel basis = WaWi.Artikel.Artikelstamm.Artikel.Load(v).BasisArtikel;
			WaWi.Artikel.Artikelstamm.Artikel artikel = basis.Varianten[0];
			artikel.ArtikelbezeichnungSprachvarianten = new MehrsprachenText(mandant.User, 0);
			new SprachText(artikel.ArtikelbezeichnungSprachvarianten, 2, "Englisch");
			artikel.Artikelbezeichnung2Sprachvarianten = new MehrsprachenText(mandant.User, 0);
			new SprachText(artikel.Artikelbezeichnung2Sprachvarianten, 3, "Spanisch");
			List<string> fremde = new List<string>();
			using (WaWi.Artikel.Artikelstamm.SprachvariantenDialog dialog = new WaWi.Artikel.Artikelstamm.SprachvariantenDialog(basis))
			{
				Bedient(null, fremde, () =>
				{
					dialog.Show();
					Application.DoEvents();
				});
				Assert.Empty(fremde);
				Assert.Equal(new[] { 1, 2, 3 }, artikel.ArtikelbezeichnungSprachvarianten.Texte.Select(st => st.SprachID).OrderBy(i => i).ToArray());
				Assert.Equal(new[] { 1, 2, 3 }, artikel.Artikelbezeichnung2Sprachvarianten.Texte.Select(st => st.SprachID).OrderBy(i => i).ToArray());
			}
		}
	}
}
