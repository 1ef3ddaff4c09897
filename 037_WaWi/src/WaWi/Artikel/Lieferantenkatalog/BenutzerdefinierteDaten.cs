/*
 * Reads and edits stored definitions of user-defined files and each definition's three child
 * lists: records, record types and references, kept in four related tables. The constructor loads
 * every definition into Dateinamen. Lade_Datei then picks one by ID, remembers it in dateinameID
 * and fills Sätze, Satztypen and Verweise from the child tables. Insert_Satz, Insert_Satztyp,
 * Insert_Verweis and Update_Datei(Dateiname) write against that remembered ID, so Lade_Datei must
 * run before them; the other methods take their target ID as an argument. Every query and command
 * goes through the one connection taken from the user passed to the constructor.
 */
using System;
using System.Collections;
using System.Data;
using DatabaseLibrary;

namespace WaWi.Artikel.Lieferantenkatalog;

public class BenutzerdefinierteDaten
{
    /// <summary>
    /// Holds one Dateiname per row of the definition table, filled once in the constructor; the
    /// Insert_Datei, Update_Datei and Delete_Datei methods do not touch this list, so it keeps the
    /// rows as they were at construction time.
    /// </summary>
    public ArrayList Dateinamen = new ArrayList();

    /// <summary>
    /// Stays 0 until Lade_Datei sets it; the three child inserts and Update_Datei(Dateiname) use
    /// this value to pick the definition they write to.
    /// </summary>
    private int dateinameID;
    private readonly DB_Connection dbConn;

    public WindowsControlLibrary.Benutzerverwaltung.User user;

    /// <summary>
    /// DatenSatz entries of the loaded definition; like Satztypen and Verweise it is only refilled
    /// by Lade_Datei, so writes made through this class show up only after another Lade_Datei call.
    /// </summary>
    public ArrayList Sätze = new ArrayList();

    public ArrayList Satztypen = new ArrayList();

    public ArrayList Verweise = new ArrayList();

    public BenutzerdefinierteDaten(WindowsControlLibrary.Benutzerverwaltung.User User)
    {
        dbConn = User.Datenbankverbindung;
        using (var reader =
               dbConn.getResultReaderEx("SELECT * FROM BenutzerdefinierteNorm_Dateiname d", new Parameter[0]))
        {
            // Each row becomes one Dateiname built from its name, ID, delimiter character read as
            // a char, and the three format flags.
            while (reader.Read())
                Dateinamen.Add(new Dateiname(reader.GetString("aDateiname"), reader.GetInt32("DateinameID"),
                    reader.GetChar("aTrennzeichen"), reader.GetBoolean("bPreisformat"),
                    reader.GetBoolean("bRabattformat"), reader.GetBoolean("bSatztypen")));
        }
    }

    /// <summary>
    /// Returns the ID last passed to Lade_Datei, or 0 if it was never called.
    /// </summary>
    public int ID => dateinameID;

    public void Delete_Datei(int DateinameID)
    {
        try
        {
            // Child rows are removed first, references, records and record types, and the
            // definition row last, so no child rows remain tied to a removed DateinameID; all four
            // deletes share one transaction.
            dbConn.BeginTransaction();
            dbConn.nonquery("DELETE FROM benutzerdefiniertenorm_verweise  WHERE\tDateinameID = " +
                            DateinameID.ToString(), new Parameter[0]);
            dbConn.nonquery("DELETE FROM benutzerdefiniertenorm_saetze\t  WHERE\tDateinameID = " +
                            DateinameID.ToString(), new Parameter[0]);
            dbConn.nonquery(
                "DELETE FROM benutzerdefiniertenorm_satztypen WHERE DateinameID = " + DateinameID.ToString(),
                new Parameter[0]);
            dbConn.nonquery(
                "DELETE FROM benutzerdefiniertenorm_dateiname WHERE DateinameID = " + DateinameID.ToString(),
                new Parameter[0]);
            dbConn.Commit();
        }
        catch (Exception ex)
        {
            // Undoes whichever of the four deletes already ran, so a definition is either fully
            // removed or left whole, then passes the exception on.
            dbConn.Rollback();
            throw ex;
        }
    }

