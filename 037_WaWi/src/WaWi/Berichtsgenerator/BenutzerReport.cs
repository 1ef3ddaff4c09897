/*
 * Represents a user-defined report stored as one database row, plus its table joins and filter
 * conditions held in separate tables. LoadFields reads the row and unpacks a bit-packed
 * eZugriffsflag value into the access right and three switches. GetSaveFields first saves the
 * multilingual texts and then packs those values back. The copy constructor runs inside one
 * transaction: it saves the new report to obtain an ID, clones the original's join and filter rows
 * under that ID, and then repoints their internal references by alias. Joins and filter conditions
 * are loaded on first access and then cached.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Dal.Schema;

namespace WaWi.Berichtsgenerator;

public class BenutzerReport : ZephirLockableDatenklasse
{
    /// <summary>
    /// In-memory flag only: it is not among the saved fields, and Reset clears it.
    /// </summary>
    public bool Gedruckt;
    private string bemerkungen = "";
    private int bemerkungID;
    private MehrsprachenText bemerkungenSprachvarianten;
    /// <summary>
    /// Translated once, when the instance is created, so a new report starts with a default name in
    /// the current user's language.
    /// </summary>
    private string bezeichnung = Sprachtools.Translate("Neuer Bericht");
    private int bezeichnungID;
    private MehrsprachenText bezeichnungSprachvarianten;

    private FilterConditionCollection bedingungen;

    private bool datensätzeEinschränken;
    private bool eindeutigeDatensätze;

    private User erstelltVon;
    private int formularID;
    private WindowsControlLibrary.Berichtsgenerator.Modul modul;
    /// <summary>
    /// These access values occupy the two lowest bits of eZugriffsflag, and LoadFields recovers
    /// them with the mask 3.
    /// </summary>
    public static int PRIVAT = 1;
    public static int ÖFFENTLICH = 0;
    public static int ÖFFENTLICH_NUR_LESEN = 2;
    private bool reportDefDrucken;
    private TableJoinCollection tableJoins;
    private int zugriffsrecht;

    public BenutzerReport(int ID) : base(ID)
    {
    }

    /// <summary>
    /// Creates a new, unsaved report that is private and owned by the current user.
    /// </summary>
    public BenutzerReport(WindowsControlLibrary.Berichtsgenerator.Modul Modul)
    {
        modul = Modul;
        erstelltVon = User.Current;
        zugriffsrecht = PRIVAT;
    }

    public BenutzerReport(BenutzerReport Original)
    {
        // Set to true only after Commit, so any exception before that point makes the finally
        // block roll back every row written here.
        var bErfolg = false;
        try
        {
            User.Current.Datenbankverbindung.BeginTransaction();
            modul = Original.Modul;
            Bezeichnung = Original.Bezeichnung;
            Bemerkungen = Original.Bemerkungen;
            formularID = Original.FormularID;

            erstelltVon = User.Current;
            zugriffsrecht = Original.zugriffsrecht;
            eindeutigeDatensätze = Original.eindeutigeDatensätze;
            datensätzeEinschränken = Original.datensätzeEinschränken;
            reportDefDrucken = Original.reportDefDrucken;
            // The original's text records are duplicated rather than shared, because DeleteImpl
            // deletes the text records and would otherwise remove the original's texts as well.
            if (DatensatzToolkit.IsValidID(Original.bezeichnungID))
            {
                bezeichnungID =
                    MehrsprachenText.Duplicate(User.Current.Datenbankverbindung, Original.bezeichnungID);
                bezeichnungSprachvarianten = new MehrsprachenText(User.Current, bezeichnungID);
            }

            if (DatensatzToolkit.IsValidID(Original.bemerkungID))
            {
                bemerkungID = MehrsprachenText.Duplicate(User.Current.Datenbankverbindung,
                    Original.bemerkungID);
                bemerkungenSprachvarianten = new MehrsprachenText(User.Current, bemerkungID);
            }

            // Must come before the row copies: the copied join and filter rows receive this
            // report's ID, which exists only after saving.
            Save();

            #region Join-Tabelle kopieren

            var TBenutzerReportID = Tables.Tablejoin.BenutzerReportID;
            var TableName = Tables.Tablejoin.TableName;
            var WhereExpression = TBenutzerReportID == Original.ID;
            // Copies every join row of the original; the BenutzerReportID parameter gives each
            // copy the new report's ID.
            User.Current.Datenbankverbindung.InsertSelect(TableName, TableName,
                WhereExpression.ExpressionString,
                new Parameter(TBenutzerReportID.ColumnName, ID),
                new Parameter(Tables.Tablejoin.aAlias.ColumnName, null),
                new Parameter(Tables.Tablejoin.eJoinType.ColumnName, null),
                new Parameter(Tables.Tablejoin.JoinColumnID.ColumnName, null),
                new Parameter(Tables.Tablejoin.JoinTableID.ColumnName, null),
                new Parameter(Tables.Tablejoin.TabelleID.ColumnName, null));

            #endregion Join-Tabelle kopieren

            #region Suchbedingungen kopieren

            var TFiltercondition = Tables.Filtercondition;
            TBenutzerReportID = TFiltercondition.BenutzerReportID;
            TableName = TFiltercondition.TableName;
            WhereExpression = TBenutzerReportID == Original.ID;

            User.Current.Datenbankverbindung.InsertSelect(TableName, TableName, WhereExpression.ExpressionString,
                new Parameter(TBenutzerReportID.ColumnName, ID),
                new Parameter(TFiltercondition.aAnzeigeWert1.ColumnName, null),
                new Parameter(TFiltercondition.aAnzeigeWert2.ColumnName, null),
                new Parameter(TFiltercondition.aWert1.ColumnName, null),
                new Parameter(TFiltercondition.aWert2.ColumnName, null),
                new Parameter(TFiltercondition.eConditionType.ColumnName, null),
                new Parameter(TFiltercondition.FieldID.ColumnName, null),
                new Parameter(TFiltercondition.TableID.ColumnName, null));

            #endregion Suchbedingungen kopieren

            // The copied join rows still point through JoinTableID at the original's rows. This
            // update finds the old target (tj2) and the new row with the same alias under this
            // report (tj3), then repoints the reference. For example, original alias "a" has ID 10
            // and its copy has ID 25, so JoinTableID 10 becomes 25. This relies on each alias
            // occurring once per report.
            User.Current.Datenbankverbindung.nonquery(
                "UPDATE tablejoin tj " +
                "JOIN tablejoin tj2 on tj2.TableJoinID=tj.JoinTableID " +
                "JOIN tablejoin tj3 on tj3.aAlias=tj2.aAlias" +
                " AND tj3.BenutzerReportID=" + ID +
                " SET tj.JoinTableID=tj3.TableJoinID " +
                "WHERE tj.BenutzerReportID=" + ID);

            // Same remapping for the copied filter conditions' tableID. It must run after the join
            // copy, because it looks up the new join rows by alias.
            User.Current.Datenbankverbindung.nonquery(
                "UPDATE filtercondition cond " +
                "JOIN tablejoin tj2 on tj2.TableJoinID=cond.tableID " +
                "JOIN tablejoin tj3 on tj3.aAlias=tj2.aAlias" +
                " AND tj3.BenutzerReportID=" + ID +
                " SET cond.tableID=tj3.TableJoinID " +
                "WHERE cond.BenutzerReportID=" + ID);

            User.Current.Datenbankverbindung.Commit();

            bErfolg = true;
        }
        finally
        {
            if (!bErfolg) User.Current.Datenbankverbindung.Rollback();
        }
    }

    /// <summary>
    /// Loaded from the database on first access and then cached for the life of the instance; later
    /// database changes are not picked up.
    /// </summary>
    public TableJoinCollection TableJoins
    {
        get
        {
            if (tableJoins == null)
                tableJoins = new TableJoinCollection(TableJoin.GetJoinsFürBericht(this));
            return tableJoins;
        }
    }

    public WindowsControlLibrary.Berichtsgenerator.Modul Modul
    {
        get { return modul; }
        set { modul = value; }
    }

    public FilterConditionCollection Suchbedingungen
    {
        get
        {
            if (bedingungen == null)
                bedingungen = new FilterConditionCollection(FilterCondition.GetFilterConditions(this));
            return bedingungen;
        }
    }

    public User ErstelltVon
    {
        get { return erstelltVon; }
        set { erstelltVon = value; }
    }

    public MehrsprachenText BezeichnungSprachvarianten
    {
        get
        {
            // The text object is built lazily and only for a non-zero ID, so a report without
            // stored variants returns null here.
            if (bezeichnungSprachvarianten == null && bezeichnungID != 0)
                bezeichnungSprachvarianten = new MehrsprachenText(User.Current, bezeichnungID);
            return bezeichnungSprachvarianten;
        }
        set { bezeichnungSprachvarianten = value; }
    }

    public MehrsprachenText BemerkungenSprachvarianten
    {
        get
        {
            if (bemerkungenSprachvarianten == null && bemerkungID != 0)
                bemerkungenSprachvarianten = new MehrsprachenText(User.Current, bemerkungID);
            return bemerkungenSprachvarianten;
        }
        set { bemerkungenSprachvarianten = value; }
    }

    public bool DatensätzeEinschränken
    {
        get { return datensätzeEinschränken; }
        set { datensätzeEinschränken = value; }
    }

    public bool EindeutigeDatensätze
    {
        get { return eindeutigeDatensätze; }
        set { eindeutigeDatensätze = value; }
    }

    public bool ReportdefinitionDrucken
    {
        get { return reportDefDrucken; }
        set { reportDefDrucken = value; }
    }

    public int BemerkungID
    {
        get { return bemerkungID; }
        set { bemerkungID = value; }
    }

    public int BezeichnungID
    {
        get { return bezeichnungID; }
        set { bezeichnungID = value; }
    }

    public int FormularID
    {
        get { return formularID; }
        set { formularID = value; }
    }

    public int Zugriffsrecht
    {
        get { return zugriffsrecht; }
        set { zugriffsrecht = value; }
    }

    public string Bemerkungen
    {
        get { return bemerkungen; }
        set { bemerkungen = value; }
    }

    /// <summary>
    /// Returns the comment in the user's base language, converted from RTF to plain text. It falls
    /// back to Bemerkungen when no variants exist, no text matches that language, or the converted
    /// text is empty. For example, a matching text with empty RTF and Bemerkungen "Monatsliste"
    /// yields "Monatsliste".
    /// </summary>
    public string BemerkungenÜbersetzt
    {
        get
        {
            var s = "";
            if (BemerkungenSprachvarianten != null)
            {
                var gefunden = false;
                foreach (var t in BemerkungenSprachvarianten.Texte)
                    if (t.SprachID == User.Current.Sprache.BasisSprachID)
                    {
                        s = Converter.ConvertRtfToText(t.Rtf);
                        if (string.IsNullOrEmpty(s) && !string.IsNullOrEmpty(Bemerkungen)) s = Bemerkungen;
                        gefunden = true;
                        break;
                    }

                if (!gefunden) s = Bemerkungen;
            }
            else
            {
                s = Bemerkungen;
            }

            return s;
        }
    }

    public string Bezeichnung
    {
        get { return bezeichnung; }
        set { bezeichnung = value; }
    }

    /// <summary>
    /// Same lookup and fallback as BemerkungenÜbersetzt, applied to the name.
    /// </summary>
    public string BezeichnungÜbersetzt
    {
        get
        {
            var s = "";
            if (BezeichnungSprachvarianten != null)
            {
                var gefunden = false;
                foreach (var t in BezeichnungSprachvarianten.Texte)
                    if (t.SprachID == User.Current.Sprache.BasisSprachID)
                    {
                        s = Converter.ConvertRtfToText(t.Rtf);
                        if (string.IsNullOrEmpty(s) && !string.IsNullOrEmpty(Bezeichnung)) s = Bezeichnung;
                        gefunden = true;
                        break;
                    }

                if (!gefunden) s = Bezeichnung;
            }
            else
            {
                s = Bezeichnung;
            }

            return s;
        }
    }

    protected override void CreateEntityParameter(EntityParams Parms)
    {
        Parms.Tabelle = Tables.Benutzerreport;
        Parms.EntityBezeichnung = "Benutzerreport";
        Parms.EntityGeschlecht = Geschlecht.Kein;
    }

    protected override void DeleteImpl()
    {
        // Always takes index 0 and removes it from the cached collection after deleting it, so the
        // loop ends when the collection is empty. Conditions are removed before the report row
        // itself.
        while (Suchbedingungen.Count > 0)
        {
            Suchbedingungen[0].Delete();
            Suchbedingungen.Remove(Suchbedingungen[0]);
        }

        base.DeleteImpl();

        // The text records are deleted after the report row.
        if (BezeichnungSprachvarianten != null) BezeichnungSprachvarianten.Delete();
        if (BemerkungenSprachvarianten != null) BemerkungenSprachvarianten.Delete();
    }

    protected override Parameter[] GetSaveFields()
    {
        // Ensures an owner exists so that the UserID parameter below can read erstelltVon.ID.
        if (erstelltVon == null) erstelltVon = User.Current;
        // The text objects are saved before they are passed as the aBezeichnungSpracheID and
        // aBemerkungenSpracheID parameters.
        if (BezeichnungSprachvarianten != null)
            BezeichnungSprachvarianten.Save();

        if (BemerkungenSprachvarianten != null)
            BemerkungenSprachvarianten.Save();

        // eZugriffsflag packs the access right into bits 0–1 and adds 4 for unique records, 8 for
        // restricted records and 16 for printing the definition. For example, ÖFFENTLICH_NUR_LESEN
        // (2) with unique records and definition printing gives 2+4+16=22. Zugriffsrecht must stay
        // within 0–3, or it spills into the flag bits.
        return new Parameter[]
        {
            new("aBezeichnung", bezeichnung),
            new("aBemerkungen", bemerkungen),
            new("aBezeichnungSpracheID", BezeichnungSprachvarianten),
            new("aBemerkungenSpracheID", BemerkungenSprachvarianten),
            new("ModulID", modul),
            new("FormularID", DB_Connection.NullsafeInt(formularID)),
            new("UserID", DB_Connection.NullsafeInt(erstelltVon.ID)),
            new("eZugriffsflag",
                zugriffsrecht + (eindeutigeDatensätze ? 4 : 0) + (datensätzeEinschränken ? 8 : 0) +
                (reportDefDrucken ? 16 : 0))
        };
    }

    protected override void LoadFields(IDataReaderEx RD)
    {
        bezeichnung = RD.GetString("aBezeichnung");
        bemerkungen = RD.GetString("aBemerkungen");
        modul = WindowsControlLibrary.Berichtsgenerator.Modul.GetByID(RD.GetInt32("ModulID"));
        formularID = RD.GetNullsafeInt("FormularID");
        bemerkungID = RD.GetNullsafeInt("aBemerkungenSpracheID");
        bezeichnungID = RD.GetNullsafeInt("aBezeichnungSpracheID");
        // Reverses the packing: for 22, 22&3=2, 22&4=4 (true), 22&8=0 (false), 22&16=16 (true).
        var i = RD.GetInt32("eZugriffsflag");
        zugriffsrecht = i & 3;
        eindeutigeDatensätze = (i & 4) == 4;
        datensätzeEinschränken = (i & 8) == 8;
        reportDefDrucken = (i & 16) == 16;
        // If the owner is the current user, that existing object is reused. Otherwise a User is
        // loaded, and a failure to load it is ignored, leaving erstelltVon at its previous value.
        // An ID of 0 also leaves it unchanged, and GetSaveFields later substitutes the current
        // user for a null owner.
        var nUserID = RD.GetNullsafeInt("UserID");
        if (nUserID == User.Current.ID)
        {
            erstelltVon = User.Current;
        }
        else if (nUserID != 0)
        {
            try
            {
                erstelltVon = new User(User.Current, RD.GetNullsafeInt("UserID"));
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Changes in-memory state only: it clears the printed flag and reactivates every filter
    /// condition, loading the conditions first if they have not been loaded yet.
    /// </summary>
    public void Reset()
    {
        Gedruckt = false;
        foreach (FilterCondition cond in Suchbedingungen)
        {
            cond.Aktiv = true;
        }
    }
}
