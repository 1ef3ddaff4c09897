/*
 * Saves one stored user report to an .xbr file. ExportReport wraps Export_Report and turns any
 * exception into -1, with its message in ExceptionMessage. Export_Report loads the report row and
 * asks the user for a file name. It then prepares the inherited DataSet and fills its header,
 * table, field, join and condition tables from queries keyed on the report ID. Join rows are
 * reordered so that each one follows the join it points to, and the whole DataSet is written with
 * its schema for XMLImport to read back.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Dal;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Dal;
using WindowsControlLibrary;

namespace Fenvito.Berichtsgenerator
{
    /// <summary>
    /// Klasse für den Export von gespeicherten Benutzerreports in XML-Dateien
    /// </summary>
    public class XMLExport : XML_Im_Ex_Port
    {
        /// <summary>
        /// Exportiert einen Benutzerreport aus der Datenbank der FENVITO.Avenue in eine XML-Datei
        /// </summary>
        /// <param name="Dbc">Datenbankverbindung</param>
        /// <param name="ReportTableID">BenutzerReportID des zu konvertierenden Reports</param>
        /// <returns>-1=Fehler, 0=Abbruch, 1=OK</returns>
        public int ExportReport(DB_Connection Dbc, int ReportTableID)
        {
            // Cleared on every call so that a message left over from an earlier failure is not
            // reported for this one.
            ExceptionMessage = "";
            try
            {
                return Export_Report(Dbc, ReportTableID);
            }
            catch (Exception err)
            {
                ExceptionMessage = err.Message;
            }
            // Reached only when Export_Report threw; the caught message stays in ExceptionMessage
            // for the caller.
            return -1;
        }

        private int Export_Report(DB_Connection Dbc, int ReportTableID)
        {
            FenvitoDataTable dt = new FenvitoDataTable(Dbc, "SELECT b.*, f.aName AS aFormularName FROM benutzerreport b LEFT JOIN formulare f ON f.FormularID=b.FormularID WHERE BenutzerReportID=" + ReportTableID);
            // An unknown report ID yields -1 while ExceptionMessage is still empty.
            if (dt.RowCount == 0) return -1;

            if (saveFileDlg == null) saveFileDlg = new SaveFileDialog();
            saveFileDlg.Title = "FENVITO Avenue-Report exportieren";
            string sfn = dt.GetString("aBezeichnung");
            // Colons and slashes become underscores before the general filename cleanup, so a
            // report named "A/B:C" is offered as "A_B_C".
            sfn = sfn.Replace(':', '_').Replace('\\', '_').Replace('/', '_');
            saveFileDlg.FileName = FileSupport.GetValidFilename(sfn, '_');
            saveFileDlg.Filter = "FENVITO Avenue-Report (*.xbr)|*.xbr";
            // Any dialog result other than OK counts as a cancel and returns 0 before anything is
            // queried or written.
            if (saveFileDlg.ShowDialog() != DialogResult.OK)
            {
                return 0;
            }

            // The DataSet is created with layout 1 on first use; later calls only empty its rows
            // and keep the existing tables.
            if (ds == null)
            {
                CreateDataTables(1);
            }
            else
            {
                ds.Clear();
            }

            // Datentabellen und -felder sammeln
            SelectQuery mySqlSelect = new SelectQuery();
            // Collects each distinct table that this report uses in a join or in a filter
            // condition; the left joins combined with the OR let a table qualify through just one
            // of the two.
            mySqlSelect.Distinct();
            mySqlSelect.Select(tbt.aTabellenName, tbt.TabelleID);
            mySqlSelect.From(tbt);
            mySqlSelect.LeftJoin(tjt, tjt.TabelleID == tbt.TabelleID);
            mySqlSelect.LeftJoin(fct, fct.TableID == tjt.TabelleID);
            mySqlSelect.Where(tjt.BenutzerReportID == ReportTableID | fct.BenutzerReportID == ReportTableID);
            mySqlSelect.OrderBy(tbt.TabelleID, DatabaseLibrary.Dal.SortOrder.Ascending);
            FenvitoDataTable tabellen = new FenvitoDataTable(Dbc, mySqlSelect.QueryString);
            // Fields come from two sources, those filtered on and those used as join columns;
            // UNION DISTINCT keeps a field used in both only once.
            FenvitoDataTable felder = new FenvitoDataTable(Dbc,
                "(SELECT d.* FROM datenbankfelder d JOIN filtercondition f ON f.FieldID=d.DatenbankfeldID WHERE f.BenutzerReportID=" + ReportTableID +
                ") UNION DISTINCT (SELECT d.* FROM datenbankfelder d JOIN tablejoin j ON d.DatenbankfeldID=j.JoinColumnID WHERE j.BenutzerReportID=" + ReportTableID +
                ") ORDER BY DatenbankfeldID");
            FenvitoDataTable joins = new FenvitoDataTable(Dbc, "SELECT j.* FROM tablejoin j WHERE BenutzerReportID=" + ReportTableID + " ORDER BY eJoinType,TableJoinID,JoinTableID");
            FenvitoDataTable conditions = new FenvitoDataTable(Dbc, "SELECT f.* FROM filtercondition f WHERE BenutzerReportID=" + ReportTableID);

            Version v = Assembly.GetExecutingAssembly().GetName().Version;
            string vStr = string.Format("{0}.{1}.{2:D2}.{3:D2}", v.Major, v.Minor, v.Build, v.Revision);

            dt.First();
            // The access flag byte is split into four booleans by its bits 1, 4, 8 and 16;
            // XMLImport adds the same bit values back up.
            dtHeader.Rows.Add(new object[] { 2, dt[brt.aBezeichnung.ColumnName],dt[brt.aBemerkungen.ColumnName],dt[brt.ModulID.ColumnName], 
                dt["aFormularName"], dt[brt.FormularID.ColumnName], vStr, true,
                (dt.GetByte(brt.eZugriffsflag.ColumnName) & 1) == 1, (dt.GetByte(brt.eZugriffsflag.ColumnName) & 4) == 4,
                (dt.GetByte(brt.eZugriffsflag.ColumnName) & 8) == 8, (dt.GetByte(brt.eZugriffsflag.ColumnName) & 16) == 16 });

            tabellen.First();
            while (tabellen.EOF == false)
            {
                dtTables.Rows.Add(new object[] { tabellen[tbt.aTabellenName.ColumnName], tabellen[tbt.TabelleID.ColumnName] });
                tabellen.Next();
            }
            felder.First();
            while (felder.EOF == false)
            {
                dtFields.Rows.Add(new object[] { felder[dft.aFeld.ColumnName], felder[dft.DatenbankfeldID.ColumnName], felder[dft.TabelleID.ColumnName], 
                    felder[dft.aBezeichnung.ColumnName], felder[dft.eTyp.ColumnName] });
                felder.Next();
            }
            int iPos, iRef;
            int ndxJoinTableID = joins.GetOrdinal(tjt.JoinTableID.ColumnName);
            // Each pass walks the joins. At the first join whose referenced join (JoinTableID)
            // stands later in the table, it re-adds that row through AddDataRow, deletes it at its
            // old position and starts a new pass. Example: join 5 points to join 7 and the order
            // is 5 then 7. Pass one moves 5 behind 7, and pass two finds no later reference and
            // stops. Passes are capped at 20, so references that never settle, such as a cycle,
            // leave the last order in place.
            for (int i = 0; i < 20; i++) // begrenzte Anzahl der Versuche, Join-Datensätze zu reorganisieren
            {
                bool complete = true;
                joins.First();
                while (joins.EOF == false)
                {
                    iPos = joins.Cursor;
                    iRef = joins.GetNullsafeInt(ndxJoinTableID);
                    // Zero means the join has no parent join, so no position check is needed.
                    if (iRef != 0)
                    {
                        if (joins.Locate("TableJoinID", iRef.ToString()))
                        {
                            if (joins.Cursor > iPos)
                            {   // Reihenfolge vertauschen
                                joins.MoveTo(iPos);
                                ZephirDataRow dr = joins.CurrentDataRow;
                                joins.AddDataRow(dr);
                                joins.DeleteRow(iPos);
                                complete = false;
                                break;
                            }
                        }
                        // Locate moves the cursor, so it is put back to the current row before
                        // Next continues the walk.
                        joins.MoveTo(iPos);
                    }
                    joins.Next();
                }
                if (complete) break;
            }
            joins.First();
            while (joins.EOF == false)
            {
                dtJoinTables.Rows.Add(new object[] { joins[tjt.TableJoinID.ColumnName], joins[tjt.TabelleID.ColumnName], joins[tjt.aAlias.ColumnName], 
                    joins.GetByte(tjt.eJoinType.ColumnName) ,joins[tjt.JoinTableID.ColumnName], joins[tjt.JoinColumnID.ColumnName] });
                joins.Next();
            }
            conditions.First();
            while (conditions.EOF == false)
            {
                // An empty second value is written as null for both the value and its display
                // text; XMLImport turns null back into an empty string.
                string wert2 = conditions.GetString(fct.aWert2.ColumnName);
                dtConditions.Rows.Add(new object[] { conditions[fct.TableID.ColumnName],  conditions[fct.FieldID.ColumnName], conditions[fct.eConditionType.ColumnName],
                    conditions[fct.aWert1.ColumnName], conditions[fct.aAnzeigeWert1.ColumnName],  wert2 == "" ? DBNull.Value : conditions[fct.aWert2.ColumnName],
                    wert2 == "" ? DBNull.Value : conditions[fct.aAnzeigeWert2.ColumnName] });
                conditions.Next();
            }
            try
            {
                string fn = saveFileDlg.FileName;
                // The extension is added when the chosen name lacks it, so "bericht" is saved as
                // "bericht.xbr".
                if (!fn.EndsWith(".xbr")) fn += ".xbr";
                // Writing the schema together with the data lets XMLImport read the Header table
                // from the same file before it builds its own layout.
                ds.WriteXml(fn, XmlWriteMode.WriteSchema);
                return 1;
            }
            catch (Exception err)
            {
                ExceptionMessage = err.Message;
                return -1;
            }
        }
    }
}