    public void Delete_Satz(int SatzID)
    {
        try
        {
            // Removes only the database row; the matching entry in Sätze stays until the list is
            // reloaded.
            dbConn.BeginTransaction();
            dbConn.nonquery("DELETE FROM benutzerdefiniertenorm_saetze WHERE SatzID = " + SatzID.ToString(),
                new Parameter[0]);
            dbConn.Commit();
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    public void Delete_Satztyp(int SatztypID)
    {
        try
        {
            dbConn.BeginTransaction();
            dbConn.nonquery("DELETE FROM benutzerdefiniertenorm_satztypen WHERE SatztypID = " + SatztypID.ToString(),
                new Parameter[0]);
            dbConn.Commit();
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    public void Delete_Verweis(int VerweisID)
    {
        try
        {
            dbConn.BeginTransaction();
            dbConn.nonquery("DELETE FROM benutzerdefiniertenorm_verweise WHERE VerweisID = " + VerweisID.ToString(),
                new Parameter[0]);
            dbConn.Commit();
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    public int Insert_Datei(Dateiname D)
    {
        try
        {
            // Returns the new row's ID as reported by InsertValues_ID; neither Dateinamen nor
            // dateinameID is changed, so the caller passes this ID to Lade_Datei to work with the
            // new definition.
            return dbConn.InsertValues_ID("benutzerdefiniertenorm_dateiname",
                new Parameter("aDateiname", D.Name),
                new Parameter("aTrennzeichen", D.Trennzeichen),
                new Parameter("bPreisformat", D.Preisformat),
                new Parameter("bRabattformat", D.Rabattformat),
                new Parameter("bSatztypen", D.Satztypen));
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    /// <summary>
    /// Same insert as the Dateiname overload, taking the five column values directly.
    /// </summary>
    public int Insert_Datei(string Name, char Trennzeichen, bool Preisformat, bool Rabattformat, bool Satztypen)
    {
        try
        {
            return dbConn.InsertValues_ID("benutzerdefiniertenorm_dateiname",
                new Parameter("aDateiname", Name),
                new Parameter("aTrennzeichen", Trennzeichen),
                new Parameter("bPreisformat", Preisformat),
                new Parameter("bRabattformat", Rabattformat),
                new Parameter("bSatztypen", Satztypen));
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    public int Insert_Satz(string Satz, bool Verwendet)
    {
        try
        {
            // The Verwendet argument is stored in the bVorkommen column, and the record is
            // attached to the loaded definition through dateinameID.
            return dbConn.InsertValues_ID("benutzerdefiniertenorm_saetze",
                new Parameter("bVorkommen", Verwendet),
                new Parameter("aSatz", Satz),
                new Parameter("DateinameID", dateinameID));
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    public int Insert_Satztyp(string Satztyp, string Information)
    {
        // An empty text is turned into null before it is written, so Insert_Satztyp("A", "")
        // stores aInformation as NULL, not as an empty string.
        if (Information == "") Information = null;
        try
        {
            return dbConn.InsertValues_ID("benutzerdefiniertenorm_satztypen",
                new Parameter("aSatztyp", Satztyp),
                new Parameter("aInformation", Information),
                new Parameter("DateinameID", dateinameID));
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    public int Insert_Verweis(string VerweisAuf)
    {
        try
        {
            // Attaches the new reference to the loaded definition and returns its ID.
            return dbConn.InsertValues_ID("benutzerdefiniertenorm_verweise",
                new Parameter("aVerweisAuf", VerweisAuf),
                new Parameter("DateinameID", dateinameID));
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    public void Lade_Datei(int DateinameID)
    {
        // Set first because all three loaders build their WHERE clause from dateinameID; each
        // loader clears its list before reading, so loading another ID replaces the lists rather
        // than appending to them.
        dateinameID = DateinameID;
        Lade_Sätze();
        Lade_Satztypen();
        Lade_Verweise();
    }

    private void Lade_Sätze()
    {
        Sätze.Clear();
        using (var reader =
               dbConn.getResultReaderEx(
                   "SELECT bs.SatzID, bs.bVorkommen,bs.aSatz FROM BenutzerdefinierteNorm_Saetze bs WHERE bs.DateinameID =" +
                   dateinameID.ToString(), new Parameter[0]))
        {
            // Each row becomes a DatenSatz of the record text, its bVorkommen flag and its SatzID.
            while (reader.Read())
                Sätze.Add(new DatenSatz(reader.GetString("aSatz"), reader.GetBoolean("bVorkommen"),
                    reader.GetInt32("SatzID")));
        }
    }

    private void Lade_Satztypen()
    {
        Satztypen.Clear();
        using (var reader =
               dbConn.getResultReaderEx(
                   "SELECT bs.SatztypID,bs.aSatztyp, bs.aInformation FROM BenutzerdefinierteNorm_Satztypen bs WHERE bs.DateinameID =" +
                   dateinameID.ToString(), new Parameter[0]))
        {
            // Each row becomes a DatenSatztyp of type, information text and SatztypID.
            while (reader.Read())
                Satztypen.Add(new DatenSatztyp(reader.GetString("aSatztyp"), reader.GetString("aInformation"),
                    reader.GetInt32("SatztypID")));
        }
    }

    private void Lade_Verweise()
    {
        Verweise.Clear();
        using (var reader =
               dbConn.getResultReaderEx(
                   "SELECT v.VerweisID,v.aVerweisAuf FROM BenutzerdefinierteNorm_Verweise v WHERE v.DateinameID =" +
                   dateinameID.ToString(), new Parameter[0]))
        {
            // Each row becomes a DatenVerweis of its target text and VerweisID.
            while (reader.Read())
                Verweise.Add(new DatenVerweis(reader.GetString("aVerweisAuf"), reader.GetInt32("VerweisID")));
        }
    }

    public void Update_Datei(Dateiname D)
    {
        try
        {
            // The row is chosen by dateinameID from the last Lade_Datei; D supplies only the five
            // column values, which are all overwritten.
            dbConn.UpdateValues("benutzerdefiniertenorm_dateiname",
                "DateinameID=" + dateinameID.ToString(),
                new Parameter("aDateiname", D.Name),
                new Parameter("aTrennzeichen", D.Trennzeichen),
                new Parameter("bPreisformat", D.Preisformat),
                new Parameter("bRabattformat", D.Rabattformat),
                new Parameter("bSatztypen", D.Satztypen));
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    public void Update_Datei(int DateinameID, string Name)
    {
        try
        {
            // Changes only the name of the definition with the given ID, independent of which
            // definition is loaded.
            dbConn.UpdateValues("benutzerdefiniertenorm_dateiname",
                "DateinameID=" + DateinameID.ToString(),
                new Parameter("aDateiname", Name));
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    public void Update_Datei(int DateinameID, bool Satztypen)
    {
        try
        {
            // Changes only the bSatztypen flag of the given definition.
            dbConn.UpdateValues("benutzerdefiniertenorm_dateiname",
                "DateinameID=" + DateinameID.ToString(),
                new Parameter("bSatztypen", Satztypen));
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    public void Update_Datei(int DateinameID, char Trennzeichen)
    {
        try
        {
            // Changes only the delimiter of the given definition.
            dbConn.UpdateValues("benutzerdefiniertenorm_dateiname",
                "DateinameID=" + DateinameID.ToString(),
                new Parameter("aTrennzeichen", Trennzeichen));
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    public void Update_Datei(int DateinameID, bool Preisformat, bool Rabattformat)
    {
        try
        {
            // Both format flags are written together in one update; the other columns keep their
            // values.
            dbConn.UpdateValues("benutzerdefiniertenorm_dateiname",
                "DateinameID=" + DateinameID.ToString(),
                new Parameter("bRabattformat", Rabattformat),
                new Parameter("bPreisformat", Preisformat));
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    public void Update_Satz(int SatzID, string Satz, bool Verwendet)
    {
        try
        {
            // Overwrites text and bVorkommen of the record with the given SatzID.
            dbConn.UpdateValues("benutzerdefiniertenorm_saetze",
                "SatzID=" + SatzID.ToString(),
                new Parameter("aSatz", Satz),
                new Parameter("bVorkommen", Verwendet));
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    public void Update_Satztyp(int SatztypID, string Satztyp, string Information)
    {
        // Same empty-to-null rule as Insert_Satztyp, so clearing the information in an edit stores
        // NULL.
        if (Information == "") Information = null;
        try
        {
            dbConn.UpdateValues("benutzerdefiniertenorm_satztypen",
                "SatztypID=" + SatztypID.ToString(),
                new Parameter("aSatztyp", Satztyp),
                new Parameter("aInformation", Information));
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    public void Update_Verweis(int VerweisID, string VerweisAuf)
    {
        try
        {
            // Changes only the target text of the reference with the given VerweisID.
            dbConn.UpdateValues("benutzerdefiniertenorm_verweise",
                "VerweisID=" + VerweisID.ToString(),
                new Parameter("aVerweisAuf", VerweisAuf));
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }
}
