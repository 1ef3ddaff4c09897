using System.Collections.Generic;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung;
using PPS.Ressourcen.Maschinen;

namespace PPS.Ressourcen.Mitarbeiter
{
	/// <summary>
	/// Die Arbeitskräfte, die der Leitstand der Feinterminierung als Zeilen zeichnet (ZeichnenPanel.ZeilenErzeugen).
	/// </summary>
	public class ArbeitskraftCollection : List<Arbeitskraft>
	{
		/// <summary>
		/// Die Arbeitskräfte, auf denen Abschnitte der Feinterminierung der Fertigungsaufträge faIDs liegen.
		/// </summary>
		public void Ladeeinträge(IList<int> faIDs)
		{
			foreach (int id in RessourcenLader.IDsZuAufträgen("arbeitskraft", "ARBEITSKRAFTID", faIDs))
				this.Add(Arbeitskraft.GetArbeitskraft(id));
		}

		/// <summary>
		/// Die Arbeitskräfte des Werkbereichs (0: alle), nach Werkbereich oder Nummer geordnet.
		/// </summary>
		public void Ladeeinträge(int werkbereichID, LeitstandNutzereinstellungen einstellungen)
		{
			foreach (int id in RessourcenLader.IDsImWerkbereich("arbeitskraft", "ARBEITSKRAFTID", werkbereichID, einstellungen))
				this.Add(Arbeitskraft.GetArbeitskraft(id));
		}
	}
}
