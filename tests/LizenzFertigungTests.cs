using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Planung.Arbeitsgänge;
using WaWi.Berichtsgenerator;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using Xunit;
using Modul = WindowsControlLibrary.Berichtsgenerator.Modul;

namespace Tests
{
	/// <summary>
	/// On a production client without a licence, its user with every right of every role (as the first
	/// client's admin): the tool-bar items, keys and context-menu actions named act (and are lit) only with the right that the
	/// mask's Neu or Bearbeiten needs; with the right given by hand they act as before.
	/// </summary>
	public class LizenzFertigungTests : IClassFixture<ProduktionFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly ProduktionFixture mandant;

		public LizenzFertigungTests(ProduktionFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
			mandant.Db.nonquery("UPDATE user SET blobRollenRechte=@r", new Parameter("r", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			typeof(User).GetField("rollenRechte", Flags).SetValue(mandant.User, null);
		}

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

		/// <summary>Every modal window (also a message box) that opens is noted and cancelled.</summary>
		private static Timer Wache(List<string> Geöffnet)
		{
			Timer wache = new Timer { Interval = 100 };
			wache.Tick += delegate
			{
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
				{
					Geöffnet.Add(dialog.GetType().Name);
					dialog.DialogResult = DialogResult.Cancel;
				}
			};
			wache.Start();
			return wache;
		}

		/// <summary>The right given by hand: the mask's licence type taken away (its role's right is the user's).</summary>
		private static void RechtGeben(ZephirBaseForm Maske)
		{
			typeof(ZephirBaseForm).GetField("lizenzTypen", Flags).SetValue(Maske, new CallaTia.LizenzTyp[0]);
		}

		// Produktion > Fertigungsaufträge, an order chosen: Neu ▸ Lagerauftrag / Angebot and Archivieren are grey; their items,
		// Archivieren and its key, and the list's status actions open, lock and store nothing (the row unchanged). With the right
		// they are lit, Lagerauftrag opens a new order, Archivieren its date and Materialentnahme its dialog.
		[Fact]
		public void ProductionOrderNewArchiveAndStatusActionsActOnlyWithTheRight()
		{
			FertigungsauftragTests auftragTests = new FertigungsauftragTests(mandant);
			Func<string, object[], object> hilfe = (name, argumente) => typeof(FertigungsauftragTests).GetMethod(name, Flags,
				null, Array.ConvertAll(argumente, a => a.GetType()), null).Invoke(auftragTests, argumente);
			string nummer = "LF-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = (int)hilfe("AuftragAnlegen", new object[] { (int)hilfe("TechnologieAnlegen", new object[] { nummer }), nummer, 5m });
			mandant.Db.nonquery("UPDATE fertigungsauftrag SET bFertigungsauftragTyp=1 WHERE AuftragID=" + id);
			Func<string> zeile = () => Convert.ToString(mandant.Db.getScalar("SELECT CONCAT_WS(' ', eStatus, bArchiv, VersionHash) FROM fertigungsauftrag WHERE AuftragID=" + id))
				+ " " + mandant.Db.getScalar("SELECT COUNT(*) FROM fertigungsauftrag");
			string vorher = zeile();
			Keys taste = Keys.Control | Keys.Alt | Keys.F12;
			List<string> geöffnet = new List<string>();
			ZephirTastenBelegung.SetKey(ZephirKeyActions.ArchAuftrag, taste);
			try
			{
				using (Timer wache = Wache(geöffnet))
				using (FertigungsauftragFormular form = new FertigungsauftragFormular())
				{
					form.Show();
					FertigungsauftragSuchPanel panel = Feld<FertigungsauftragSuchPanel>(form, "ucSuchPanel");
					Feld<TabControl>(panel, "tabControl1").SelectedTab = Feld<TabPage>(panel, "tabStruktur");
					ToolTipVirtualListView liste = panel.AufträgeListView;
					for (int i = 0; i < liste.ItemCount; i++)
						if (Equals(liste.Items2[i].Tag, id))
							liste.SelectedIndices.Add(i);
					Application.DoEvents();
					Assert.NotNull(Feld<Fertigungsauftrag>(form, "aktAuftrag"));
					Assert.False(Feld<ToolStripItem>(form, "tsNeuDropDown").Enabled);
					Assert.False(Feld<ToolStripItem>(form, "tsFunktionen").Enabled);
					foreach (string handler in new[] { "miNeuLagerauftrag_Click", "miNeuAngebot_Click", "miAufträgeArchivieren_Click", "miTerminieren_Click",
						"miManuellMaterialdisposition_Click", "miAutomatischeMaterialdisposition_Click", "miTerminierungLöschen_Click", "miDispositionLöschen",
						"miEinsteuern", "miAussteuern", "miAbschliessen", "miMaterialentnahme_Click", "miArchivieren_Click" })
						Aufrufen(form, handler, null, EventArgs.Empty);
					Aufrufen(form, "ProcessCmdKey", new Message(), taste);
					Application.DoEvents();
					Assert.Null(Feld<System.Collections.IDictionary>(form, "formList"));
					Assert.Empty(geöffnet);
					Assert.Equal(vorher, zeile());

					RechtGeben(form);
					Aufrufen(form, "UpdateButtons");
					Assert.True(Feld<ToolStripItem>(form, "tsNeuDropDown").Enabled);
					Assert.True(Feld<ToolStripItem>(form, "tsFunktionen").Enabled);
					Aufrufen(form, "ProcessCmdKey", new Message(), taste);
					Aufrufen(form, "miMaterialentnahme_Click", null, EventArgs.Empty);
					Assert.Equal(new[] { "DatumseingabeDialog", "MaterialentnahmeFormular" }, geöffnet);
					Aufrufen(form, "miNeuLagerauftrag_Click", null, EventArgs.Empty);
					System.Collections.IDictionary formulare = Feld<System.Collections.IDictionary>(form, "formList");
					Assert.Single(formulare);
					((Form)formulare.Values.Cast<object>().Single()).Close();
				}
			}
			finally
			{
				ZephirTastenBelegung.SetKey(ZephirKeyActions.ArchAuftrag, Keys.None);
			}
		}

		// Produktion > Arbeitsvorbereitung > Arbeitsgänge, a step with a copy in a routing chosen: "Synchronisieren ▸" is grey,
		// its two items, Shift+F12 and F7 open and rewrite nothing (the copy keeps its sub-type). With the right it is lit, Shift+F12
		// opens the sync dialog and F7 gives the copy the step's sub-type (none).
		[Fact]
		public void WorkStepSynchronisingActsOnlyWithTheRight()
		{
			string nummer = "AS-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int agID = mandant.Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", nummer), new Parameter("aBezeichnung", "Biegen"),
				new Parameter("bEigenleistbar", 1), new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 1), new Parameter("fpDurchschnittDauerWE", 11));
			mandant.Db.InsertValues("eigenleistung", new Parameter("ArbeitsgangID", agID), new Parameter("fpRuestzeitWE", 11), new Parameter("fpDurchlaufzeitWE", 11),
				new Parameter("fpDurchlaufzeitMaschWE", 11), new Parameter("fpTransportzeitWE", 11), new Parameter("fpLiegezeitWE", 11));
			int kopie = mandant.Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", nummer), new Parameter("aBezeichnung", "Biegen"),
				new Parameter("KopieNummer", 1), new Parameter("UnterTypID", 7));
			Func<object> untertyp = () => mandant.Db.getScalar("SELECT IFNULL(UnterTypID, 0) FROM arbeitsgang WHERE ArbeitsgangID=" + kopie);
			List<string> geöffnet = new List<string>();
			using (Timer wache = Wache(geöffnet))
			using (ArbeitsgangFormular form = new ArbeitsgangFormular())
			{
				form.Show();
				Aufrufen(form, "ArbeitsgangLaden", agID);
				Assert.NotNull(form.AktArbeitsgang);
				ToolStripSplitButton sync = Feld<ToolStripSplitButton>(form, "tsSync");
				Assert.False(sync.Enabled);
				foreach (ToolStripItem eintrag in sync.DropDownItems)
					Aufrufen(form, eintrag.Name + "_Click", null, EventArgs.Empty);
				Aufrufen(form, "ProcessCmdKey", new Message(), Keys.Shift | Keys.F12);
				Aufrufen(form, "ProcessCmdKey", new Message(), Keys.F7);
				Application.DoEvents();
				Assert.Empty(geöffnet);
				Assert.Equal(7, Convert.ToInt32(untertyp()));

				new DatensatzPermSet("53", CallaTia.LizenzTyp.Init, false, form);
				Aufrufen(form, "UpdateButtons");
				Assert.True(sync.Enabled);
				Aufrufen(form, "ProcessCmdKey", new Message(), Keys.Shift | Keys.F12);
				Assert.Equal(new[] { "ArbeitsgangSynchronisierenDialog" }, geöffnet);
				Aufrufen(form, "ProcessCmdKey", new Message(), Keys.F7);
				Assert.Equal(0, Convert.ToInt32(untertyp()));
			}
		}

		// Verkauf > Berichte > Kunden (Berichtsgenerator), the role's write right without the licence: Neu and Import are grey
		// (Import stored a new report); with the right Import is lit as before.
		[Fact]
		public void ReportImportIsLitOnlyWithTheRightOfNeu()
		{
			using (BerichtsgeneratorForm form = new BerichtsgeneratorForm(Modul.Kunden, CallaTia.LizenzTyp.KundenRelation, "2E"))
			{
				form.Show();
				Application.DoEvents();
				Assert.False(Feld<ToolStripItem>(form, "tsNeu").Enabled);
				Assert.False(Feld<ToolStripItem>(form, "tsImport").Enabled);

				RechtGeben(form);
				Aufrufen(form, "UpdateButtons");
				Assert.True(Feld<ToolStripItem>(form, "tsImport").Enabled);
			}
		}
	}
}
