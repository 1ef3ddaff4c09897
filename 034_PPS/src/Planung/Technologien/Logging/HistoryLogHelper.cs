/*
 * Gathers the pending changes of one record and writes them to the history log when Save is
 * called. AddEntry keeps at most one copy of an identical entry and, by default, drops pairs whose
 * old and new texts match. AendereNummer keeps the old number, so every saved message is prefixed
 * with the number the record had before the change. Save writes one message per entry for an
 * existing record, or a single creation message for a new one, and then clears all pending state
 * through Reject. While Enabled is false, AddEntry and AendereNummer ignore their calls, but Save
 * still runs.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Betriebsmittel;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Logging;

public class HistoryLogHelper
{
    private List<HistoryCheckEntry> historyCheckEntries;

    private IDatensatz logDatensatz;

    private HistoryTables histTable;

    private bool enabled;

    private string alteNummer;

    private bool nummerGeaendert;

    public bool Enabled
    {
        get
        {
            return enabled;
        }
        set
        {
            enabled = value;
        }
    }

    public HistoryLogHelper(IDatensatz logDatensatz, HistoryTables histTable)
    {
        historyCheckEntries = new List<HistoryCheckEntry>();
        this.logDatensatz = logDatensatz;
        this.histTable = histTable;
        enabled = true;
    }

    public void AendereNummer(string alteNummer, string neueNummer)
    {
        // Leaves when the numbers are equal or logging is disabled.
        if (!(alteNummer != neueNummer) || !enabled)
        {
            return;
        }
        this.alteNummer = alteNummer;
        nummerGeaendert = true;
        // Because str1 is empty, the check in AddEntry keeps this entry unless the new number is
        // empty too.
        AddEntry(new HistoryCheckEntry("", neueNummer, PPS.Konstanten.Konstanten.NUMMER_PROPNAME));
    }

    public void Save()
    {
        if (!logDatensatz.IsNew)
        {
            foreach (HistoryCheckEntry historyCheckEntry in historyCheckEntries)
            {
                // Only the new value str2 goes into the message; str1 serves just for duplicate
                // and no-change checks.
                History.SaveLogInfo(BuildPraefixString() + "'" + historyCheckEntry.filterString + "' " + Sprachtools.Translate("wurde geändert") + ": " + historyCheckEntry.str2, logDatensatz, histTable);
            }
        }
        else
        {
            LogCreation();
        }
        // Clearing after writing keeps a later Save from logging the same entries again and brings
        // the prefix back to the current number.
        Reject();
    }

    private void LogCreation()
    {
        History.SaveLogInfo(BuildPraefixString() + PPS.Konstanten.Konstanten.NEU_PROPNAME, logDatensatz, histTable);
    }

    public void Delete()
    {
        try
        {
            WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
            // Deletes only the current user's log rows for this record and table. Single quotes in
            // the user name are doubled to fit inside the SQL literal.
            WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.DeleteMultipleRows("LoggingTabelle", "aUsername='" + (WindowsControlLibrary.Benutzerverwaltung.User.Current.VollName ?? "").Replace("'", "''") + "' and DatenSatzID=" + ((IDatabaseRow)logDatensatz).ID + " and tabellenID=" + histTable.ID);
            WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
        }
        catch (Exception)
        {
            // The error is not passed on, so the caller cannot tell whether the rows were deleted.
            WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
            return;
        }
    }

    public void Reject()
    {
        historyCheckEntries.Clear();
        nummerGeaendert = false;
    }

    public void AddEntry(HistoryCheckEntry entry, bool pruefen)
    {
        if (!enabled)
        {
            return;
        }
        if (pruefen)
        {
            // An earlier identical entry is removed first, and the new one is added only if its
            // values differ. For example, "5" to "5" leaves no entry at all.
            historyCheckEntries.RemoveAll((HistoryCheckEntry historyCheckEntry) => historyCheckEntry.str1 == entry.str1 && historyCheckEntry.str2 == entry.str2 && historyCheckEntry.filterString == entry.filterString);
            if (entry.str1 != entry.str2)
            {
                historyCheckEntries.Add(entry);
            }
        }
        else
        {
            // Without the check, an entry whose old and new texts match is still recorded.
            historyCheckEntries.RemoveAll((HistoryCheckEntry historyCheckEntry2) => historyCheckEntry2.str1 == entry.str1 && historyCheckEntry2.str2 == entry.str2 && historyCheckEntry2.filterString == entry.filterString);
            historyCheckEntries.Add(entry);
        }
    }

    public void AddEntry(HistoryCheckEntry entry)
    {
        AddEntry(entry, pruefen: true);
    }

    private string BuildPraefixString()
    {
        // logDatensatz must be an AbstractDetaildatensatz here, or the cast fails.
        string text = (nummerGeaendert ? alteNummer : ((AbstractDetaildatensatz)logDatensatz).Nummer);
        string text2 = ((AbstractDetaildatensatz)logDatensatz).Bezeichnung;
        return Sprachtools.Translate("[ Nr. {0}, {1} ] ", text, text2);
    }
}
