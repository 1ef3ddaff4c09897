/*
 * Holds the report settings as a single database row in the AuswertungEinrichtung table, mirrored
 * into public flag fields, and shares one instance across the process through GetEinrichtung. The
 * constructor loads the row, or creates it with default values when it is missing, and then sets
 * up the row lock. To edit, callers call QueryEditmode, which takes the lock and reloads the
 * stored values. They then change the fields, call SetModified, and finish with Save or Reject,
 * followed by LeaveEditmode.
 */
using WindowsControlLibrary;
using System;
using System.Data;
using System.Diagnostics;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DataRowLocker = WindowsControlLibrary.DataRowLocker;

namespace AuswertungModul;

public class AuswertungEinrichtung : IDatensatz
{
    /// <summary>
    /// The shared instance, created on the first GetEinrichtung call and returned by every later
    /// call.
    /// </summary>
    private static AuswertungEinrichtung? einrichtung;
    private readonly DB_Connection? dbConn;
    private readonly User? user;
    /// <summary>
    /// Assigned at the end of every Load; the members that dereference it with ! rely on the
    /// constructor having run Load.
    /// </summary>
    private DataRowLocker? rowVersionInfo;
    public AuswertungsArt? AuswertungsArt;
    public AuswertungsBereich? AuswertungsBereich;
    public bool Bilanz;
    public bool Buchungsjournal;
    public bool BWA;
    public bool Deckblatt;
    public bool Druckdatum;
    public bool Druckzeit;
    public bool FortlaufendeNummern;
    public bool GuV;
    /// <summary>
    /// Assigned only when Load inserts a row; reading, saving and locking all use the ID property
    /// instead.
    /// </summary>
    private int id;
    public bool Kontennachweis;
    public bool KstKtr;

    public bool Kumuliert;
    private bool modified;
    public bool NullKonten;
    public bool NullUnterdrücken;
    public bool OPListe;
    public bool Personenkonten;
    public bool Schlussbemerkung;
    public bool SeiteJeFirma;
    public bool SeiteJeKonto;
    public bool SortiertBelegdatumK;
    public bool SortiertBelegdatumOP;
    public bool SortiertKontenBezK;
    public bool SortiertKontenBezOP;
    public bool SortiertKontenNrK;
    public bool SortiertKontenNrOP;
    public bool SummenSaldenListe;
    public bool UStVA;

    /// <summary>
    /// The connection is taken from the user before Load, because Load and Save both read dbConn.
    /// </summary>
    private AuswertungEinrichtung(User User)
    {
        user = User;
        dbConn = user.Datenbankverbindung;

        Load();
    }
    /// <summary>
    /// This property has no setter and is never assigned, so it stays false.
    /// </summary>
    public bool Deleted { get; }

    public bool Editiermodus => rowVersionInfo!.Editiermodus;

    public bool IsNew => false;

    public bool Modified => modified;

    /// <summary>
    /// A fixed key: every read, update and lock targets the row whose key is 1.
    /// </summary>
    public int ID => 1;

    private DataRowLocker CreateRowVersionInfo()
    {
        return new DataRowLocker(user!, "WaWiEinrichtung", "WaWiEinrichtungID", ID);
    }

    public void Delete()
    {
        // Deleting the settings row is not supported, so this method throws on every call.
        throw new ZephirIllegalOperationException();
    }

    public void LeaveEditmode()
    {
        rowVersionInfo!.LeaveEditmode();
    }

    /// <summary>
    /// Each b-prefixed column fills the flag with the matching name, for example bNullUnterdruecken
    /// into NullUnterdrücken. The two e-prefixed integer columns are resolved through GetByID.
    /// </summary>
    private void Load()
    {
        using (var dr = dbConn!.getResultReaderEx("select * from AuswertungEinrichtung where AuswertungEinrichtungID=" + ID))
        {
            // Read returns false when no row has key 1, so the else branch creates the row
            // instead.
            if (dr.Read())
            {
                Druckdatum = dr.GetBoolean("bDruckdatum");
                Druckzeit = dr.GetBoolean("bDruckzeit");
                NullUnterdrücken = dr.GetBoolean("bNullUnterdruecken");
                FortlaufendeNummern = dr.GetBoolean("bFortlaufendeNummern");
                Buchungsjournal = dr.GetBoolean("bBuchungsjournal");
                SummenSaldenListe = dr.GetBoolean("bSummenSaldenListe");
                OPListe = dr.GetBoolean("bOPListe");
                BWA = dr.GetBoolean("bBWA");
                UStVA = dr.GetBoolean("bUStVA");
                Deckblatt = dr.GetBoolean("bDeckblatt");
                Schlussbemerkung = dr.GetBoolean("bSchlussbemerkung");
                Personenkonten = dr.GetBoolean("bPersonenkonten");
                Kontennachweis = dr.GetBoolean("bKontennachweis");
                Bilanz = dr.GetBoolean("bBilanz");
                GuV = dr.GetBoolean("bGuV");
                KstKtr = dr.GetBoolean("bKstKtr");
                Kumuliert = dr.GetBoolean("bKumuliert");
                NullKonten = dr.GetBoolean("bNullKonten");
                SeiteJeKonto = dr.GetBoolean("bSeiteJeKonto");
                SortiertBelegdatumK = dr.GetBoolean("bSortiertBelegdatumK");
                SortiertKontenNrK = dr.GetBoolean("bSortiertKontenNrK");
                SortiertKontenBezK = dr.GetBoolean("bSortiertKontenBezK");
                SeiteJeFirma = dr.GetBoolean("bSeiteJeFirma");
                SortiertBelegdatumOP = dr.GetBoolean("bSortiertBelegdatumOP");
                SortiertKontenNrOP = dr.GetBoolean("bSortiertKontenNrOP");
                SortiertKontenBezOP = dr.GetBoolean("bSortiertKontenBezOP");
                AuswertungsArt = AuswertungsArt.GetByID(dr.GetInt32("eAuswertungsArt"));
                AuswertungsBereich = AuswertungsBereich.GetByID(dr.GetInt32("eAuswertungsBereich"));
            }
            else
            {
                // The new row gets all flags false and both enums resolved from ID 0. Save then
                // writes these values with a condition on the key.
                id = dbConn.InsertValues_ID("AuswertungEinrichtung");
                AuswertungsArt = AuswertungsArt.GetByID(0);
                AuswertungsBereich = AuswertungsBereich.GetByID(0);
                Save();
            }
        }

        // Runs after either branch, so a locker exists whether the row was read or inserted.
        rowVersionInfo = CreateRowVersionInfo();
    }

