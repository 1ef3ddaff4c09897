/*
 * Describes one change to a record, with its old and new value, field, number, designation and
 * reason, and writes it with History.SaveLogInfo. Save turns the values into text, picks the
 * reason text from LogReason, and then calls one of four SaveLogInfo overloads depending on
 * CopyFrom and SaveNrBez. Any exception thrown while saving is caught and dropped.
 */
using System;
using DatabaseLibrary.Base;
using PPS.Betriebsmittel;
using PPS.Planung.Technologien.Logging;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Logging;

public class HistoryObjekt
{
    public IDatensatz Datensatz;

    private DateTime aenderDate;

    public object OldValue;

    public object NewValue;

    public string Feldname;

    public string Nummer;

    public string Bezeichnung;

    public HistoryTables Tabelle;

    public LogReason LogReason;

    public bool SaveNrBez = true;

    public string CopyFrom = "";

    public string UserName;

    public DateTime DatumÄnderung
    {
        get
        {
            return aenderDate;
        }
        set
        {
            aenderDate = value;
        }
    }

    public HistoryObjekt(IDatensatz ds, HistoryTables table)
    {
        Tabelle = table;
        Datensatz = ds;
    }

    public void Save()
    {
        // Without a record nothing is logged.
        if (Datensatz == null)
        {
            return;
        }
        string text = "";
        string text2 = "";
        string text3 = "";
        if (OldValue != null)
        {
            text = OldValue.ToString();
        }
        if (NewValue != null)
        {
            text2 = NewValue.ToString();
        }
        if (LogReason == LogReason.wurdeAngelegt)
        {
            text3 = Sprachtools.Translate(" wurde angelegt");
        }
        else if (LogReason == LogReason.wurdeGelöscht)
        {
            text3 = Sprachtools.Translate(" wurde gelöscht");
        }
        else
        {
            // Any reason other than created or deleted is logged as a change.
            text3 = Sprachtools.Translate(" wurde verändert");
        }
        try
        {
            if (CopyFrom == "")
            {
                if (SaveNrBez)
                {
                    History.SaveLogInfo(text, text2, text3, Nummer, Bezeichnung, Feldname, Datensatz, Tabelle);
                }
                else
                {
                    // With SaveNrBez false, number and designation are passed as empty strings.
                    History.SaveLogInfo(text, text2, text3, "", "", Feldname, Datensatz, Tabelle);
                }
                // This path writes no copy source, so CopyFrom is left untouched.
                return;
            }
            if (SaveNrBez)
            {
                History.SaveLogInfo(text, text2, text3, Nummer, Bezeichnung, Feldname, Datensatz, Tabelle, CopyFrom);
            }
            else
            {
                History.SaveLogInfo(text, text2, text3, "", "", Feldname, Datensatz, Tabelle, CopyFrom);
            }
            // Resetting CopyFrom keeps a later Save on the same object from logging the copy
            // source again.
            CopyFrom = "";
        }
        catch (Exception)
        {
        }
    }
}
