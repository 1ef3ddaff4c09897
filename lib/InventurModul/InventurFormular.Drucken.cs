using System;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace InventurModul
{
	/// <summary>
	/// Drucken der Inventur: die gewählte Zählliste, die Differenzliste oder die gewählten Umlagerungsbelege, je nach
	/// Registerkarte, über Inventurdruck. Verweigert der Formularkern (ohne Programmsignatur) den Druck, sagt die Maske es.
	/// </summary>
	public partial class InventurFormular
	{
		protected override void Drucken()
		{
			try
			{
				if (tcFormular.SelectedTab == tabPageZähllisten)
				{
					if (lvZähllisten.SelectedItems.Count == 0)
					{
						MessageBox.Show(this, Sprachtools.Translate("Bitte erst eine Zählliste auswählen."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					Zählliste zähllist = lvZähllisten.SelectedItems[0].Tag as Zählliste;
					if (zähllist == null)
						return;
					string sortierung = null;
					if (lvZähllistePositionen2.SortColumn != -1)
						sortierung = lvZähllistePositionen2.Sorting.ToString() + " " + lvZähllistePositionen2.Columns[lvZähllistePositionen2.SortColumn].Text;
					Inventurdruck.ZähllisteDrucken(this, user, zähllist, cbSollVorgabe.Checked, cbChargennummern.Checked, cbSeriennummern.Checked,
						cbZeichnungsnummern.Checked, cbWertDruck.Checked, sortierung);
				}
				else if (tcFormular.SelectedTab == tabPageDifferenzliste && aktInventur != null)
					Inventurdruck.DifferenzlisteDrucken(user, aktInventur.InventurID, cbNulldiffernz.Checked);
				else if (tcFormular.SelectedTab == tabPageUmlagerungsbelege)
				{
					int druckzaehler = 0;
					foreach (ListViewItem item in lvUmlagerungsBelege.SelectedItems)
					{
						UmlagerungsBeleg beleg = item.Tag as UmlagerungsBeleg;
						if (beleg == null)
							continue;
						druckzaehler++;
						Inventurdruck.UmlagerungsBelegDrucken(user, aktInventur.InventurID, beleg, cbChargenUmlagerungsBeleg.Checked,
							cbSerienUmlagerungsBeleg.Checked, cbZeichnungsUmlagerungsBeleg.Checked);
					}
					if (druckzaehler == 0)
						MessageBox.Show(this, Sprachtools.Translate("Bitte erst einen Umlagerungsbeleg auswählen."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (TypeInitializationException ex) when (ex.InnerException is BadImageFormatException)
			{
				// Der Formularkern lädt nur im signierten Programm (seine Ladeprüfung).
				MessageBox.Show(this, Sprachtools.Translate("Der Formulardruck steht in diesem Programm nicht zur Verfügung."), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
