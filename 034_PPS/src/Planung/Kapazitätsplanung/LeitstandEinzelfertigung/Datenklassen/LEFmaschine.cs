/*
 * Represents one machine's row in the lefmaschine table, combined with the machine's number,
 * localized designation and archive flag from the joined maschine and ressourcenheader tables. One
 * constructor creates and saves a new row at once, one takes values a caller has already read, and
 * one loads a row by its lefmaschine id and throws if nothing matches. The setters of the editable
 * fields raise the modified flag only when the value changes, and Save writes only while that flag
 * is set. Save inserts while id is still zero and updates otherwise, and it first assigns a
 * position after the current maximum when position is zero.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using System;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen {
  /// <summary>
  /// Klasse für die Maschine im Leitstand Einzelfertigung
  /// </summary>
  public class LEFmaschine : IDatabaseRow {
    private int id;
    private int maschID;
    private int ressHeaderID;
    private string maschNr;
    private string maschBez;
    private int position;
    private bool archiv;

    /// <summary>
    /// Set by the creating constructor and by the setters; cleared only at the end of a Save that
    /// did not throw, so a failed Save leaves the entry still marked as changed.
    /// </summary>
    internal bool modified;
    /// <summary>
    /// These defaults apply only to entries made by the creating constructor; the other
    /// constructors overwrite them.
    /// </summary>
    private LEFsichtbarkeit sichtbarkeitAdmin = LEFsichtbarkeit.NICHT_ARCHIVIERT;
    private LEFsichtbarkeit sichtbarkeitReadonly = LEFsichtbarkeit.NICHT_ARCHIVIERT;
    private string beschreibung = "";

    /// <summary>
    /// Because id and position are still zero, the Save call inserts a new row and appends it after
    /// the highest existing position; an exception from Save, such as the duplicate check, leaves
    /// this constructor.
    /// </summary>
    internal LEFmaschine(int maschID, int ressHeaderID, string maschBez, string maschNr, bool archiv) {
      this.maschID = maschID;
      this.ressHeaderID = ressHeaderID;
      this.maschBez = maschBez;
      this.maschNr = maschNr;
      this.archiv = archiv;
      modified = true;
      Save();
    }

    /// <summary>
    /// Does not set modified, so a later Save does nothing until a setter actually changes a value.
    /// </summary>
    internal LEFmaschine(int ID, int maschID, int ressHeaderID, string maschBez, string maschNr, string beschreibung, LEFsichtbarkeit sichtbarkeitAdmin,
                         LEFsichtbarkeit sichtbarkeitReadonly, int position, bool archiv) {
      this.id = ID;
      this.maschID = maschID;
      this.ressHeaderID = ressHeaderID;
      this.maschBez = maschBez;
      this.maschNr = maschNr;
      this.beschreibung = beschreibung;
      this.sichtbarkeitAdmin = sichtbarkeitAdmin;
      this.sichtbarkeitReadonly = sichtbarkeitReadonly;
      this.position = position;
      this.archiv = archiv;
    }

    /// <summary>
    /// holt den eintrag mit der lefMaschineID
    /// </summary>
    /// <param name="id"></param>
    public LEFmaschine(int id) {
      // The id filter sits in the inner join condition, so an entry whose machine or resource
      // header row is missing yields no row and ends in the not-found exception.
      string sql = "SELECT lefm.*,rh.abezeichnung,rh.aNummer,m.bArchiv FROM lefmaschine lefm " +
          "JOIN maschine m ON m.MaschinenID=lefm.MaschineID " +
          "AND lefm.lefMaschineID=" + id.ToString() + " JOIN ressourcenheader rh ON rh.RessourcenheaderID=m.RessourcenheaderID";
      this.id = id;
      ISOcode iSOcode = User.Current.ISO639_2B;
      using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
        if (reader.Read()) {
          maschID = reader.GetInt32("MaschineID");
          ressHeaderID = reader.GetNullsafeInt("RessourcenHeaderID");
          // The stored designation is passed through ZJson with the current user's language code
          // before it is kept.
          maschBez = new ZJson(iSOcode, reader.GetString("aBezeichnung")).GetString();
          maschNr = reader.GetString("aNummer");
          beschreibung = reader.GetString("aBeschreibung");
          sichtbarkeitAdmin = (LEFsichtbarkeit)reader.GetInt16("eSichtbarAdmin");
          sichtbarkeitReadonly = (LEFsichtbarkeit)reader.GetInt16("eSichtbarReadonly");
          position = reader.GetInt32("Position");
          // Only the value 1 counts as archived; any other number gives false.
          archiv = reader.GetInt16("bArchiv") == 1;
        } else {
          throw new ZephirRecordNotFoundException(Sprachtools.Translate("Maschine nicht gefunden"));
        }
    }

    /// <summary>
    /// LEF-ID der Maschine
    /// </summary>
    public int ID { get { return id; } }

    /// <summary>
    /// ID der Maschine
    /// </summary>
    public int MaschID { get { return maschID; } }

    /// <summary>
    /// RessourcenheaderID der Maschine
    /// </summary>
    public int RessHeaderID { get { return ressHeaderID; } }

    /// <summary>
    /// Maschinennummer
    /// </summary>
    public string MaschNr { get { return maschNr; } }

    /// <summary>
    /// Maschinenbezeichnung
    /// </summary>
    public string MaschBez { get { return maschBez; } }

    /// <summary>
    /// true, wenn die Maschine im PPS archiviert ist
    /// </summary>
    public bool Archiv { get { return archiv; } }

    /// <summary>
    /// Sichtbarkeit im Admin-Modus
    /// </summary>
    public LEFsichtbarkeit SichtbarkeitAdmin {
      get { return sichtbarkeitAdmin; }
      set {
        // Assigning the current value again leaves modified untouched, so Save skips the database.
        if (sichtbarkeitAdmin != value) {
          sichtbarkeitAdmin = value;
          modified = true;
        }
      }
    }

    /// <summary>
    /// Sichtbarkeit im Readonly-Modus
    /// </summary>
    public LEFsichtbarkeit SichtbarkeitReadonly {
      get { return sichtbarkeitReadonly; }
      set {
        if (sichtbarkeitReadonly != value) {
          sichtbarkeitReadonly = value;
          modified = true;
        }
      }
    }

    /// <summary>
    /// Beschreibung
    /// </summary>
    public string Beschreibung {
      get { return beschreibung; }
      set {
        if (beschreibung != value) {
          beschreibung = value;
          modified = true;
        }
      }
    }

    /// <summary>
    /// Sortierung in der Ansicht
    /// </summary>
    public int Position {
      get { return position; }
      set {
        if (position != value) {
          position = value;
          modified = true;
        }
      }
    }

    public override string ToString() {
      return Sprachtools.Translate("Masch.") + " " + MaschBez;
    }

    public void Save() {
      if (!modified)
        return;
      // Zero means no position yet; for example, with a highest stored position of 7, the entry
      // gets 8.
      if (position == 0) {
        using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT MAX(position) AS position FROM lefmaschine"))
          if (reader.Read()) {
            position = (reader.GetNullsafeInt("position") + 1);
          } else {
            position = 1;
          }
      }
      // Machine number, designation and archive flag are not written, because they are read from
      // the joined tables rather than from lefmaschine.
      Parameter[] pars = new Parameter[] {
        new Parameter("MaschineID", maschID),
        new Parameter("RessourcenHeaderID", ressHeaderID),
        new Parameter("aBeschreibung", Beschreibung),
        new Parameter("Position", position),
        new Parameter("eSichtbarAdmin", sichtbarkeitAdmin),
        new Parameter("eSichtbarReadonly", sichtbarkeitReadonly)
      };
      if (id == 0) {
        try {
          User.Current.Datenbankverbindung.BeginTransaction();
          // The row is inserted first and then checked for another row with the same machine id
          // inside the transaction; if one exists, the exception reaches the catch and the
          // rollback removes the new row.
          id = User.Current.Datenbankverbindung.InsertValues_ID("lefmaschine", pars);
          string sql = "SELECT lefmaschineid FROM lefmaschine WHERE lefmaschineid != " +
              id.ToString() + " AND maschineid=" + maschID.ToString();
          using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            if (reader.Read()) {
              throw new ApplicationException("Es existiert schon ein Eintrag für Maschine " + maschID.ToString());
            }
          User.Current.Datenbankverbindung.Commit();
        } catch {
          User.Current.Datenbankverbindung.Rollback();
          throw;
        }
      } else {
        // Updates the existing row by its lefmaschine id with the same parameter set used for
        // inserts.
        User.Current.Datenbankverbindung.UpdateValues("lefmaschine", "lefmaschineid=" + ID.ToString(), pars);
      }
      modified = false;
    }

    /// <summary>
    /// Returns the lefmaschine id whose maschineid column equals the argument, or 0 when the
    /// argument is not positive or no row matches.
    /// </summary>
    public static int LoadLEFmaschineID(int maschinenRessourceID) {
      if (maschinenRessourceID > 0) {

        using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
                   "SELECT lefmaschineid FROM lefmaschine WHERE maschineid=" + maschinenRessourceID.ToString()))
          if (reader.Read()) {
            return reader.GetInt32("lefmaschineid");
          }
      }
      return 0;
    }

    /// <summary>
    /// Keys the entries by lefmaschine id, so the result is ordered by id, not by position; a null
    /// list gives an empty result, and for a repeated id only the first entry is kept.
    /// </summary>
    public static SortedList<int, LEFmaschine> SortierteListe(IList<LEFmaschine> liste) {
      SortedList<int, LEFmaschine> result = new SortedList<int, LEFmaschine>();
      if (liste != null) {
        foreach (LEFmaschine maschine in liste) {
          if (!result.ContainsKey(maschine.id))
            result.Add(maschine.id, maschine);
        }
      }
      return result;
    }


  }
}
