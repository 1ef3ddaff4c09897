/*
 * Loads a report from an .xbr file written by XMLExport and stores it as a new report owned by the
 * current user. ImportReport wraps Import_Report and turns any exception into -1 with ReportID 0.
 * Import_Report first reads the Header table alone to learn the format version, builds the
 * matching layout and reads all data. It then maps the exported table and field IDs to local ones
 * by name. In one transaction it inserts the report row and the join rows, remaps the joins'
 * references to the new join and field IDs, and inserts every filter condition whose join and
 * field could be mapped; any error rolls everything back.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Dal;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using WindowsControlLibrary.Berichtsgenerator;

namespace Fenvito.Berichtsgenerator
{
    /// <summary>
    /// Klasse für den Import von gespeicherten Benutzerreports aus XML-Dateien
    /// </summary>
    public class XMLImport : XML_Im_Ex_Port
    {
        /// <summary>
        /// Importiert einen Report aus einer XML-Datei und speichert diese in der Datenbank der FENVITO.Avenue
        /// </summary>
        /// <param name="Dbc">Datenbankverbindung</param>
        /// <param name="ReportID">BenutzerReportID des eingetragenen Reports</param>
        /// <returns>-1=Fehler, 0=Abbruch, 1=OK</returns>
        public int ImportReport(DB_Connection Dbc, out int ReportID)
        {
            // Cleared first so that callers see only a message produced by this call.
            ExceptionMessage = "";
            try
            {
                return Import_Report(Dbc, out ReportID);
            }
            catch (Exception err)
            {
                // The out parameter has to be assigned on this path too; 0 tells the caller that
                // no report was created.
                ReportID = 0;
                ExceptionMessage = err.Message;
            }
            return -1;
        }

        /// <summary>
        /// Importiert einen Report aus einer XML-Datei und speichert diese in der Datenbank der FENVITO.Avenue
        /// </summary>
        /// <param name="Dbc">Datenbankverbindung</param>
        /// <param name="ReportID">BenutzerReportID des eingetragenen Reports</param>
        /// <returns>-1=Fehler, 0=Abbruch, 1=OK</returns>
        private int Import_Report(DB_Connection Dbc, out int ReportID)
        {
            // Set at once so that the cancel and error returns all report no created report.
            ReportID = 0;

            // The dialog is created once and then reused; its title and filter are set only at
            // creation.
            if (openFileDlg == null)
            {
                openFileDlg = new OpenFileDialog();
                openFileDlg.Title = "FENVITO Avenue-Report importieren";
                openFileDlg.Filter = "FENVITO Avenue-Report (*.xbr)|*.xbr";
            }

            if (openFileDlg.ShowDialog() != DialogResult.OK)
            {
                return 0;
            }

            // Tables.Clear empties a reused DataSet, so adding "Header" below does not collide
            // with the table from an earlier import.
            if (ds2 == null)
            {
                ds2 = new DataSet();
            }
            else
            {
                ds2.Tables.Clear();
            }
            DataTable dtHdr = ds2.Tables.Add("Header");

            // auslesen des Formatbezeichners, um die richtige Tabellendefinition auszulesen
            try
            {
                // Only the Header table is filled in this first read, so its FormatVersion is
                // known before the layout for the full read is chosen.
                dtHdr.ReadXml(openFileDlg.FileName);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                ExceptionMessage = e.Message;
                return -1;
            }
            // A file without a header row throws here, and ImportReport reports that as -1.
            int frmVersion = Convert.ToInt32(dtHdr.Rows[0]["FormatVersion"]);

            CreateDataTables(frmVersion);

            // dann Daten einlesen
            try
            {
                // IgnoreSchema reads the data into the layout just built by CreateDataTables
                // instead of using the schema stored in the file.
                ds.ReadXml(openFileDlg.FileName, XmlReadMode.IgnoreSchema);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message, "XBR_Import");
                ExceptionMessage = ex.Message;
                return -1;
            }

            DataTable dtHeader = ds.Tables["Header"];
            DataTable dtTables = ds.Tables["Tables"];
            // TID and FID are local helper columns that receive this database's TabelleID and
            // DatenbankfeldID for each exported row.
            dtTables.Columns.Add("TID", typeof(Int32));

            DataTable dtFields = ds.Tables["Fields"];
            dtFields.Columns.Add("FID",typeof(Int32));
            dtFields.Columns.Add("TID", typeof(Int32));

            DataTable dtJoinTables = ds.Tables["JoinTables"];
            DataTable dtConditions = ds.Tables["Conditions"];

            // Builds a quoted SQL list of the exported table names, doubling backslashes and
            // single quotes. The names Kunde and Art'X give ('Kunde','Art''X'), because the
            // trailing comma is overwritten with the closing parenthesis.
            StringBuilder sb = new StringBuilder("(");
            foreach (DataRow tabRow in dtTables.Rows)
            {
                sb.AppendFormat("'{0}',", tabRow["Name"].ToString().Replace("\\", "\\\\").Replace("'", "''"));
            }
            sb[sb.Length - 1] = ')';

            // Check, welche Tabellen/Felder federn gelassen werden müssen (eigentlich zu fest eingetragene nur ersetzbare Joins)
            FenvitoDataTable Tabellen = new FenvitoDataTable(Dbc, "SELECT TabelleID, aTabellenName FROM tabelle WHERE aTabellenName IN " + sb.ToString());
            int iTblID;
            {
                int missingCnt = 0;
                // Maps the TableID written by the export to the local TabelleID. Only tables found
                // by name are added, and a TableID repeated in the file makes Add throw.
                Dictionary<int, int> tblID = new Dictionary<int, int>(dtTables.Rows.Count);

                foreach (DataRow tRow in dtTables.Rows)
                {
                    if (Tabellen.Locate("aTabellenName", tRow["Name"].ToString()))
                    {
                        iTblID = Tabellen.GetInt32("TabelleID");
                        tRow["TID"] = iTblID;
                        tblID.Add((int)tRow["TableID"], iTblID);
                    }
                    else
                    {
                        // -1 marks a table name that is unknown in this database; joins on that
                        // table later receive -1 as their TabelleID.
                        tRow["TID"] = -1;
                    }
                }
                DataReaderEx feldLesen;
                {
                    int iFldID;
                    // Maps exported field IDs to local DatenbankfeldIDs. Fields of unmapped
                    // tables, and names not found in their local table, stay out of this map, so
                    // conditions and join columns that need them are skipped later.
                    Dictionary<int, int> fldID = new Dictionary<int, int>(dtFields.Rows.Count);

                    foreach (DataRow fRow in dtFields.Rows)
                    {
                        if (tblID.TryGetValue((int)fRow[dcFld_TblID], out iTblID))
                        {
                            // The field is looked up by name within the mapped local table, and
                            // only the first returned row is used.
                            feldLesen = Dbc.getResultReaderEx("SELECT DatenbankfeldID,TabelleID FROM datenbankfelder WHERE aFeld LIKE ? AND TabelleID=" + iTblID,
                                new Parameter("aFeld", fRow["Name"]));
                            try
                            {
                                if (feldLesen.Read() == true)
                                {
                                    fldID.Add((int)fRow[dcFld_FldID], feldLesen.GetInt32(0));
                                    fRow["FID"] = feldLesen.GetInt32(0);
                                    fRow["TID"] = feldLesen.GetInt32(1);
                                    // continue skips the missing count, while the finally block
                                    // still disposes the reader.
                                    continue;
                                }
                            }
                            finally
                            {
                                if (feldLesen != null) feldLesen.Dispose();
                            }
                        }
                        ++missingCnt;
                    }
                    if (missingCnt > 0)
                    {
                        foreach (DataRow fRow in dtFields.Rows)
                        {
                            if (fRow["FID"].Equals(DBNull.Value) || fRow["TID"].Equals(DBNull.Value))
                            {
                                ++missingCnt;
                            }
                        }
                    }

                    // Transaktion starten und Report eintragen
                    int Report;

                    try
                    {
                        // All inserts below run in one transaction, so a failure in any of them
                        // leaves no partial report behind.
                        Dbc.BeginTransaction();

                        DataRow rptHdr = dtHeader.Rows[0];
                        // Rebuilds the access flag byte from the four header booleans, using the
                        // bit values that XMLExport split off; PrivateFlag and LimitResults alone
                        // give 1 + 8 = 9.
                        int accFlag = 0;
                        if (Convert.ToBoolean(rptHdr["PrivateFlag"])) accFlag += 1;
                        if (Convert.ToBoolean(rptHdr["UniqueResults"])) accFlag += 4;
                        if (Convert.ToBoolean(rptHdr["LimitResults"])) accFlag += 8;
                        if (Convert.ToBoolean(rptHdr["BerichtDefinitionDrucken"])) accFlag += 16;

                        string reportComment = rptHdr["Comment"].ToString();
                        string frmName = rptHdr["FormName"].ToString();
                        int frmID = Convert.ToInt32(rptHdr["FormID"]);

                        // When the referenced form does not exist here, the report is still
                        // imported with that FormularID. A note naming the form and its decoded
                        // mask numbers is put in front of the comment.
                        if (Dbc.gettext("SELECT 1 FROM formulare WHERE FormularID=" + frmID) != "1")
                        {
                            int moduleID, formularID, subMaske, subSubMaske;
                            string formMissing;

                            FormularModul.Tools.DecodeID(frmID, out moduleID, out formularID, out subMaske, out subSubMaske);
                            formMissing = string.Format("Fehlendes Formular: {0}\r\n  Modul=Benutzerlisten, Maske={1}, SubMaske={2}, Variante={3}\r\n_!_!_!_!_!_!_!_!_!_",
                                frmName, formularID, subMaske, subSubMaske);
                            if (0 == reportComment.Length)
                            {
                                reportComment = formMissing;
                            }
                            else
                            {
                                reportComment = formMissing + "\r\n" + reportComment;
                            }
                        }

                        // InsertValues_ID returns the new BenutzerReportID. The imported report
                        // belongs to the current user, and Versionhash is left to the database
                        // default.
                        Report = Dbc.InsertValues_ID("benutzerreport",
                            new Parameter(brt.aBezeichnung.ColumnName, rptHdr["Name"]),
                            new Parameter(brt.aBemerkungen.ColumnName, reportComment),
                            new Parameter(brt.FormularID.ColumnName, frmID),
                            new Parameter(brt.ModulID.ColumnName, rptHdr["ModulID"]),
                            new Parameter(brt.Versionhash.ColumnName, DBDefaultValue.Value),
                            new Parameter(brt.UserID.ColumnName, User.Current.ID),
                            new Parameter(brt.eZugriffsflag.ColumnName, accFlag));

                        bool found = false;
                        // WHERE FALSE loads an empty tablejoin table with TableJoinID as its key;
                        // it is used only to add new rows and write them with Update.
                        FenvitoDataTable joinTbl = new FenvitoDataTable(Dbc, "tablejoin", "SELECT * FROM tablejoin WHERE FALSE", null, new string[] { "TableJoinID" });
                        // Each exported join becomes a new row whose TabelleID is the TID of the
                        // exported table with the same TableID, or null when no table matches.
                        // JoinTableID and JoinColumnID are filled in only after the new join IDs
                        // are known.
                        foreach (DataRow dtRow in dtJoinTables.Rows)
                        {
                            joinTbl.AddRow();
                            joinTbl["BenutzerReportID"] = Report;
                            found = false;
                            foreach (DataRow tblRow in dtTables.Rows)
                            {
                                if (dtRow["TableID"].Equals(tblRow["TableID"]))
                                {
                                    joinTbl["TabelleID"] = tblRow["TID"];
                                    found = true;
                                    break;
                                }
                            }
                            if (found == false) joinTbl["TabelleID"] = null;
                            joinTbl["aAlias"] = dtRow["Alias"];
                            joinTbl["eJoinType"] = dtRow["JoinType"];
                        }
                        // After this Update, the loop below reads TableJoinID from each row as the
                        // new key of that join.
                        joinTbl.Update();
                        Dictionary<int, int> tableJoinID = new Dictionary<int, int>(joinTbl.RowCount);

                        // Pairs each new row with its exported join by alias to map old
                        // TableJoinIDs to new ones. Aliases therefore have to be unique within a
                        // report: a repeated alias makes Add throw, and the import is rolled back.
                        joinTbl.First();
                        while (joinTbl.EOF == false)
                        {
                            string alias = joinTbl.GetString("aAlias");
                            found = false;
                            foreach (DataRow dtRow in dtJoinTables.Rows)
                            {
                                if (dtRow["Alias"].ToString() == alias)
                                {
                                    int jtblID = joinTbl.GetInt32("TableJoinID");
                                    tableJoinID.Add((int)dtRow["TableJoinID"], jtblID);
                                    found = true;
                                    break;
                                }
                            }
                            if (found == false) joinTbl["TabelleID"] = null;
                            joinTbl.Next();
                        }

                        // For the exported join with the same alias, the parent join and the join
                        // column are translated through the two maps. A reference that cannot be
                        // translated is left unset.
                        joinTbl.First();
                        while (joinTbl.EOF == false)
                        {
                            string alias = joinTbl.GetString("aAlias");
                            found = false;
                            foreach (DataRow dtRow in dtJoinTables.Rows)
                            {
                                if (dtRow["Alias"].ToString() == alias)
                                {
                                    object dbVal = dtRow["JoinTableID"];
                                    int newID;
                                    if (dbVal is DBNull == false)
                                    {
                                        if (tableJoinID.TryGetValue((int)dbVal, out newID))
                                        {
                                            joinTbl["JoinTableID"] = newID;
                                        }
                                        else
                                        {
                                            newID = -1; // fehlenden Join markieren
                                        }
                                    }
                                    dbVal = dtRow["JoinColumnID"];
                                    if (dbVal is DBNull == false)
                                    {
                                        if (fldID.TryGetValue((int)dbVal, out newID))
                                        {
                                            joinTbl["JoinColumnID"] = newID;
                                        }
                                        else
                                        {
                                            newID = -1; // fehlende Spalte als fehlenden Join markieren
                                        }
                                    }
                                    found = true;
                                    break;
                                }
                            }
                            if (found == false) joinTbl["TabelleID"] = null;
                            joinTbl.Next();
                        }
                        // Writes the translated JoinTableID and JoinColumnID values to the
                        // database.
                        joinTbl.Update();

                        found = false;
                        foreach (DataRow dtRow in dtConditions.Rows)
                        {
                            found = false;
                            // The condition's table reference is looked up among the old
                            // TableJoinIDs and its field among the old field IDs; the condition is
                            // inserted only when both are found.
                            if (tableJoinID.TryGetValue((int)dtRow[dcCnd_TblJnID], out iTblID) &&
                                fldID.TryGetValue((int)dtRow[dcCnd_FldID], out iFldID))
                            {
                                // Null second values, which XMLExport writes for empty ones, are
                                // stored as empty strings again.
                                Dbc.InsertValues("filtercondition",
                                   new Parameter(fct.BenutzerReportID.ColumnName, Report),
                                   new Parameter(fct.TableID.ColumnName, iTblID),
                                   new Parameter(fct.FieldID.ColumnName, iFldID),
                                   new Parameter(fct.eConditionType.ColumnName, dtRow["Condition"]),
                                   new Parameter(fct.aWert1.ColumnName, dtRow["Value1"]),
                                   new Parameter(fct.aAnzeigeWert1.ColumnName, dtRow["DisplayValue1"]),
                                   new Parameter(fct.aWert2.ColumnName, DBNull.Value.Equals(dtRow["Value2"]) ? "" : dtRow["Value2"]),
                                   new Parameter(fct.aAnzeigeWert2.ColumnName, DBNull.Value.Equals(dtRow["DisplayValue2"]) ? "" : dtRow["DisplayValue2"]));
                            }
                            else
                            {
                                ++missingCnt;
                            }
                        }
                        // Commit runs only after every join and condition has been written;
                        // ReportID is set after it, so a failure keeps ReportID at 0.
                        Dbc.Commit();
                    }
                    catch (Exception err)
                    {
                        ExceptionMessage = err.Message;
                        // Undoes the report row and every join and condition inserted so far in
                        // this transaction.
                        Dbc.Rollback();
                        return -1;
                    }
                    ReportID = Report;

                    return 1;
                }
            }
        }
    }
}
