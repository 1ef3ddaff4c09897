/*
 * Lets the user pick an .xbr file and imports the report definition it holds into the
 * benutzerreport, tablejoin and filtercondition tables. The file is read twice: first into a bare
 * Header table in ds2 only to get FormatVersion, then into the schema that CreateDataTables builds
 * in ds. Table and field IDs from the file are translated into database IDs by looking up their
 * names. The rows are then inserted inside a transaction, and the new TableJoinIDs are fed back
 * into the join and filter rows. The result is 1 on success, 0 when the dialog is cancelled and -1
 * on failure, with the message left in ExceptionMessage.
 */
namespace WaWi.Berichtsgenerator 
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Text;
    using System.Windows.Forms;

    using DatabaseLibrary;

    using WindowsControlLibrary.Base;


    /// <summary>
    /// Importieren aus einer XBR-Datei
    /// </summary>
    public class XMLImport : XML_Im_Ex_Port
    {
        /// <summary>
        /// XBR-Datei importieren
        /// </summary>
        public int ImportReport(DB_Connection Dbc, out int ReportID)
        {
            // Cleared first so that a message left by an earlier import cannot be mistaken for one
            // from this run.
            ExceptionMessage = "";
            try
            {
                return Import_Report(Dbc, out ReportID);
            }
            catch (Exception ex)
            {
                // Covers exceptions that the inner method does not catch itself, such as a file
                // without a header row or without the expected tables.
                ReportID = 0;  
                ExceptionMessage = ex.Message;
            }
            return -1;
        }


        /// <summary>
        /// Bericht-Datei laden und importieren
        /// </summary>
        /// <returns>Anzahl unsichtbarer Felder bzw. -1 im Fehlerfall</returns>
        private int Import_Report(DB_Connection Dbc, out int ReportID)
        {
            ReportID = 0;
            // The dialog is assigned to the inherited field, and the using block disposes it when
            // the import ends.
            using (openFileDlg = new OpenFileDialog())
            {
                openFileDlg.Title = "ZEPHIR Avenue-Report importieren";
                openFileDlg.Filter = "ZEPHIR Avenue-Report (*.xbr)|*.xbr";

                if (openFileDlg.ShowDialog(ZephirBaseForm4.MainWindow) != DialogResult.OK)
                {
                    return 0;
                }

                DataTable? dt; // interne Datatabelle mit Header-Daten

                // ds2 is kept between imports and only its tables are cleared, so each read starts
                // from an empty Header table.
                if (ds2 == null)
                {
                    ds2 = new DataSet();
                }
                else
                {
                    ds2.Tables.Clear();
                }
                dt = ds2.Tables.Add("Header");

                // Datei laden
                try
                {
                    dt.ReadXml(openFileDlg.FileName);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.Message);
                    ExceptionMessage = e.Message;
                    return -1;
                }

                // interne Tabellen anpassen
                int version = Convert.ToInt32(dt.Rows[0]["FormatVersion"]);
                // Builds the schema in a new ds, so nothing from a previous import survives.
                CreateDataTables(version);

                // XBR-Dateiinhalt in interne Datatabellen auslesen
                try
                {
                    // IgnoreSchema reads the data into the prepared tables and ignores any schema
                    // written in the file. Because the DataSet enforces its constraints, duplicate
                    // keys or dangling references make the read fail and return -1.
                    ds.ReadXml(openFileDlg.FileName, XmlReadMode.IgnoreSchema);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.Message, "XBR_Import");
                    ExceptionMessage = e.Message;
                    return -1;
                }

                dt = ds.Tables["Header"];

                DataTable dtX;

                // Datenbankübereinstimmungen feststellen und ermittelte TabelleIDs bzw.
                // FeldIDs in die internen Datatabellen übernehmen

                // Tabellen-IDs
                dtTables = ds.Tables["Tables"];
                dtX = dtTables;
                // TID receives the database TabelleID, or -1 when no database table has that name.
                dtX.Columns.Add("TID", typeof(int));

                // Felder-IDs
                dtFields = ds.Tables["Fields"];
                dtX = dtFields;
                // FID and TID stay DBNull for fields that cannot be matched, and the recount after
                // the loop depends on that.
                dtX.Columns.Add("FID", typeof(int));
                dtX.Columns.Add("TID", typeof(int));

                dtJoinTables = ds.Tables["JoinTables"];
                dtConditions = ds.Tables["Conditions"];

                // Tabellen-IDs anhand der Bezeichnung zuordnen
                StringBuilder tableNames = new StringBuilder("(");
                foreach (DataRow r in dtTables.Rows)
                {
                    // Builds a quoted IN list with escaped names; for example, names a and o'b
                    // give ('a','o''b').
                    tableNames.AppendFormat("'{0}',", EscapeSqlText(r["Name"]));
                }
                // Replaces the trailing comma with the closing bracket; an empty list becomes (NULL).
                if (tableNames.Length > 1)
                    tableNames[tableNames.Length - 1] = ')';
                else
                    tableNames.Append("NULL)");
                // One query loads every matching database table, and Locate then looks up each
                // file row in that result by name.
                var zt = new ZephirDataTable(Dbc,
                  "SELECT TabelleID, aTabellenName FROM tabelle WHERE aTabellenName IN " + tableNames);
                Dictionary<int, int> tableIDMap = new Dictionary<int, int>(dtTables.Rows.Count);

                int tID;
                foreach (DataRow r in dtTables.Rows)
                {
                    if (zt.Locate("aTabellenName", r["Name"].ToString()))
                    {
                        tID = zt.GetInt32("TabelleID");
                        r["TID"] = tID;
                        // Maps the file's TableID to the database TabelleID. The primary key on
                        // dtTables keeps file TableIDs unique, so Add meets no duplicates here.
                        tableIDMap.Add((int)r[dcTbl_TblID], tID);
                    }
                    else
                    {
                        r["TID"] = -1;
                    }
                }

                // Felder-IDs anhand Tablen- und Feldbezeichnung zuordnen
                int invalidFieldsCount = 0;
                Dictionary<int, int> fieldIDMap = new Dictionary<int, int>(dtFields.Rows.Count);

                foreach (DataRow r in dtFields.Rows)
                {
                    // A field is looked up only when its table was found, and the first matching
                    // database row is used.
                    if (tableIDMap.TryGetValue((int)r[dcFld_TblID], out tID))
                    {
                        using (DataReaderEx dr = Dbc.getResultReaderEx(
                          "SELECT DatenbankfeldID,TabelleID FROM datenbankfelder WHERE aFeld LIKE '" + EscapeSqlText(r["Name"]) +
                          "' AND TabelleID=" + tID))
                        {
                            if (dr.Read())
                            {
                                fieldIDMap.Add((int)r[dcFld_FldID], dr.GetInt32(0));
                                r["FID"] = dr.GetInt32(0);
                                r["TID"] = dr.GetInt32(1);
                                continue;
                            }
                        }
                    }
                    // Reached both when the table is unknown and when no field matches the name.
                    invalidFieldsCount++;
                }

                if (invalidFieldsCount > 0)
                {
                    invalidFieldsCount = 0;
                    // Recounts from the table itself, using the FID and TID values left DBNull for
                    // unmatched fields.
                    foreach (DataRow r in dtFields.Rows)
                    {
                        if (r["FID"].Equals(DBNull.Value) || r["TID"].Equals(DBNull.Value))
                        {
                            invalidFieldsCount++;
                        }
                    }
                }

                int newReportID = 0;

                // Einfügen in die Datenbank
                IDbTransaction transact = DummyTransaction.Instance;
                try
                {
                    transact = Dbc.BeginTransaction();

                    DataRow r = dt.Rows[0];
                    int access = 0;
                    // Packs the header flags into a bit field: private 1, unique results 4, limit
                    // results 8, print definition 16. For example, private plus limit gives 9.
                    if (Convert.ToBoolean(r["PrivateFlag"]))
                        access++;
                    if (Convert.ToBoolean(r["UniqueResults"]))
                        access += 4;
                    if (Convert.ToBoolean(r["LimitResults"]))
                        access += 8;
                    if (Convert.ToBoolean(r["BerichtDefinitionDrucken"]))
                        access += 16;

                    // Benutzerreport einfügen
                    string? bem = r["Comment"].ToString();
                    string? formName = r["FormName"].ToString();
                    int formID = Convert.ToInt32(r["FormID"]);
                    // When the form ID is not in formulare, a note with the decoded module parts
                    // is placed before the report comment. The ID itself is still stored.
                    if (Dbc.gettext("SELECT 1 FROM formulare WHERE FormularID=" + formID) != "1") // Formular nicht vorhanden?
                    {
                        FormularModul.Tools.DecodeID(formID, out FormularModul.ModulNummer modulNr,
                          out FormularModul.Formular.Maske maske, out FormularModul.Formular.SubMaske subMaske, out int variante);
                        string s = string.Format("Fehlendes Formular: {0}\r\n  Modul=Benutzerlisten, Maske={1}, SubMaske={2}, Variante={3}\r\n_!_!_!_!_!_!_!_!_!_",
                          formName, maske, subMaske, variante);

                        if (string.IsNullOrEmpty(bem))
                        {
                            bem = s;
                        }
                        else
                        {
                            bem = s + "\r\n" + bem;
                        }
                    }

                    newReportID = Dbc.InsertValues_ID("benutzerreport",
                      new Parameter(brt.aBezeichnung.ColumnName, r["Name"]),
                      new Parameter(brt.aBemerkungen.ColumnName, bem),
                      new Parameter(brt.FormularID.ColumnName, formID),
                      new Parameter(brt.ModulID.ColumnName, r["ModulID"]),
                      new Parameter(brt.Versionhash.ColumnName, DBDefaultValue.Value), // der Hash wird später vom Client automatisch geupdatet!
                      new Parameter(brt.UserID.ColumnName, WindowsControlLibrary.Benutzerverwaltung.User.Current.ID),
                      new Parameter(brt.eZugriffsflag.ColumnName, access)); // BR.Zugriff

                    // Tablejoin einfügen (ohne XML.JoinTableID bzw. XML.JoinColumnID)
                    bool recordExist = false; // wurde Datensatz schon vergeben?
                    // WHERE FALSE loads no rows, only the column layout, so the table can collect
                    // new rows for a single Update.
                    var tjTable = new ZephirDataTable(Dbc, "tablejoin", "SELECT * FROM tablejoin WHERE FALSE", null, "TableJoinID");

                    foreach (DataRow r1 in dtJoinTables.Rows)
                    {
                        tjTable.AddRow();
                        tjTable["BenutzerReportID"] = newReportID;
                        recordExist = false;
                        foreach (DataRow r2 in dtTables.Rows)
                        {
                            if (r1["TableID"].Equals(r2["TableID"]))
                            {
                                // Takes the database ID resolved earlier, which may be -1 for a
                                // table that does not exist in the database.
                                tjTable["TabelleID"] = r2["TID"];
                                recordExist = true;
                                break;
                            }
                        }
                        if (!recordExist)
                        {
                            tjTable["TabelleID"] = null; // muss gelöscht werden falls Tabelle nicht vorhanden 
                                                         // (TID soll NOT NULL sein!)
                        }
                        tjTable["aAlias"] = r1["Alias"];
                        tjTable["eJoinType"] = r1["JoinType"];
                    }
                    tjTable.Update();   // hier ohne Transaktion, das Feld TableJoinID wird benötigt

                    // Tablejoin-IDs sammeln, für das Aktualisieren von
                    // XML.JoinTableID bzw. XML.JoinColumnID benötigt
                    Dictionary<int, int> joinTableIDMap = new Dictionary<int, int>(tjTable.RowCount);
                    // Matches each saved row back to its file row by alias to map old TableJoinIDs
                    // to the generated ones. Two joins with the same alias make Add throw, and the
                    // import ends with -1.
                    tjTable.First();
                    for (; !tjTable.EOF; tjTable.Next())
                    {
                        string? alias = tjTable.GetString("aAlias");
                        recordExist = false;
                        foreach (DataRow r2 in dtJoinTables.Rows)
                        {
                            if (r2["Alias"].ToString() == alias) // Datensätze zuordnen anhand vom Alias-Feld
                            {
                                tID = tjTable.GetInt32("TableJoinID");
                                joinTableIDMap.Add((int)r2["TableJoinID"], tID);
                                recordExist = true;
                                break;
                            }
                        }
                        if (!recordExist)
                        {
                            // Datensatz löschen falls kein Gegenpart vorhanden ist (TID muss NOT NULL sein!)
                            tjTable["TabelleID"] = null;
                        }
                    }

                    // * JoinTableID bzw. JoinColumnID nachträglich eintragen (werden für das
                    // Button"Javascript" benötigt falls dieses verwendet wird)
                    tjTable.First();
                    // Second pass, run only after the map is complete, because JoinTableID may
                    // point at a join that comes later in the file. IDs that cannot be translated
                    // leave the column unset.
                    for (; !tjTable.EOF; tjTable.Next())
                    {
                        string? alias = tjTable.GetString("aAlias");
                        recordExist = false;
                        foreach (DataRow r2 in dtJoinTables.Rows)
                        {
                            if (r2["Alias"].ToString() == alias) // Datensätze zuordnen anhand vom Alias-Feld
                            {
                                object o; // Wert aus Spalte JoinTableID bzw. JoinColumnID
                                int validID;
                                o = r2["JoinTableID"];
                                if (!(o is DBNull))
                                {
                                    if (joinTableIDMap.TryGetValue((int)o, out validID))
                                    {
                                        tjTable["JoinTableID"] = validID;
                                    }
                                    else
                                    {
                                        validID = -1;
                                    }
                                }
                                o = r2["JoinColumnID"];
                                if (!(o is DBNull))
                                {
                                    if (fieldIDMap.TryGetValue((int)o, out validID))
                                    {
                                        tjTable["JoinColumnID"] = validID;
                                    }
                                    else
                                    {
                                        validID = -1;
                                    }
                                }
                                recordExist = true;
                                break;
                            }
                        }
                        if (!recordExist)
                        {
                            // Datensatz löschen falls kein Gegenpart vorhanden ist (TID muss NOT NULL sein!)
                            tjTable["TabelleID"] = null;
                        }
                    }

                    tjTable.Update();

                    // Filter einfügen
                    recordExist = false;
                    // A condition is stored only when both its join and its field were translated.
                    // Its TableID receives the new TableJoinID, and a missing Value2 or
                    // DisplayValue2 becomes an empty string.
                    foreach (DataRow r1 in dtConditions.Rows)
                    {
                        recordExist = false;
                        if (joinTableIDMap.TryGetValue((int)r1[dcCnd_TblJnID], out tID) &&
                          fieldIDMap.TryGetValue((int)r1[dcCnd_FldID], out int fID))
                        {
                            Dbc.InsertValues("filtercondition",
                              new Parameter(fct.BenutzerReportID.ColumnName, newReportID),
                              new Parameter(fct.TableID.ColumnName, tID),
                              new Parameter(fct.FieldID.ColumnName, fID),
                              new Parameter(fct.eConditionType.ColumnName, r1["Condition"]),
                              new Parameter(fct.aWert1.ColumnName, r1["Value1"]),
                              new Parameter(fct.aAnzeigeWert1.ColumnName, r1["DisplayValue1"]),
                              new Parameter(fct.aWert2.ColumnName, DBNull.Value.Equals(r1["Value2"]) ? "" : r1["Value2"]),
                              new Parameter(fct.aAnzeigeWert2.ColumnName, DBNull.Value.Equals(r1["DisplayValue2"]) ? "" : r1["DisplayValue2"]));
                        }
                        else
                        {
                            invalidFieldsCount++;
                        }
                    }
                    transact.Commit();
                }
                catch (Exception e)
                {
                    ExceptionMessage = e.Message;
                    transact.Rollback();
                    return -1;
                }

                ReportID = newReportID;
            }
            return 1;
        }

        /// <summary>
        /// Maskiert einen Wert für die Verwendung in einem SQL-Zeichenkettenliteral
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            // Doubles backslashes and single quotes for use inside a quoted SQL literal; for
            // example, O'Ne\l becomes O''Ne\\l.
            return Convert.ToString(value).Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
