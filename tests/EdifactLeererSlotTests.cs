using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Datei > Export > EDIFACT > Transaktionen on a frame profile whose "Nachricht" slot is empty.
	/// </summary>
	public class EdifactLeererSlotTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public EdifactLeererSlotTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static object Feld(object Objekt, string Name)
		{
			return Objekt.GetType().GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Objekt);
		}

		private static bool Drücken(Form Maske, string Knopf)
		{
			return (bool)typeof(ZephirBaseForm).GetMethod("SchaltflächeDrücken", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Maske, new object[] { Knopf });
		}

		// A new transaction on a frame whose Nachricht slot the mapping editor left empty is saved without
		// "Input string was not in a correct format" and, chosen again, loads without "Index was outside the bounds" and
		// can be edited: an empty slot is no message
		[Fact]
		public void TransactionOnFrameWithEmptyMessageSlotIsSavedAndChosenAgain()
		{
			string rahmen = "<rahmen><name/><version/><description/><text/><structure><segment tag=\"Nachricht\"><description/><condition>M</condition>" +
				"<repeatition/><mapping/><occurrence>0</occurrence></segment></structure></rahmen>";
			int profil = mandant.User.Datenbankverbindung.InsertValues_ID("edifactprofil", new Parameter("ANAME", "Rahmen leer"), new Parameter("ATYP", "rahmen"),
				new Parameter("BLOBPROFIL", System.Text.Encoding.UTF8.GetBytes(rahmen)));
			int ta;
			using (EDIFACT.EdifactExportDialog form = new EDIFACT.EdifactExportDialog(mandant.User))
			{
				form.Show();
				Assert.True(Drücken(form, "Neu"));
				EDIFACT.ProfilPicker picker = (EDIFACT.ProfilPicker)Feld(form, "profilPicker1");
				picker.DatensatzID = profil;
				// as the picker reports a profile chosen in its search
				typeof(WindowsControlLibrary.Base.BasePicker).GetMethod("OnContentChanged", BindingFlags.Instance | BindingFlags.NonPublic, null, new System.Type[0], null).Invoke(picker, null);
				Assert.True(Drücken(form, "Speichern"));
				Assert.False(form.IstImEditiermodus);
				ta = ((IDatabaseRow)form.TA).ID;
			}
			using (EDIFACT.EdifactExportDialog form = new EDIFACT.EdifactExportDialog(mandant.User))
			{
				form.Show();
				ListView liste = ((EDIFACT.Controls.TransaktionenSuchPanel)Feld(form, "transaktionenSuchPanel1")).LvTransaktion;
				foreach (ListViewItem zeile in liste.Items)
					if (ta.Equals(zeile.Tag))
					{
						zeile.Focused = true;
						zeile.Selected = true;
					}
				Assert.True(Drücken(form, "Bearbeiten"));
				Assert.Equal(ta, ((IDatabaseRow)form.TA).ID);
			}
		}
	}
}
