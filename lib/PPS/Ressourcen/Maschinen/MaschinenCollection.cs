using System.Collections.Generic;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Ressourcen.Maschinen
{
	/// <summary>
	/// Die Maschinen, die eine Auswertung der Feinterminierung durchläuft (FLSRessourcenMonat.LadeEinträgeSortiert)
	/// und die der Leitstand als Zeilen zeichnet (ZeichnenPanel.ZeilenErzeugen).
	/// </summary>
	public class MaschinenCollection : List<Maschine>
	{
		/// <summary>
		/// Die Maschinen, auf denen Abschnitte der Feinterminierung der Fertigungsaufträge faIDs liegen.
		/// </summary>
		public void Ladeeinträge(IList<int> faIDs)
		{
			foreach (int id in RessourcenLader.IDsZuAufträgen("maschine", "MASCHINENID", faIDs))
				this.Add(Maschine.GetMaschine(id));
		}

		/// <summary>
		/// Die Maschinen des Werkbereichs (0: alle), nach Werkbereich oder Nummer geordnet.
		/// </summary>
		public void Ladeeinträge(int werkbereichID, LeitstandNutzereinstellungen einstellungen)
		{
			foreach (int id in RessourcenLader.IDsImWerkbereich("maschine", "MASCHINENID", werkbereichID, einstellungen))
				this.Add(Maschine.GetMaschine(id));
		}
	}

	/// <summary>
	/// Liest die IDs der Ressourcen einer Ressourcentabelle (maschine, arbeitskraft) über ihren Ressourcenkopf.
	/// </summary>
	internal static class RessourcenLader
	{
		internal static List<int> IDsZuAufträgen(string tabelle, string idSpalte, IList<int> faIDs)
		{
			List<int> ids = new List<int>();
			if (faIDs == null || faIDs.Count == 0)
				return ids;
			List<Parameter> parameter = new List<Parameter>();
			List<string> namen = new List<string>();
			for (int i = 0; i < faIDs.Count; i++)
			{
				namen.Add("@fa" + i);
				parameter.Add(new Parameter("fa" + i, faIDs[i]));
			}
			string sql = "SELECT DISTINCT r." + idSpalte + " FROM " + tabelle + " r " +
				"JOIN flsfeinzuordnung fz ON fz.RESSOURCENHEADERID = r.RessourcenHeaderID " +
				"JOIN flsfeinterminiert ff ON ff.FLSfeinID = fz.FEINID " +
				"JOIN flsressourcenbelegung rb ON rb.FlsRessbelegungID = ff.RessBelegungID " +
				"WHERE rb.FaID IN (" + string.Join(",", namen) + ") ORDER BY r." + idSpalte;
			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql, parameter.ToArray()))
			{
				while (dr.Read())
					ids.Add(dr.GetInt32(0));
			}
			return ids;
		}

		internal static List<int> IDsImWerkbereich(string tabelle, string idSpalte, int werkbereichID, LeitstandNutzereinstellungen einstellungen)
		{
			List<int> ids = new List<int>();
			string sql = "SELECT r." + idSpalte + " FROM " + tabelle + " r " +
				"JOIN ressourcenheader h ON h.RessourcenHeaderID = r.RessourcenHeaderID " +
				"WHERE (@wb = 0 OR h.WerkbereichID = @wb) ORDER BY " +
				(einstellungen != null && einstellungen.SortierungWerkbereich ? "h.WerkbereichID, " : "") + "h.aNummer";
			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql, new Parameter("wb", werkbereichID)))
			{
				while (dr.Read())
					ids.Add(dr.GetInt32(0));
			}
			return ids;
		}
	}
}
