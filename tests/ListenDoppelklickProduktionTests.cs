using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.TreeListView;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A double-click (or Enter) on a list opens an order's edit form (which enters its edit mode and locks the
	/// order by itself) only where the user may edit orders, on a production client of its own without a licence.
	/// </summary>
	public class ListenDoppelklickProduktionTests : IClassFixture<ProduktionFixture>
	{
		private readonly ProduktionFixture mandant;

		public ListenDoppelklickProduktionTests(ProduktionFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object ziel, string name)
		{
			for (Type t = ziel.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(ziel);
			}
			throw new MissingFieldException(ziel.GetType().Name, name);
		}

		// Produktion > Fertigungsaufträge without the PPS licence (Bearbeiten grey): a double-click on the order in the list of
		// its sub-orders opens no order form and leaves the order unlocked (it opened the form in the edit mode, locked).
		[Fact]
		public void SubOrderDoubleClickOpensNothingWhereBearbeitenIsOff()
		{
			// the order list's client set-up and an order of a routing with a sub-order, as FertigungsauftragTests make orders
			FertigungsauftragTests auftragTests = new FertigungsauftragTests(mandant);
			Func<string, object[], object> hilfe = (name, argumente) => typeof(FertigungsauftragTests).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance,
				null, Array.ConvertAll(argumente, a => a.GetType()), null).Invoke(auftragTests, argumente);
			string nummer = "UD-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int techID = (int)hilfe("TechnologieAnlegen", new object[] { nummer });
			int haupt = (int)hilfe("AuftragAnlegen", new object[] { techID, nummer, 5m });
			int id = (int)hilfe("AuftragAnlegen", new object[] { techID, nummer, 2m });
			mandant.Db.nonquery("UPDATE fertigungsauftrag SET bFertigungsauftragTyp=1 WHERE AuftragID IN (" + haupt + "," + id + ")");
			mandant.Db.nonquery("UPDATE fertigungsauftrag SET root=" + haupt + ", eArt=" + FertigungsauftragArt.Unterauftrag.ID + " WHERE AuftragID=" + id);
			List<string> geöffnet = new List<string>();
			using (Timer wache = new Timer { Interval = 100 })
			using (FertigungsauftragFormular form = new FertigungsauftragFormular())
			{
				wache.Tick += delegate
				{
					foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.GetType().Name.Contains("MessageBox")).ToList())
					{
						geöffnet.Add(dialog.GetType().Name + " VersionHash " + mandant.Db.getScalar("SELECT VersionHash FROM fertigungsauftrag WHERE AuftragID=" + id));
						dialog.DialogResult = DialogResult.Cancel;
					}
				};
				wache.Start();
				form.Show();
				// the tab "Struktur" (production orders) shows an order's sub-orders
				FertigungsauftragSuchPanel panel = Feld<FertigungsauftragSuchPanel>(form, "ucSuchPanel");
				Feld<TabControl>(panel, "tabControl1").SelectedTab = Feld<TabPage>(panel, "tabStruktur");
				ToolTipVirtualListView liste = panel.AufträgeListView;
				for (int i = 0; i < liste.ItemCount; i++)
					if (Equals(liste.Items2[i].Tag, haupt))
						liste.SelectedIndices.Add(i);
				Application.DoEvents();
				Assert.False(Feld<ToolStripItem>(form, "tsBearbeiten").Enabled);
				TreeListView unteraufträge = Feld<TreeListView>(panel, "lvUnterauftraege");
				unteraufträge.Items.Cast<TreeListViewItem>().Single(z => Equals(z.Tag, id)).Selected = true;
				Assert.Equal(1, unteraufträge.SelectedIndices.Count);
				typeof(FertigungsauftragSuchPanel).GetMethod("OnUnterauftrag_DoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { unteraufträge, EventArgs.Empty });
			}
			Assert.Empty(geöffnet);
		}
	}
}
