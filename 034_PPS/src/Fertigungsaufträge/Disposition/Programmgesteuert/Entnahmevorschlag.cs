/*
 * Represents one material withdrawal proposal, a row of table entnahmevorschlag tied to a
 * production order position (FapID), a variant, a storage location, a material position and
 * optionally a lagerplanung reservation. Instances come from three places: loading an existing row
 * by ID, a constructor that inserts a new row at once, or the static list queries that fill fields
 * straight from a reader. Save, Delete and DeleteMitLagerplanung run in a transaction on the
 * current user's connection and report failures as ApplicationException. Static methods move a
 * position's proposals and their withdrawal/storage assignments into archive tables and back, and
 * recompute a location's stock after conversion, returning a short text report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert
{
  public class Entnahmevorschlag : IDatensatz, IDatabaseRow
  {
    /// <summary>
    /// Taken from User.Current in every construction path, so all operations of an instance use the
    /// connection of the user who created it.
    /// </summary>
    DB_Connection dbConn;
    WertEinheit menge;
    WertEinheit bereitsEntnommeneMenge;
    WertEinheit zuEntnehmendeMenge;
    /// <summary>
    /// Cached due date; DateTime.MinValue means it has not been looked up yet, which BenötigtBis
    /// checks before querying.
    /// </summary>
    DateTime benötigtBis;
    bool isModified;
    bool isNew;
    int entnahmeID;
    int fapID;
    int lagerPlatzID;
    int matPosID;
    /// <summary>
    /// Key of the lagerplanung row reserving this material; 0 means no reservation, and
    /// DeleteMitLagerplanung and BenötigtBis skip their reservation work for 0.
    /// </summary>
    int reservID;
    int varID;

    /// <summary>
    /// Private and used only by the static list methods, which set every field themselves, so isNew
    /// and isModified stay false for listed objects.
    /// </summary>
    Entnahmevorschlag()
    {
    }

    /// <summary>
    /// Loads an existing proposal; Load throws ZephirRecordNotFoundException if the ID has no row,
    /// so a constructed object always matches a stored row.
    /// </summary>
    public Entnahmevorschlag(int EntnahmeID)
    {
      this.dbConn = User.Current.Datenbankverbindung;
      this.entnahmeID = EntnahmeID;
      this.Load();
    }

    /// <summary>
    /// Writes the row to the database immediately and keeps the generated key as entnahmeID, so
    /// even a "new" proposal already exists in the table; this is why Reject deletes it. ReservID
    /// is not written here and stays 0 until set.
    /// </summary>
    public Entnahmevorschlag(int VarID, int LagerPlatzID, int FapID, WertEinheit Menge, int MatPosID)
    {
      this.dbConn = User.Current.Datenbankverbindung;
      this.isNew = true;
      this.isModified = true;
      this.varID = VarID;
      this.lagerPlatzID = LagerPlatzID;
      this.fapID = FapID;
      this.matPosID = MatPosID;

      this.menge = Menge;
      this.entnahmeID = dbConn.InsertValues_ID("entnahmevorschlag",
        new Parameter("VarID", this.varID),
        new Parameter("LagerplatzID", this.lagerPlatzID),
        new Parameter("FapID", this.fapID),
        new WertParameter("fpMenge", this.menge),
        new EinheitParameter("fpMengeWE", this.menge),
        new Parameter("MatPosID", this.matPosID));
    }

    public WertEinheit BereitsEntnommeneMenge
    {
      get { return this.bereitsEntnommeneMenge; }
      set { this.bereitsEntnommeneMenge = value; }
    }

    public WertEinheit Menge
    {
      get { return this.menge; }
      set { this.menge = value; }
    }

    public WertEinheit ZuEntnehmendeMenge
    {
      get { return this.zuEntnehmendeMenge; }
      set { this.zuEntnehmendeMenge = value; }
    }

    public DateTime BenötigtBis
    {
      get
      {
        // Queries the reservation date only when nothing is cached and a reservation exists. If
        // the query returns null or throws, the field stays MinValue, so the lookup is repeated on
        // the next access.
        if (this.benötigtBis == DateTime.MinValue && this.reservID != 0)
        {
          try
          {
            object o = this.dbConn.getScalar("SELECT dateTermin FROM lagerplanung WHERE LagerplanungID=" + this.reservID, new Parameter[0]);
            if (o != null)
              this.benötigtBis = Convert.ToDateTime(o);
          }
          catch { }
        }

        return this.benötigtBis;
      }
    }

    /// <summary>
    /// Reads or sets the cached date without touching the database; setting any value other than
    /// MinValue also stops BenötigtBis from querying lagerplanung.
    /// </summary>
    public DateTime BenötigtBis_NONDB
    {
      get { return this.benötigtBis; }
      set { this.benötigtBis = value; }
    }

    public bool IsNew
    {
      get { return this.isNew; }
    }

    public bool Modified
    {
      get { return this.isModified; }
    }

    public int EntnahmeID
    {
      get { return this.entnahmeID; }
    }
    
    public int FapID
    {
      get { return this.fapID; }
    }

    /// <summary>
    /// Returns the same key as EntnahmeID.
    /// </summary>
    public int ID
    {
      get { return this.entnahmeID; }
    }

    public int LagerPlatzID
    {
      get { return this.lagerPlatzID; }
      set { this.lagerPlatzID = value; }
    }

    public int MatPosID
    {
      get { return this.matPosID; }
    }

    public int ReservID
    {
      get { return this.reservID; }
      set { this.reservID = value; }
    }

    public int VarID
    {
      get { return this.varID; }
    }

    /// <summary>
    /// Removes only the proposal row; a linked lagerplanung reservation is left untouched. Any
    /// failure is rolled back and rethrown with the original message embedded in a translated text.
    /// </summary>
    public void Delete()
    {
      try
      {
        this.dbConn.BeginTransaction();

        this.dbConn.DeleteRow("entnahmevorschlag", "EntnahmeVorschlagID=" + this.entnahmeID);

        this.dbConn.Commit();
      }
      catch (Exception ex)
      {
        this.dbConn.Rollback();
        throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen eines Materialentnahmevorschlages: {0}", ex.Message));
      }
    }

    /// <summary>
    /// Deletes the reservation, refreshes the variant's stock information and then deletes the
    /// proposal, all inside one transaction, so a failure in any step leaves all three unchanged.
    /// </summary>
    public void DeleteMitLagerplanung()
    {
      try
      {
        this.dbConn.BeginTransaction();

          if (this.reservID > 0)
          {
              //Lagerplanung löschen.
              this.dbConn.DeleteRow("lagerplanung", "LagerplanungID=" + this.reservID);
              //Lagervarianteninformationen aktualisieren
              WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung.Update_Lagervariante_Basisartikel(this.varID);
          }

          this.dbConn.DeleteRow("entnahmevorschlag", "EntnahmeVorschlagID=" + this.entnahmeID);


        this.dbConn.Commit();
      }
      catch (Exception ex)
      {
        this.dbConn.Rollback();
        throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen eines Materialentnahmevorschlages: {0}", ex.Message));
      }
    }

    /// <summary>
    /// Looks for the material assignment whose MatZuOrdnungID equals matPosID, checking the
    /// technology position's material list before its assembly list; the first match wins, and null
    /// is returned when neither list contains it.
    /// </summary>
    public Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase GetMatBgPos(Planung.Technologien.PositionenUndCollections.TechnologiePosition TechPos)
    {
      foreach (Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition po in TechPos.MaterialCollection)
        if (po.MatZuOrdnungID == this.matPosID)
          return po;

      foreach (Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition po in TechPos.BaugruppenCollection)
        if (po.MatZuOrdnungID == this.matPosID)
          return po;

      return null;
    }

    /// <summary>
    /// Reads the row for entnahmeID; ReservID and MatPosID are read null-safely because those
    /// columns may be empty. The cached due date and the withdrawn and to-withdraw quantities are
    /// not reset.
    /// </summary>
    void Load()
    {
      string strSQL = "SELECT VarID,LagerPlatzID,FAPID,fpMenge,fpMengeWE,MatPosID,ReservID FROM entnahmevorschlag WHERE EntnahmeVorschlagID=" + this.entnahmeID;
      using (IDataReaderEx rdrEx = this.dbConn.getResultReaderEx(strSQL))
      {
        if (!rdrEx.Read())
          throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Materialentnahmevorschlag konnte nicht gefunden werden."));

        this.varID = rdrEx.GetInt32("VarID");
        this.fapID = rdrEx.GetInt32("FAPID");
        this.menge = WE.GetWertEinheit(rdrEx, "fpMenge");
        this.reservID = rdrEx.GetNullsafeInt("ReservID");
        this.matPosID = rdrEx.GetNullsafeInt("MatPosID");
        this.lagerPlatzID = rdrEx.GetInt32("LagerPlatzID");
      }
    }

    /// <summary>
    /// Discards pending changes. A stored proposal is reloaded from its row; a new one is removed
    /// entirely, since its row was already inserted by the constructor. isNew is not cleared in the
    /// delete case.
    /// </summary>
    public void Reject()
    {
      this.isModified = false;

      if (!this.isNew)
        this.Load();
      else
        this.Delete();
    }

    /// <summary>
    /// Writes quantity, unit, location and reservation back to the proposal's row; only after a
    /// successful commit are both flags cleared, so a failed save keeps the object marked as
    /// modified.
    /// </summary>
    public void Save()
    {
      try
      {
        if (this.reservID == 0)
          throw new Exception("");

        this.dbConn.BeginTransaction();

        this.dbConn.UpdateValues("EntnahmeVorschlag", "EntnahmeVorschlagID="+entnahmeID,
                                                                new WertParameter("fpMenge", this.Menge),
                                                                new EinheitParameter("fpMengeWE", this.menge),
                                                                new Parameter("LagerplatzID", this.lagerPlatzID),
                                                                new Parameter("reservID", this.reservID));
        this.dbConn.Commit();

        this.isModified = false;
        this.isNew = false;
      }
      catch (Exception ex)
      {
        this.dbConn.Rollback();
        throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern eines Materialentnahmevorschlages: {0}", ex.Message));
      }
    }

    public void SetModified()
    {
      this.isModified = true;
    }

    /// <summary>
    /// Restores archived proposals of a position for one material assignment TmpzID. Each archived
    /// proposal becomes a new proposal with a new key, and the map from archive key to new key lets
    /// the restored assignments point at the new proposals. The restored archive rows are then
    /// deleted. Everything runs in one transaction; any exception rolls back and returns false
    /// instead of throwing.
    /// </summary>
    public static bool EintragAusArchivWiederherstellen(FertigungsauftragPosition Fap, int TmpzID, bool IsTechnologie, Einheit Einheit)
    {
      DB_Connection dbConn = User.Current.Datenbankverbindung;
      dbConn.BeginTransaction();
      try
      {

        string sql;
        
        // For technologies the archived variant is matched to the assignment through its article
        // number and the technology number; otherwise the assignment's variant ID must equal the
        // archived VarID directly.
        if (IsTechnologie)
          sql = "SELECT * FROM (entnahmevorschlagarchiv e, techposmatzuordnung tpmz) " +
                       "JOIN varianten v ON v.Variantenid=e.VarID " +
                       "JOIN technologie t ON v.aArtikelnummer=t.aTechnologienummer " +
                       "AND tpmz.TechnologieID=t.TechnologieID " +
                "WHERE e.FapID=" + Fap.ID + " AND tpmz.TechposmatzuordnungID=" + TmpzID;
        else
          sql = "SELECT * FROM entnahmevorschlagarchiv e " +
                "JOIN techposmatzuordnung tpmz ON e.VarID=tpmz.VariantenID " +
                "AND tpmz.TechposmatzuordnungID=" + TmpzID + " WHERE e.FapID=" + Fap.ID;

        Dictionary<int, int> evaNeueEvaIDs = new Dictionary<int, int>();
        using (IDataReaderEx rdrEx = dbConn.getResultReaderEx(sql))
        {
          while (rdrEx.Read())
          {
            WertEinheit we = WE.GetWertEinheit(rdrEx, "fpMenge");
            // If no stored unit can be built, or it belongs to a different unit category than the
            // requested Einheit, the raw number is reinterpreted in Einheit. For example, a stored
            // 5 in a length unit with Einheit a mass unit becomes 5 in Einheit.
            if (we == null || we.AktEinheit.Kategorie != Einheit.Kategorie)
              we = new WertEinheit(rdrEx.GetDecimal("fpMenge"), Einheit);

            Entnahmevorschlag eva = new Entnahmevorschlag(rdrEx.GetInt32("VarID"), rdrEx.GetInt32("LagerplatzID"), Fap.ID, we, TmpzID);
            // Add throws if the query yields the same archive key twice, which rolls back the
            // whole restore and returns false.
            evaNeueEvaIDs.Add(rdrEx.GetInt32("EntnahmevorschlagArchivID"), eva.ID);
          }
        }
        
        List<int> deletedZuoArchivIDs = new List<int>();
        // Reads every archived assignment of the position except those with bDurchgefuehrt equal
        // to 3, including ones unrelated to TmpzID; the filter on the proposal link below decides
        // which are restored.
        using (IDataReaderEx rdrEx = dbConn.getResultReaderEx("SELECT * FROM entnahmeeinlagerungzuoarchiv e WHERE bDurchgefuehrt<>3 AND e.PositionID=" + Fap.ID))
        {
          while (rdrEx.Read())
          {
            WertEinheit we = WE.GetWertEinheit(rdrEx, "fpMenge");
            if (we == null || we.AktEinheit.Kategorie != Einheit.Kategorie)
              we = new WertEinheit(rdrEx.GetDecimal("fpMenge"), Einheit);

            Lagerverwaltung.EntnahmeEinlagerungZuo zuo = new Lagerverwaltung.EntnahmeEinlagerungZuo(Fap,
                                                                                                                                                              Fap.AuftragID,
                                                                                                                                                              rdrEx.GetInt32("lagerPlatzID"),
                                                                                                                                                              we, 
                                                                                                                                                              rdrEx.GetNullsafeInt("MaterialentnahmescheinID"));
            // An assignment linked to an archived proposal that was not restored in this call is
            // skipped and stays in the archive; assignments with no proposal link are restored
            // without a proposal ID.
            if (!rdrEx.IsDBNull("EntnahmevorschlagArchivID"))
            {
              if (!evaNeueEvaIDs.ContainsKey(rdrEx.GetInt32("EntnahmevorschlagArchivID")))
                continue;

              zuo.EntnahmeVorschlagID = evaNeueEvaIDs[rdrEx.GetInt32("EntnahmevorschlagArchivID")];
            }
            zuo.WurdeDurchgeführt = rdrEx.GetBoolean("bDurchgefuehrt");
            zuo.IstEntnahme = rdrEx.GetBoolean("bEntnahme");
            zuo.Serial = rdrEx.GetString("aSeriennummer");
            zuo.Charge = rdrEx.GetString("aChargennummer");
            zuo.Zeichnungsnummer = rdrEx.GetString("aZeichnungsnummer");
            zuo.Gebindenummer = rdrEx.GetString("aGebindenummer");
            zuo.Bearbeiter = rdrEx.GetString("aBearbeiter");
            if (!rdrEx.IsDBNull("LagerEinzelobjektID"))
              zuo.LagerEinzelobjektID = rdrEx.GetInt32("LagerEinzelobjektID");
            if (!rdrEx.IsDBNull("dateHerstellung"))
              zuo.HerstellungsDatum = new FenvitoDate(rdrEx.GetDateTime("dateHerstellung"));
            if (!rdrEx.IsDBNull("dateEintrag"))
              zuo.Eintrag = new FenvitoDate(rdrEx.GetDateTime("dateEintrag"));

            // The new assignment is saved before its archive key is recorded, so only assignments
            // that were actually written are removed from the archive.
            zuo.Save();

            deletedZuoArchivIDs.Add(rdrEx.GetInt32("ZuoArchivID"));
          }
        }
        // Builds the key list with a trailing comma that is then trimmed; keys 4 and 7 give "IN
        // (4,7)". The count check avoids issuing an empty "IN ()" list.
        if (deletedZuoArchivIDs.Count > 0)
        {
          string zusatzRestoreDel = "DELETE FROM entnahmeeinlagerungzuoarchiv WHERE zuoArchivID IN (";
          for (int i = 0; i < deletedZuoArchivIDs.Count; i++)
          {
              zusatzRestoreDel += deletedZuoArchivIDs[i] + ",";
          }
          dbConn.nonquery(zusatzRestoreDel.TrimEnd(new char[] {','}) + ")");
        }

        // Deletes only the archived proposals restored in this call, that is the keys of the
        // mapping; archived proposals of other material assignments remain.
        if (evaNeueEvaIDs.Count > 0)
        {
          string delRestE = "DELETE FROM entnahmevorschlagarchiv WHERE EntnahmevorschlagArchivID IN (";
          foreach (int i in evaNeueEvaIDs.Keys)
          {
            delRestE += i + ",";
          }
          dbConn.nonquery(delRestE.TrimEnd(new char[] { ',' }) + ")");
        }

        dbConn.Commit();
      }
      catch
      {
        dbConn.Rollback();
        return false;
      }
      return true;
    }

    /// <summary>
    /// Returns proposals with a nonzero quantity. A non-blank WhereCondition is trimmed and
    /// appended verbatim as SQL with AND, so it must be a valid condition on entnahmevorschlag
    /// columns; null or blank adds no filter. The due date is left to BenötigtBis's lazy lookup.
    /// </summary>
    static internal List<Entnahmevorschlag> GetEntnahmevorschläge(string WhereCondition)
    {
      List<Entnahmevorschlag> evaList = new List<Entnahmevorschlag>();

      string strSQL = "SELECT EntnahmeVorschlagID,VarID,LagerPlatzID,FapID,fpMenge,fpMengeWE,MatPosID,ReservID FROM entnahmevorschlag WHERE fpMenge<>0";
      if (!string.IsNullOrEmpty(WhereCondition))
      {
        WhereCondition = WhereCondition.Trim();
        if (WhereCondition.Length > 0)
          strSQL += " AND " + WhereCondition;
      }

      using (IDataReaderEx rdrEx = User.Current.Datenbankverbindung.getResultReaderEx(strSQL))
      {
        while (rdrEx.Read())
        {
          Entnahmevorschlag eva = new Entnahmevorschlag();
          eva.entnahmeID = rdrEx.GetInt32("EntnahmeVorschlagID");
          eva.dbConn = User.Current.Datenbankverbindung;
          eva.varID = rdrEx.GetInt32("VarID");
          eva.fapID = rdrEx.GetInt32("FapID");
          eva.menge = WE.GetWertEinheit(rdrEx, "fpMenge");
          eva.reservID = rdrEx.GetNullsafeInt("ReservID");
          eva.matPosID = rdrEx.GetNullsafeInt("MatPosID");
          eva.lagerPlatzID = rdrEx.GetInt32("LagerplatzID");
          evaList.Add(eva);
        }
      }

      return evaList;
    }

    /// <summary>
    /// Same as GetEntnahmevorschläge, but the quantity condition also lets rows with a quantity of
    /// exactly zero through.
    /// </summary>
    static internal List<Entnahmevorschlag> GetEntnahmevorschlägeAuchNull(string WhereCondition)
    {
        List<Entnahmevorschlag> evaList = new List<Entnahmevorschlag>();

        string strSQL = "SELECT EntnahmeVorschlagID,VarID,LagerPlatzID,FapID,fpMenge,fpMengeWE,MatPosID,ReservID FROM entnahmevorschlag WHERE (fpMenge<>0 OR fpMenge = 0)";
        if (!string.IsNullOrEmpty(WhereCondition))
        {
            WhereCondition = WhereCondition.Trim();
            if (WhereCondition.Length > 0)
                strSQL += " AND " + WhereCondition;
        }

        using (IDataReaderEx rdrEx = User.Current.Datenbankverbindung.getResultReaderEx(strSQL))
        {
            while (rdrEx.Read())
            {
                Entnahmevorschlag eva = new Entnahmevorschlag();
                eva.entnahmeID = rdrEx.GetInt32("EntnahmeVorschlagID");
                eva.dbConn = User.Current.Datenbankverbindung;
                eva.varID = rdrEx.GetInt32("VarID");
                eva.fapID = rdrEx.GetInt32("FapID");
                eva.menge = WE.GetWertEinheit(rdrEx, "fpMenge");
                eva.reservID = rdrEx.GetNullsafeInt("ReservID");
                eva.matPosID = rdrEx.GetNullsafeInt("MatPosID");
                eva.lagerPlatzID = rdrEx.GetInt32("LagerplatzID");
                evaList.Add(eva);
            }
        }

        return evaList;
    }

    /// <summary>
    /// Archives a position: copies its proposals that reference a material assignment into
    /// entnahmevorschlagarchiv together with the assignment's article description, then copies its
    /// withdrawal/storage assignments into the assignment archive, and finally deletes the
    /// originals. One transaction covers all steps; any exception rolls back and returns false.
    /// </summary>
    static public bool InArchiviertenEintragUmwandeln(int FapID)
    {
      bool evaArchiviert = false;
      bool zuoArchiviert = false;

      DB_Connection dbConn = User.Current.Datenbankverbindung;
      dbConn.BeginTransaction();
      try
      {
        string strSQLeva = @"SELECT t.aArtikelbezeichnung,e.* 
                                     FROM techposmatzuordnung t 
                                     JOIN entnahmevorschlag e ON e.MatPosID=t.TechposmatzuordnungID AND e.FapID=" + FapID;
        using (IDataReaderEx rdrEx = dbConn.getResultReaderEx(strSQLeva))
        {
          while (rdrEx.Read())
          {
            dbConn.InsertValues_ID("entnahmevorschlagarchiv",
              new Parameter("EntnahmeVorschlagID", rdrEx.GetInt32("EntnahmeVorschlagID")),
              new Parameter("VarID", rdrEx.GetInt32("VarID")),
              new Parameter("LagerplatzID", rdrEx.GetInt32("LagerplatzID")),
              new Parameter("FapID", FapID),
              new Parameter("fpMenge", rdrEx.GetDecimal("fpMenge")),
              new Parameter("fpMengeWE", DB_Connection.NullsafeInt(rdrEx.GetNullsafeInt("fpMengeWE"))),
              new Parameter("aBezeichnung", rdrEx.GetString("aArtikelbezeichnung"))
            );
            evaArchiviert = true;
          }
        }

        // The first UNION branch links each assignment to the archive row just inserted for its
        // proposal, matched by the original EntnahmeVorschlagID, and returns the archive key; the
        // second branch returns assignments with no proposal, with a null archive key.
        string strSQLzuo = @"SELECT e.*,eva.entnahmevorschlagarchivID AS evaArchivID 
                                      FROM entnahmeeinlagerungzuo e
                                      JOIN entnahmeVorschlagArchiv eva ON eva.EntnahmeVorschlagID=e.EntnahmeVorschlagID
                                      WHERE bDurchgefuehrt<>3 AND e.PositionID=" + FapID + @" 
                                      UNION 
                                              SELECT e.*,NULL AS evaArchivID FROM entnahmeeinlagerungzuo e WHERE bDurchgefuehrt<>3 AND e.PositionID=" + FapID + " AND e.EntnahmeVorschlagID IS NULL";

        using (IDataReaderEx rdrEx = dbConn.getResultReaderEx(strSQLzuo))
        {
          while (rdrEx.Read())
          {
            // Empty dates are passed as explicit null parameters so the archive row receives NULL
            // rather than a default date.
            Parameter pDateEintrag = rdrEx.IsDBNull("dateEintrag") ? new Parameter("dateEintrag", null) : new Parameter("dateEintrag", rdrEx.GetDateTime("dateEintrag"));
            Parameter pDateHerst = rdrEx.IsDBNull("dateHerstellung") ? new Parameter("dateHerstellung", null) : new Parameter("dateHerstellung", rdrEx.GetDateTime("dateHerstellung"));

            dbConn.InsertValues_ID("entnahmeeinlagerungzuoarchiv",
              new Parameter("PositionID", FapID),
              new Parameter("MaterialentnahmescheinID", DB_Connection.NullsafeInt(rdrEx.GetNullsafeInt("MaterialentnahmescheinID"))),
              new Parameter("bEntnahme", rdrEx.GetBoolean("bEntnahme")),
              new Parameter("bDurchgefuehrt", rdrEx.GetBoolean("bDurchgefuehrt")),
              new Parameter("aSeriennummer", rdrEx.GetString("aSeriennummer")),
              new Parameter("aChargennummer", rdrEx.GetString("aChargennummer")),
              new Parameter("aZeichnungsnummer", rdrEx.GetString("aZeichnungsnummer")),
              new Parameter("fpMenge", rdrEx.GetDecimal("fpMenge")),
              new Parameter("fpMengeWE", DB_Connection.NullsafeInt(rdrEx.GetNullsafeInt("fpMengeWE"))),
              pDateEintrag,
              pDateHerst, 
              new Parameter("EntnahmeVorschlagArchivID", DB_Connection.NullsafeInt(rdrEx.GetNullsafeInt("evaArchivID"))),
              new Parameter("LagerplatzID", rdrEx.GetInt32("LagerplatzID")),
              new Parameter("aBearbeiter", rdrEx.GetString("aBearbeiter")),
              new Parameter("LagerEinzelobjektID", DB_Connection.NullsafeInt(rdrEx.GetNullsafeInt("LagerEinzelobjektID"))),
              new Parameter("aGebindenummer", rdrEx.GetString("aGebindenummer"))
            );
            zuoArchiviert = true;
          }

        }

        // Originals are deleted only when at least one row of that kind was archived, so calling
        // this for a position without data changes nothing.
        if (evaArchiviert)
          dbConn.DeleteMultipleRows("entnahmevorschlag", "FapID=" + FapID + " AND MatPosID IN (SELECT TechposmatzuordnungID FROM techposmatzuordnung)");
        if (zuoArchiviert)
          dbConn.DeleteMultipleRows("entnahmeeinlagerungzuo", "PositionID=" + FapID + " AND bDurchgefuehrt<>3");

        dbConn.Commit();
      }
      catch (Exception)
      {
        dbConn.Rollback();
        return false;
      }
      return true;
    }

    /// <summary>
    /// Merges stock held for a production position back into free stock: sums the quantities of
    /// single objects at the location and variant tied to FapID, adds the quantity of the free
    /// object (FapID NULL), and writes the total to the free objects and to the location's variant
    /// stock. On failure it notifies the user, rolls back and returns an empty builder.
    /// </summary>
    static public System.Text.StringBuilder InKorrigiertLagerPflege(int FapID, int LagerplatzID, int VariantenID)
    {
      System.Text.StringBuilder report = new System.Text.StringBuilder();

      DB_Connection dbConn = User.Current.Datenbankverbindung;
      dbConn.BeginTransaction();

      // Index 0 holds the quantity tied to the position, index 1 the free quantity before the
      // update, index 2 their sum that gets written.
      decimal[] lagerwert = new decimal[3]; //0=rep; 1=leere; 2=sum
      decimal lagerWertRepariert = 0;

      string strSQL_UmwandelVorher = @"SELECT leo.fpMenge AS WertRepariertGesamtmenge 
                                                FROM `lagereinzelobjekte` leo
                                                WHERE leo.LagerplatzID=" + LagerplatzID + " AND leo.VariantenID=" + VariantenID + @" 
                                                AND leo.FapID=" + FapID;
      try
      {
        using (IDataReaderEx rdrEx = dbConn.getResultReaderEx(strSQL_UmwandelVorher))
        {
          while (rdrEx.Read())
          {
            lagerWertRepariert += rdrEx.GetDecimal("WertRepariertGesamtmenge");
            rdrEx.Close();
          }
        }

        //lagerwert nach der Umwandlung:
        string strSQL_UmwandelUmgewandelt = @"SELECT leo.fpMenge AS Gesamtmenge
                                                        FROM `lagereinzelobjekte` leo
                                                        WHERE leo.LagerplatzID=" + LagerplatzID + " AND leo.VariantenID=" + VariantenID + @" 
                                                        AND leo.FapID IS NULL";
        using (IDataReaderEx rdrEx = dbConn.getResultReaderEx(strSQL_UmwandelUmgewandelt))
        {
          while (rdrEx.Read())
          {
            lagerwert[1] = rdrEx.GetNullsafeDecimal("Gesamtmenge");
            rdrEx.Close();
          }
        }

        lagerwert[0] = lagerWertRepariert;
        // For example, 3 units tied to the position and 10 free units give 13, which becomes the
        // new quantity and stock.
        lagerwert[2] = lagerwert[0] + lagerwert[1];

        #region Update lagereinzelobjekte
        string where = " LagerplatzID= " + LagerplatzID + " AND VariantenID=" + VariantenID + " AND FapID IS NULL";
        // Every free single object at this location and variant receives the same total.
        dbConn.UpdateValues("lagereinzelobjekte", where, new Parameter("fpMenge", DB_Connection.DecimalToDBDecimal(lagerwert[2])));
        #endregion
        #region Update lagervariante
        where = " l.VariantenID =" + VariantenID + " AND l.LagerplatzID =" + LagerplatzID;
        // The variant's stock at the location is overwritten with the same total, so both tables
        // agree after commit.
        dbConn.UpdateValues("lagervariante l", where, new Parameter("fpBestand", DB_Connection.DecimalToDBDecimal(lagerwert[2])));
        #endregion

        dbConn.Commit();

      }
      catch (Exception ex)
      {
        // The user is told through a notification rather than an exception; callers see the
        // failure only as an empty report.
        ZephirEvents.Notification(ex.Message + "\r\n" + Sprachtools.Translate("Der Wert im Lager kann nicht aktualisiert werden."), Sprachtools.Translate("Fehler beim Position löschen:"));
        dbConn.Rollback();
        report.Clear();

        return report;
      }

      // The report is built only after the commit. With nothing tied to the position it reads
      // "Keine Änderung." even though the update statements still ran; otherwise it shows old and
      // new free quantity, e.g. "Lagerbestand: 10\rightarrow 13".
      if (lagerWertRepariert != 0)
      {//Umwandlung
        report.Append(Sprachtools.Translate(" Lagerbestand: "));
        report.AppendFormat(("{0}\\rightarrow {1} "), lagerwert[1], lagerwert[2]);
        return report;
      }
      else
      {// nicht umwandeln
        report.Clear();
        report.Append(Sprachtools.Translate("Keine Änderung."));
        return report;
      }

    }
  }
}
