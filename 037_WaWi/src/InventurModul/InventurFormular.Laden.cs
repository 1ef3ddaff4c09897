using System;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Misc;

using Inventur = WaWi.Artikel.Inventur.Inventur;

namespace InventurModul
{
	/// <summary>
	/// Laden der Maske: Inventur laden, leere Maske, Registerkarten (einmal geladen bis zum Zurücksetzen). Keine
	/// InventurModul-Kopie hält diese Teile; sie folgen der WaWi-Kopie (037_WaWi/src/WaWi/Artikel/Inventur/InventurFormular.Laden.cs, .Maske.cs).
	/// </summary>
	public partial class InventurFormular
	{
		public void InventurLaden(int InventurID)
		{
			try
			{
				// aktInventur is replaced only once the constructor returns; the kind of run is set up
				// before the pages are reset and the fields are filled.
				aktInventur = new Inventur(user, InventurID);
				InitInventurArt();
				resetTabPages();
				MaskenLaden();
			}
			catch (ApplicationException Ex)
			{
				ZephirEvents.Notification(Ex);
			}
		}

		/// <summary>
		/// Leaves only the three base tabs and an empty mask.
		/// </summary>
		private bool NichtsAusgewählt()
		{
			Editiermodus(false);
			aktInventur = null;
			tcFormular.TabPages.Clear();
			tcFormular.TabPages.Add(tabPageInventurListe);
			tcFormular.TabPages.Add(tabPageZähllisten);
			tcFormular.TabPages.Add(tabPageDifferenzliste);
			LeereMaskeLaden();
			return true;
		}

		private void LeereMaskeLaden()
		{
			tbNummer.Text = "";
			tbInfo.Text = "";
			tbBezeichnung.Text = "";
			tbSollwert.Text = "";
			tbIstwert.Text = "";
			tbPosition.Text = "";
			tbDifferenz.Text = "";
			tbAbschluss.Text = "";
			tbStart.Text = "";
			lvUmlagerungsListe.Items.Clear();
			lvUmlagerungsBelege.Items.Clear();
			lvUmlagerungsBelegPositionen.Items.Clear();
			lvZähllisten.Items.Clear();
			lvZähllistePositionen2.Items.Clear();
			lvDifferenzliste2.Items.Clear();
			ucStandardlager.DatensatzID = 0;
			ucZielLagerVorgabe.DatensatzID = 0;
			ZusammenfassungListViewFüllen();
		}

		private void resetTabPages()
		{
			// A Tag of false marks each tab as not loaded yet, so it is filled again when it is shown.
			foreach (TabPage page in tcFormular.TabPages)
				page.Tag = false;
			umlagerungsliste = null;
		}

		private void loadTabPage()
		{
			loadTabPage(tcFormular.SelectedTab);
		}

		private void loadTabPage(TabPage Tab)
		{
			if (aktInventur == null)
				return;
			// These pages load once until resetTabPages; the transfer pages reload on every visit.
			if (Tab == tabPageInventurListe && !(Tab.Tag is bool && (bool)Tab.Tag))
			{
				Tab.Tag = true;
				ZusammenfassungListViewLaden();
				return;
			}
			if (Tab == tabPageZähllisten && !(Tab.Tag is bool && (bool)Tab.Tag))
			{
				Tab.Tag = true;
				ZähllistenLaden();
				return;
			}
			if (Tab == tabPageDifferenzliste && !(Tab.Tag is bool && (bool)Tab.Tag))
			{
				Tab.Tag = true;
				LvDifferenzlisteLaden();
				return;
			}
			if (Tab == tabPageUmlagerungsliste || Tab == tabPageUmlagerungsbelege)
			{
				Tab.Tag = true;
				if (umlagerungsliste == null)
					UmlagerungsListeBestimmen();
				if (Tab == tabPageUmlagerungsliste)
					LvUmlagerungsListeLaden(umlagerungsliste.Artikelpositionen);
				else
					LvUmlagerungsBelegeLaden();
			}
		}
	}
}
