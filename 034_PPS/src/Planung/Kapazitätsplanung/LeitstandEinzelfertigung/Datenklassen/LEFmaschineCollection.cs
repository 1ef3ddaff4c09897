using DatabaseLibrary;
using DatabaseLibrary.JSON;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen {
  /// <summary>
  /// Klasse für die LEF-Maschinen
  /// </summary>
  public class LEFmaschineCollection : List<LEFmaschine> {

    /// <summary>
    /// Alle neuen Maschinen im LEF Anzeige laden
    /// </summary>
    public static void NeueMaschinenEintragen() {
      // Picks only machines that have no lefmaschine row yet, so repeated calls do not create
      // duplicates.
      string sql = "SELECT m.maschinenid, m.ressourcenheaderid, m.barchiv, rh.abezeichnung, rh.anummer " +
          "FROM maschine m JOIN ressourcenheader rh ON rh.ressourcenheaderid = m.ressourcenheaderid " +
          "AND m.maschinenid NOT IN (SELECT maschineid FROM lefmaschine)";
      using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
        while (reader.Read())
          try {
            // The constructor saves immediately; a failing machine is skipped so the others are
            // still registered.
            new LEFmaschine(reader.GetInt32("maschinenid"), reader.GetInt32("ressourcenheaderid"), reader.GetString("abezeichnung"), reader.GetString("anummer"), reader.GetInt16("barchiv")==1);
          } catch {
            // ignorieren
          }
    }

    /// <summary>
    /// Positionsnummern der Maschinen überprüfen
    /// </summary>
    public static void PositionsnummernÜberprüfen() {
      // Loads all entries ordered by position and renumbers them 1..n without gaps, e.g. positions
      // 2, 5, 9 become 1, 2, 3.
      LEFmaschineCollection liste = new LEFmaschineCollection();
      liste.LadeEinträge();
      for (int i=0; i<liste.Count; i++) {
        liste[i].Position = (i + 1);
        // Save writes only entries whose position actually changed.
        liste[i].Save();
      }
    }



    /// <summary>
    /// Lade alle Maschinen in der LEF-Liste, unabhängig von der Sichtbarkeit (für LEF-Konfiguration)
    /// </summary>
    public void LadeEinträge() {
      // With alle true no WHERE clause is added, so visibility and the ID list are ignored.
      LadeEinträge(true, true, true, null);
    }

    /// <summary>
    /// Lade alle Maschinen in der LEF-Liste, für die Admin oder Betrachter sichtbar sind (für LEF)
    /// </summary>
    /// <param name="isAdmin">Admin angemeldet</param>
    public void LadeEinträge(bool isAdmin) {
      LadeEinträge(true, false, isAdmin, null);
    }

    /// <summary>
    /// Lade alle Maschinen in der LEF-Liste, die für Admin oder Betrachter sichtbar sind, und zusätzlich die mitLEFmaschineIDs
    /// </summary>
    /// <param name="isAdmin">Admin angemeldet</param>
    /// <param name="mitLEFmaschineIDs">LEF-MaschinenIDs</param>
    public void LadeEinträge(bool isAdmin, List<int> mitLEFmaschineIDs) {
      LadeEinträge(true, false, isAdmin, mitLEFmaschineIDs);
    }

    /// <summary>
    /// Lade nur die Maschinen mit den angegebenen LEF-MaschinenIDs
    /// </summary>
    public void LadeEinträge(List<int> mitLEFmaschineIDs) {
      // Visibility is turned off, so only the listed IDs are loaded; an empty or null list loads
      // nothing.
      LadeEinträge(false, false, true, mitLEFmaschineIDs);
    }

    /// <summary>
    /// hole alle Daten
    /// </summary>
    private void LadeEinträge(bool sichtbarkeitBerücksichtigen, bool alle, bool isAdmin, List<int> mitLEFmaschineIDs) {
      // The list is emptied first, so each call replaces earlier contents.
      Clear();
      string sql = "SELECT lefm.*, rh.abezeichnung, rh.anummer, m.barchiv FROM lefmaschine lefm " +
          "JOIN maschine m ON m.maschinenid=lefm.maschineid JOIN ressourcenheader rh ON rh.ressourcenheaderid=m.ressourcenheaderid";
      if (!alle) {
        if (sichtbarkeitBerücksichtigen) {
          // Admins and viewers each have their own visibility column.
          string eSichtbar = (isAdmin ? "eSichtbarAdmin" : "eSichtbarReadonly");
          // IMMER always shows the machine; NICHT_ARCHIVIERT shows it only while barchiv is 0.
          sql += " WHERE " + eSichtbar + "=" + ((int)LEFsichtbarkeit.IMMER).ToString() + " OR (" + eSichtbar + "=" +
              ((int)LEFsichtbarkeit.NICHT_ARCHIVIERT).ToString() + " AND m.barchiv = 0)";
        } else {
          // A condition that matches nothing, so the OR with the ID list below can be appended
          // unchanged.
          sql += " WHERE 1=0";
        }
        // Extra IDs are ORed in, so selected machines appear even when their visibility would hide
        // them.
        if (mitLEFmaschineIDs != null && mitLEFmaschineIDs.Count > 0) {
          sql += " OR lefm.lefmaschineid IN(" + mitLEFmaschineIDs[0].ToString();
          for (int i=1; i<mitLEFmaschineIDs.Count; i++) {
            sql += "," + mitLEFmaschineIDs[i].ToString();
          }
          sql += ")";
        }
      }
      // Sorting by position keeps the display order and the input of the renumbering.
      sql += " ORDER BY lefm.position";

      ISOcode iSOcode = User.Current.ISO639_2B;
      using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
        while (reader.Read()) {
          Add(new LEFmaschine(reader.GetInt32("LEFmaschineID"), reader.GetInt32("MaschineID"), reader.GetNullsafeInt("RessourcenHeaderID"),
                              new ZJson(iSOcode, reader.GetString("abezeichnung")).GetString(), reader.GetString("anummer"), reader.GetString("aBeschreibung"), (LEFsichtbarkeit)reader.GetInt16("eSichtbarAdmin"),
                              (LEFsichtbarkeit)reader.GetInt16("eSichtbarReadonly"), reader.GetInt32("position"), reader.GetInt16("barchiv") == 1));
        }
    }
  }
}
