using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DatabaseLibrary;
using FormularModul;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;


namespace Tests
{
	/// <summary>
	/// Datei > Administration > Formulare, Formulartor, Schnelldruck, Nadeldrucker (026_FormularModul), each on a
	/// client database of its own made from schema.sql, logged in as the test account.
	/// </summary>
	public class FormularTests : IDisposable
	{
		private readonly Datenbank db = new Datenbank("zephir_formular");
		private readonly User user;

		public FormularTests()
		{
			db.Conn.InsertValues("sprache", new Parameter("glSprachID", 1), new Parameter("aSprache", "Deutsch"), new Parameter("ISO639_2B", "ger"));
			db.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1));
			db.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer));
			user = new User(db.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			user.Datenbankverbindung.Close();
			db.Dispose();
		}

		private static T Feld<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		// --- Datei > Administration > Formulare ------------------------------------------------------------

		[Fact]
		public void FormSavedInFormAdministrationIsReadBackUnderItsEncodedID()
		{
			int id;
			using (FormularVerwaltung form = new FormularVerwaltung(user))
			{
				typeof(Stammdaten.StammdatenListe).GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				Feld<ComboBox>(form, "cobModul").SelectedItem = ModulNummer.WaWiBelegeModul;
				Feld<NumericUpDown>(form, "nudMaske").Value = 3;
				Feld<NumericUpDown>(form, "nudSubMaske").Value = 2;
				Feld<NumericUpDown>(form, "nudVariante").Value = 1;
				Feld<TextBox>(form, "tbBezeichnung").Text = "Rechnung mit Logo";
				Feld<TextBox>(form, "tbMatchcode").Text = "RE-LOGO";
				form.Speichern();
				id = form.AktuelleID;
				Assert.Equal("Rechnung mit Logo", form.Liste.Items[0].Text);
			}

			Assert.Equal(Tools.EncodeID(ModulNummer.WaWiBelegeModul, 3, 2, 1), id);
			Formulare gelesen = new Formulare(user, id);
			Assert.Equal("Rechnung mit Logo", gelesen.Bezeichnung);
			Assert.Equal("RE-LOGO", gelesen.Matchcode);
		}

		[Fact]
		public void LargestMaskAndSubMaskTheScreenAcceptsAreSavedAndReadBack()
		{
			using (FormularVerwaltung form = new FormularVerwaltung(user))
			{
				typeof(Stammdaten.StammdatenListe).GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				NumericUpDown maske = Feld<NumericUpDown>(form, "nudMaske"), subMaske = Feld<NumericUpDown>(form, "nudSubMaske");
				Feld<ComboBox>(form, "cobModul").SelectedItem = ModulNummer.Rechnungswesen;
				maske.Value = maske.Maximum;
				subMaske.Value = subMaske.Maximum;
				form.Speichern();
				int modul, m, s, variante;
				Tools.DecodeID(form.AktuelleID, out modul, out m, out s, out variante);
				Assert.Equal(new[] { 101, (int)maske.Maximum, (int)subMaske.Maximum }, new[] { modul, m, s });
			}
		}

		[Fact]
		public void FormMovedToAnotherVariantLeavesNoRowUnderTheOldID()
		{
			Formulare f = new Formulare(user) { ID = Tools.EncodeID(ModulNummer.LagerModul, 1, 0, 0), Bezeichnung = "Lieferschein", Matchcode = "LS" };
			f.Speichern();
			using (FormularVerwaltung form = new FormularVerwaltung(user))
			{
				typeof(Stammdaten.StammdatenListe).GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				form.Wählen(f.ID);
				Assert.Equal("LS", Feld<TextBox>(form, "tbMatchcode").Text);
				Feld<NumericUpDown>(form, "nudVariante").Value = 4;
				form.Speichern();
			}

			Assert.Equal("0", db.Conn.gettext("SELECT COUNT(*) FROM formulare WHERE FormularID=" + f.ID));
			Assert.Equal("Lieferschein", new Formulare(user, Tools.EncodeID(ModulNummer.LagerModul, 1, 0, 4)).Bezeichnung);
		}

		[Fact]
		public void FormKernelIsRefusedToAProgramWithoutTheVendorsSignature()
		{
			Exception e = Assert.ThrowsAny<Exception>(() => KernelBase.CreateKernel(user));
			Assert.IsType<BadImageFormatException>(e.InnerException);
		}

		// --- Form data for the ActiveX report engine ----------------------------------------------------------

		private static ADODB.Recordset AlsRecordset(System.Data.DataTable tabelle)
		{
			Type helfer = typeof(KernelBase).Assembly.GetType("FormularModul.CRXI_R2.AxCrystalHelper");
			return (ADODB.Recordset)helfer.GetMethod("ConvertToADORecordSet").Invoke(null, new object[] { tabelle });
		}

		// A table with a 64-bit key column ahead of a text column keeps both values in their own fields.
		[Fact]
		public void TableWithA64BitKeyColumnIsHandedToTheReportWithEveryValueInItsField()
		{
			System.Data.DataTable tabelle = new System.Data.DataTable("kunden");
			tabelle.Columns.Add("KundenID", typeof(long));
			tabelle.Columns.Add("aName", typeof(string));
			tabelle.Rows.Add(5L, "Anna");
			ADODB.Recordset rs = AlsRecordset(tabelle);
			rs.MoveFirst();
			Assert.Equal(5L, rs.Fields["KundenID"].Value);
			Assert.Equal("Anna", rs.Fields["aName"].Value);
		}

		// A time-span column with a value reaches the report as its ticks in the 64-bit field.
		[Fact]
		public void TableWithATimeSpanColumnIsHandedToTheReportAsTicks()
		{
			System.Data.DataTable tabelle = new System.Data.DataTable("zeiten");
			tabelle.Columns.Add("Dauer", typeof(TimeSpan));
			tabelle.Rows.Add(TimeSpan.FromMinutes(90));
			ADODB.Recordset rs = AlsRecordset(tabelle);
			rs.MoveFirst();
			Assert.Equal(TimeSpan.FromMinutes(90).Ticks, rs.Fields["Dauer"].Value);
		}

		// --- Datei > Administration > Formulartor ----------------------------------------------------------

		[Fact]
		public void SubreportSavedInFormulartorIsReadBackAndDeletedWithItsObjects()
		{
			int id;
			using (Formulartor form = new Formulartor(user))
			{
				typeof(Stammdaten.StammdatenListe).GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				Feld<TextBox>(form, "tbName").Text = "Briefkopf";
				form.Speichern();
				id = form.AktuelleID;
				Assert.Equal("Briefkopf", form.Liste.Items[0].Text);
				Assert.Equal("Briefkopf", db.Conn.gettext("SELECT aName FROM formulartor_subrpt WHERE SubRptID=" + id));

				db.Conn.InsertValues("formulartor_obj", new Parameter("SubRptID", id), new Parameter("aName", "LOGO"), new Parameter("ROKind", "BoxObject"));
				form.Wählen(id);
				Assert.Equal("LOGO", form.Objekte.Items[0].Text);
				form.Löschen();
			}

			Assert.Equal("0", db.Conn.gettext("SELECT COUNT(*) FROM formulartor_subrpt"));
			Assert.Equal("0", db.Conn.gettext("SELECT COUNT(*) FROM formulartor_obj"));
		}

		// --- Datei > Administration > Schnelldruck -----------------------------------------------------------

		[Fact]
		public void QuickPrintSettingIsListedAndShownWithItsForm()
		{
			int formID = Tools.EncodeID(ModulNummer.WaWiBelegeModul, 3, 2, 0);
			new Formulare(user, 0) { ID = formID, Bezeichnung = "Rechnung", Matchcode = "RE" }.Speichern();
			db.Conn.InsertValues("druckerparam", new Parameter("FormularID", formID), new Parameter("aDruckerName", "Laser 1"), new Parameter("aParamName", "Kopie"),
				new Parameter("bQuick", 1), new Parameter("Kopien", 2), new Parameter("RandOben", 125), new Parameter("bQuerformat", 1));
			db.Conn.InsertValues("druckerparam", new Parameter("FormularID", formID), new Parameter("aDruckerName", "Laser 2"), new Parameter("bQuick", 0));

			using (SchnelldruckEinrichtung form = new SchnelldruckEinrichtung(user))
			{
				form.Show();
				Application.DoEvents();
				SchnelldruckSuchPanel panel = Feld<SchnelldruckSuchPanel>(form, "ucSchnellDruck");
				Assert.Single(panel.zephirListView1.Items);
				ListViewItem item = panel.zephirListView1.Items[0];
				Assert.Equal(new[] { "Rechnung", "Kopie", "Laser 1" }, new[] { item.SubItems[0].Text, item.SubItems[1].Text, item.SubItems[2].Text });
				item.Selected = false;
				item.Selected = true;
				Assert.Equal(formID, Feld<FormularPicker>(form, "formularPicker").FormularID);
				Assert.Equal("Rechnung", Feld<FormularPicker>(form, "formularPicker").Bezeichnung);
				Assert.Equal("Laser 1", Feld<ComboBox>(form, "cbPrinters").Text);
				Assert.Equal(12.5m, Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "dtbOben").Value);
				Assert.True(Feld<RadioButton>(form, "rbQuerfmt").Checked);
			}
		}

		// Unticking the custom format while a quick print setting is edited locks its margins again.
		[Fact]
		public void MarginsAreLockedAgainWhenTheCustomFormatIsUntickedWhileEditing()
		{
			int formID = Tools.EncodeID(ModulNummer.WaWiBelegeModul, 3, 2, 0);
			new Formulare(user, 0) { ID = formID, Bezeichnung = "Rechnung", Matchcode = "RE" }.Speichern();
			db.Conn.InsertValues("druckerparam", new Parameter("FormularID", formID), new Parameter("aDruckerName", "Laser 1"), new Parameter("bQuick", 1),
				new Parameter("Kopien", 1), new Parameter("bCustomFormat", 1), new Parameter("RandOben", 100));

			using (SchnelldruckEinrichtung form = new SchnelldruckEinrichtung(user))
			{
				form.Show();
				Application.DoEvents();
				ListViewItem item = Feld<SchnelldruckSuchPanel>(form, "ucSchnellDruck").zephirListView1.Items[0];
				item.Selected = false;
				item.Selected = true;
				// Bearbeiten's steps up to the printer check (the form kernel, which that check needs, is refused here)
				typeof(SchnelldruckEinrichtung).GetMethod("SwitchButtons", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { 3 });
				typeof(SchnelldruckEinrichtung).GetMethod("ProtectControls", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { false });
				Assert.True(Feld<CheckBox>(form, "cbCustomFormat").Checked);
				Assert.False(Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "dtbOben").Protected);

				Feld<CheckBox>(form, "cbCustomFormat").Checked = false;
				Assert.True(Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "dtbOben").Protected);
			}
		}

		// --- PDF export: waiting for the PDF converter's lock ------------------------------------------------

		// A holder of the lock that ended without giving it back: the export that waited gets the lock, and after it
		// the lock is free again for the next one.
		[Fact]
		public void PdfLockLeftByAnEndedHolderIsFreeAgainAfterTheExport()
		{
			Mutex halter = null;
			Thread t = new Thread(() => halter = new Mutex(true, "fenvito_syncpdf"));
			t.Start();
			t.Join();
			try
			{
				Assert.False(SyncPDF.GetMutex());
				using (SyncProgressForm form = new SyncProgressForm { Modus = 2 })
				{
					typeof(SyncProgressForm).GetMethod("GetMutex", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
					Assert.Equal(DialogResult.OK, form.DialogResult);
				}
				SyncPDF.FreeMutex();

				bool frei = false;
				Thread nächster = new Thread(() => { frei = halter.WaitOne(0); if (frei) halter.ReleaseMutex(); });
				nächster.Start();
				nächster.Join();
				Assert.True(frei);
			}
			finally
			{
				SyncPDF.FreeMutex();
				halter.Close();
			}
		}

		// Without the shared lock the wait fails and tells its cause.
		[Fact]
		public void PdfLockWaitWithoutTheLockTellsTheCause()
		{
			SyncPDF.mtx = null;
			using (SyncProgressForm form = new SyncProgressForm { Modus = 2 })
			{
				typeof(SyncProgressForm).GetMethod("GetMutex", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
				Assert.Equal(DialogResult.Cancel, form.DialogResult);
				Assert.StartsWith("Ausnahme: ", form.SyncError);
			}
		}

		// --- Datei > Administration > Nadeldrucker -----------------------------------------------------------

		[Fact]
		public void ControlCodeSetSavedInNeedlePrinterSetupIsListedAgain()
		{
			using (CRXI_PrintLib.SteuercodesSetup form = new CRXI_PrintLib.SteuercodesSetup(user))
			{
				typeof(CRXI_PrintLib.SteuercodesSetup).GetMethod("Neu", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
				Feld<TextBox>(form, "ztbName").Text = "Nadel Lager";
				Feld<ComboBox>(form, "cbBaseCC").SelectedIndex = 1;
				Feld<TextBox>(form, "ztbProlog").Text = "^[@";
				Assert.True((bool)typeof(CRXI_PrintLib.SteuercodesSetup).GetMethod("Speichern", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
			}

			Assert.Equal("Epson FX/LX", db.Conn.gettext("SELECT aBaseCC FROM steuerbefehle WHERE aName='Nadel Lager'"));
			Assert.Contains("^[@", db.Conn.gettext("SELECT tCodes FROM steuerbefehle WHERE aName='Nadel Lager'"));
			using (CRXI_PrintLib.SteuercodesSetup form = new CRXI_PrintLib.SteuercodesSetup(user))
				Assert.Contains("Nadel Lager", Feld<ListView>(Feld<CRXI_PrintLib.CCSuchPanel>(form, "ccSuchPanel1"), "lvCC").Items.Cast<ListViewItem>().Select(i => i.Text));
		}

		// A printer with a name of three characters or fewer, assigned to a set and saved, is shown as assigned
		// (and not as available) when the set is loaded again.
		[Fact]
		public void PrinterWithAShortNameStaysAssignedWhenTheSetIsLoadedAgain()
		{
			using (CRXI_PrintLib.SteuercodesSetup form = new CRXI_PrintLib.SteuercodesSetup(user))
			{
				typeof(CRXI_PrintLib.SteuercodesSetup).GetMethod("Neu", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
				Feld<TextBox>(form, "ztbName").Text = "Nadel Etikett";
				Feld<ComboBox>(form, "cbBaseCC").SelectedIndex = 1;
				Feld<ListView>(form, "zlvAsgPrinter").Items.Add("HP1");
				Assert.True((bool)typeof(CRXI_PrintLib.SteuercodesSetup).GetMethod("Speichern", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
			}
			Assert.Equal("HP1", db.Conn.gettext("SELECT tDruckerzuordnung FROM steuerbefehle WHERE aName='Nadel Etikett'"));

			using (CRXI_PrintLib.SteuercodesSetup form = new CRXI_PrintLib.SteuercodesSetup(user))
			{
				CRXI_PrintLib.CC_Custom cc = new CRXI_PrintLib.CC_Custom("Nadel Etikett", true);
				typeof(CRXI_PrintLib.SteuercodesSetup).GetField("cc", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, cc);
				form.Maske_Laden(cc);
				Assert.Equal(new[] { "HP1" }, Feld<ListView>(form, "zlvAsgPrinter").Items.Cast<ListViewItem>().Select(i => i.Text));
			}
		}

		// A saved set (the mask stores the name before ';') is found again from the pair "name;type" that a report's DRUCKERCODE text hands the print engine.
		[Fact]
		public void SavedControlCodeSetIsLoadedFromTheNameAndTypePair()
		{
			db.Conn.InsertValues("steuerbefehle", new Parameter("aName", "Nadel Rechnung"), new Parameter("aBaseCC", "EPSON FX/LX"));
			int id = Convert.ToInt32(db.Conn.gettext("SELECT CCID FROM steuerbefehle WHERE aName='Nadel Rechnung'"));

			Assert.Equal(id, new CRXI_PrintLib.CC_Custom("NADEL RECHNUNG;EPSON FX/LX", true).ID);
			Assert.Equal(id, new FormularModul.CRXI_PrintLib.CC_Custom("Nadel Rechnung;Epson FX/LX", true).ID);
		}

		// After Speichern the saved set is offered for Bearbeiten, Löschen and Kopieren again (the mask went back to "no set").
		[Fact]
		public void SavedControlCodeSetIsOfferedForEditingAgain()
		{
			using (CRXI_PrintLib.SteuercodesSetup form = new CRXI_PrintLib.SteuercodesSetup(user))
			{
				form.Show();
				typeof(CRXI_PrintLib.SteuercodesSetup).GetMethod("Neu", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
				Feld<TextBox>(form, "ztbName").Text = "Nadel Versand";
				Feld<ComboBox>(form, "cbBaseCC").SelectedIndex = 1;
				Assert.True((bool)typeof(WindowsControlLibrary.ZephirBaseForm).GetMethod("SpeichernAusführen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
				foreach (string knopf in new[] { "buBearbeiten", "buLöschen", "buKopieren" })
					Assert.True(Feld<ToolBarButton>(form, knopf).Enabled, knopf);
			}
		}
	}
}