    /// <summary>
    /// Returns true only when the lock grants edit mode, and then reloads every field so editing
    /// starts from the stored values. An EditmodeFailedException, which carries the user holding
    /// the lock, is rethrown as an ApplicationException whose translated message names that user.
    /// </summary>
    public bool QueryEditmode()
    {
        try
        {
            if (rowVersionInfo!.QueryEditmode())
            {
                Load();
                return true;
            }

            return false;
        }
        catch (EditmodeFailedException ex)
        {
            throw new ApplicationException(
                Sprachtools.Translate("Die Einkauf-Einrichtung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird",
                    ex.User.VollName));
        }
    }

    public void Reject()
    {
        // Only the flag is cleared; changed field values stay in memory until the next Load.
        modified = false;
    }

    /// <summary>
    /// Writes all 28 values in one call, matched on the key. The modified flag is cleared only
    /// after a successful write. On failure, the message and stack trace go to debug output, the
    /// exception propagates, and the flag stays unchanged.
    /// </summary>
    public void Save()
    {
        try
        {
            dbConn!.UpdateValues("AuswertungEinrichtung", "AuswertungEinrichtungID=" + ID,
                new Parameter("bDruckdatum", Druckdatum),
                new Parameter("bDruckzeit", Druckzeit),
                new Parameter("bNullUnterdruecken", NullUnterdrücken),
                new Parameter("bFortlaufendeNummern", FortlaufendeNummern),
                new Parameter("bBuchungsjournal", Buchungsjournal),
                new Parameter("bSummenSaldenListe", SummenSaldenListe),
                new Parameter("bOPListe", OPListe),
                new Parameter("bBWA", BWA),
                new Parameter("bUStVA", UStVA),
                new Parameter("bDeckblatt", Deckblatt),
                new Parameter("bSchlussbemerkung", Schlussbemerkung),
                new Parameter("bPersonenkonten", Personenkonten),
                new Parameter("bKontennachweis", Kontennachweis),
                new Parameter("bBilanz", Bilanz),
                new Parameter("bGuV", GuV),
                new Parameter("bKstKtr", KstKtr),
                new Parameter("bKumuliert", Kumuliert),
                new Parameter("bNullKonten", NullKonten),
                new Parameter("bSeiteJeKonto", SeiteJeKonto),
                new Parameter("bSortiertBelegdatumK", SortiertBelegdatumK),
                new Parameter("bSortiertKontenNrK", SortiertKontenNrK),
                new Parameter("bSortiertKontenBezK", SortiertKontenBezK),
                new Parameter("bSeiteJeFirma", SeiteJeFirma),
                new Parameter("bSortiertBelegdatumOP", SortiertBelegdatumOP),
                new Parameter("bSortiertKontenNrOP", SortiertKontenNrOP),
                new Parameter("bSortiertKontenBezOP", SortiertKontenBezOP),
                new Parameter("eAuswertungsArt", AuswertungsArt),
                new Parameter("eAuswertungsBereich", AuswertungsBereich)
            );
            modified = false;
        }
        catch (Exception ex)
        {
            Debug.WriteLine(ex.Message + "\n" + ex.StackTrace);
            throw ex;
        }
    }

    /// <summary>
    /// The public fields do not track their own changes, so callers set this flag after editing
    /// them.
    /// </summary>
    public void SetModified()
    {
        modified = true;
    }

    /// <summary>
    /// Only the first call uses its argument to build and load the instance. Every later call
    /// returns that same object, still bound to the first user's connection.
    /// </summary>
    public static AuswertungEinrichtung? GetEinrichtung(User User)
    {
        if (einrichtung == null)
        {
            einrichtung = new AuswertungEinrichtung(User);
        }

        return einrichtung;
    }
}
