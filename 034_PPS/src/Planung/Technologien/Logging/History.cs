/*
 * Records change events for planning and resource records as rows of LoggingTabelle, and reads
 * them back for display. A HistoryTables entry names the kind of record an event belongs to. Its
 * numeric ID is stored as TabellenID, together with the record ID, the remark text and the current
 * user's full name. The SaveLogInfo overloads write rows, the GetHistoryObjekte methods read rows
 * into HistoryObjekt items with arrow markers replaced, and the GetQuery methods only build the
 * matching SQL text. Every database call uses User.Current.Datenbankverbindung, so a current user
 * must be set first.
 */
using PPS.Ressourcen.Werkzeug;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Text.RegularExpressions;
using DatabaseLibrary;
using System.Collections.Generic;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;

namespace PPS.Planung.Technologien.Logging
{
    /// <summary>
    /// Zum unterscheiden aus welcher Tabelle das Ereignis kommt
    /// </summary>
    public class HistoryTables : WindowsControlLibrary.Base.EnumWrapper
    {
        /// <summary>
        /// Private, so the static fields below are the only instances; id and bez are handed to the
        /// EnumWrapper base.
        /// </summary>
        private HistoryTables(int id,
                                     string bez) : base(id, bez) { }
        /// <summary>
        /// Looks the entry up through EnumWrapper over the values declared in this type and casts
        /// the result back to HistoryTables.
        /// </summary>
        public static HistoryTables GetByID(int val)
        {
            return (HistoryTables)EnumWrapper.GetByID(typeof(HistoryTables), val);
        }
        public static HistoryTables[] GetValues()
        {
            return (HistoryTables[])EnumWrapper.GetValues(typeof(HistoryTables));
        }
        /// <summary>
        /// Compares val with each entry's Bezeichnung in declaration order and returns the first
        /// matching ID. For example, val equal to Werkzeug.Bezeichnung gives 7. Text that matches
        /// no entry gives 0, which no entry uses.
        /// </summary>
        public static int GetID(string val)
        {
            if (val == Technologie.Bezeichnung)
            {
                return Technologie.ID;
            }
            else if (val == Arbeitsgang.Bezeichnung)
            {
                return Arbeitsgang.ID;
            }
            else if (val == Fertigungsauftrag.Bezeichnung)
            {
                return Fertigungsauftrag.ID;
            }
            else if (val == Produktionsliste.Bezeichnung)
            {
                return Produktionsliste.ID;
            }
            else if (val == Maschine.Bezeichnung)
            {
                return Maschine.ID;
            }
            else if (val == MaschinenPool.Bezeichnung)
            {
                return MaschinenPool.ID;
            }
            else if (val == Werkzeug.Bezeichnung)
            {
                return Werkzeug.ID;
            }
            else if (val == Arbeitskraft.Bezeichnung)
            {
                return Arbeitskraft.ID;
            }
            else if (val == ArbeitskraftPool.Bezeichnung)
            {
                return ArbeitskraftPool.ID;
            }
            else if (val == ArbeitskraftGruppe.Bezeichnung)
            {
                return ArbeitskraftGruppe.ID;
            }
            else if (val == Werkbereich.Bezeichnung)
            {
                return Werkbereich.ID;
            }
            return 0;
        }

        /// <summary>
        /// These IDs (1 to 11) are what LoggingTabelle stores in TabellenID, so renumbering an
        /// entry detaches its existing log rows. The display texts are translated once, when the
        /// type is initialised.
        /// </summary>
        public static readonly HistoryTables Technologie = new HistoryTables(1, Sprachtools.Translate("Technologie"));
        public static readonly HistoryTables Arbeitsgang = new HistoryTables(2, Sprachtools.Translate("Arbeitsgang"));
        public static readonly HistoryTables Fertigungsauftrag = new HistoryTables(3, Sprachtools.Translate("Fertigungsauftrag"));
        public static readonly HistoryTables Produktionsliste = new HistoryTables(4, Sprachtools.Translate("Produktionsliste"));
        public static readonly HistoryTables Maschine = new HistoryTables(5, Sprachtools.Translate("Maschine"));
        public static readonly HistoryTables MaschinenPool = new HistoryTables(6, Sprachtools.Translate("MaschinenPool"));
        public static readonly HistoryTables Werkzeug = new HistoryTables(7, Sprachtools.Translate("Werkzeug"));
        public static readonly HistoryTables Arbeitskraft = new HistoryTables(8, Sprachtools.Translate("Arbeitskraft"));
        public static readonly HistoryTables ArbeitskraftPool = new HistoryTables(9, Sprachtools.Translate("ArbeitskraftPool"));
        public static readonly HistoryTables ArbeitskraftGruppe = new HistoryTables(10, Sprachtools.Translate("Arbeitskraftgruppe"));
        public static readonly HistoryTables Werkbereich = new HistoryTables(11, Sprachtools.Translate("Werkbereich"));
    }

    /// <summary>
    /// Summary description for Historie.
    /// </summary>
    public abstract class History
    {
        /// <summary>
        /// The class is abstract and every member is static, so this constructor has no effect on
        /// the logging methods.
        /// </summary>
        public History()
        {
        }
        public static void SaveLogInfo(string oldValue, String newValue, String logreason, String datensatzNr,
            String datensatzBez, String feldname, IDatensatz ds, HistoryTables tabelle)
        {
            // Passes an empty copyFrom, so the text gets no " als Kopie von" suffix.
            SaveLogInfo(oldValue, newValue, logreason, datensatzNr, datensatzBez, feldname, ds, tabelle, "");
        }

        public static void SaveLogInfo(string oldValue, String newValue, String logreason, String datensatzNr,
            String datensatzBez, String feldname, IDatensatz ds, HistoryTables tabelle, string copyFrom)
        {
            // The parts are joined without a separator between the reason and the values. For
            // example, Bez "Maschine", Nr "M1", reason "geändert. ", feldname "Name", old "A" and
            // new "B" give "Der Datensatz Maschine M1 geändert. Alter Wert Name:ANeuer Wert
            // Name:B".
            string änderung = "Der Datensatz " + datensatzBez + " " + datensatzNr + " " + logreason;
            // Only the empty string suppresses a part. A null value is not equal to "", so its
            // label is still appended with nothing after the colon.
            if (oldValue != "")
            {
                änderung += "Alter Wert " + feldname + ":" + oldValue;
            }
            if (newValue != "")
            {
                änderung += "Neuer Wert " + feldname + ":" + newValue;
            }
            if (copyFrom != "")
            {
                änderung += " als Kopie von " + copyFrom;
            }
            // Unlike the three-argument overloads, this one writes even when ds.ID is 0 or
            // negative. ds must not be null, because ds.ID is read directly.
            User.Current.Datenbankverbindung.InsertValues("LoggingTabelle", new Parameter[] {
                                                                                                        new Parameter("TabellenID", tabelle),
                                                                                                        new Parameter("DatensatzID", ds.ID),
                                                                                                        new Parameter("aBemerkung", änderung),
                                                                                                        new Parameter("aUserName", User.Current.VollName)
                                                                                                    });
        }

        public static void SaveLogInfo(string änderungsgrund, IDatensatz ds, HistoryTables tabelle)
        {
            // A null record, or one with ID 0 (not yet saved), is skipped silently and nothing is
            // logged.
            if (ds != null && ds.ID > 0)
            {
                User.Current.Datenbankverbindung.InsertValues("LoggingTabelle", new Parameter[] {
                                                                                                        new Parameter("TabellenID", tabelle),
                                                                                                        new Parameter("DatensatzID", ds.ID),
                                                                                                        new Parameter("aBemerkung", änderungsgrund),
                                                                                                        new Parameter("aUserName", User.Current.VollName)
                                                                                                    });
            }
        }
        /// <summary>
        /// Methode zum speichern im Log
        /// Übergübgabeparameter änderungsgrund ist der geloggte Text
        /// </summary>
        public static void SaveLogInfo(string änderungsgrund, int datensatzID, HistoryTables tabelle)
        {
            // Non-positive IDs are skipped silently, as in the IDatensatz overload.
            if (datensatzID > 0)
            {
                User.Current.Datenbankverbindung.InsertValues("LoggingTabelle", new Parameter[] {
                                                                                                        new Parameter("TabellenID", tabelle),
                                                                                                        new Parameter("DatensatzID", datensatzID),
                                                                                                        new Parameter("aBemerkung", änderungsgrund),
                                                                                                        new Parameter("aUserName", User.Current.VollName)
                                                                                                    });
            }
        }

        /// <summary>
        /// Wird beim Aufruf der Historyform aus einene Form gemacht um alle betreffenden Einträge für den Datensatz zu holen
        /// Übergabeparamter ist die Tabelle in der nach dem Datensatz gesucht werden soll
        /// </summary>
        public static List<HistoryObjekt> GetHistoryObjekteByID(HistoryTables tb, int id, string volleNummer)
        {
            List<HistoryObjekt> list = new List<HistoryObjekt>();

            // The record ID and the integer value of tb are written into the SQL text; both are
            // numbers.
            string query = "SELECT dateDatum, aBemerkung, aUserName FROM LoggingTabelle WHERE DatensatzID =" + id.ToString() + " AND TabellenID=" + ((int)tb).ToString();

            // For production orders with a full number, only remarks that end with it ('%x') or
            // start with it ('x%') are kept. With "FA-12", "... FA-12" and "FA-12 ..." match, but
            // a remark containing it only in the middle does not.
            if (tb == HistoryTables.Fertigungsauftrag && volleNummer != null && volleNummer != "" )
            {
                query += " AND (aBemerkung LIKE '%" + DbTools.EscapeFullText(volleNummer) + "' OR aBemerkung LIKE '" + DbTools.EscapeFullText(volleNummer) + "%')";
            }

            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                while (reader.Read())
                {
                    // Every item is built with null and HistoryTables.Technologie whatever tb is;
                    // only the date, text and user name are filled from the row.
                    HistoryObjekt objekt = new HistoryObjekt(null, HistoryTables.Technologie);

                    objekt.DatumÄnderung = reader.GetDateTime("dateDatum");
                    objekt.Bezeichnung = reader.GetString("aBemerkung");
                    // Turns the textual \rightarrow markers into an arrow character before the
                    // text is shown.
                    if (TextContainsPfeile(objekt.Bezeichnung))
                    {
                        objekt.Bezeichnung = ChangeZeichen(objekt.Bezeichnung);
                    }
                    objekt.UserName = reader.GetString("aUserName");

                    list.Add(objekt);
                }
            }

            return list;
        }

        public static string GetQueryByID(HistoryTables tb, int id, string volleNummer)
        {
            // Same filter as GetHistoryObjekteByID, but it also selects LogID and is returned as
            // text for the caller to run.
            string query = "SELECT dateDatum, aBemerkung,aUserName,LogID FROM LoggingTabelle WHERE DatensatzID =" + id.ToString() + " AND TabellenID=" + ((int)tb).ToString();

            if (tb == HistoryTables.Fertigungsauftrag && volleNummer != null && volleNummer != "")
            {
                query += " AND (aBemerkung LIKE '%" + DbTools.EscapeFullText(volleNummer) + "' OR aBemerkung LIKE '" + DbTools.EscapeFullText(volleNummer) + "%')";
            }

            return query;
        }
        /// <summary>
        /// Wird beim Aufruf der Historyform benutzt um alle betreffenden Einträge anhand der Auswahlkriterien zu bestimmen
        /// </summary>
        /// <param name="start">Gibt an ab welcher Position die Datensätze taballisch geholt werden.</param>
        public static List<HistoryObjekt> GetHistoryObjekteByOptionen(HistoryTables tb, DateTime dtVon, DateTime dtBis, string user, string Änderung, string start)
        {
            // The query asks for limit + 1 rows. A 501st row therefore shows that more data exists
            // beyond this page.
            int limit = 500;                // Wird ein wenig kleiner gesetzt als der zurückgegebene Datensatz, um zu schauen ob noch mehr da wären
            int zaehler = 0;
            int anfang;
            List<HistoryObjekt> list = new List<HistoryObjekt>();
            List<Parameter> parameter = new List<Parameter>();

            // The default DateTime acts as "no bound": a dtVon or dtBis equal to it adds no date
            // condition.
            DateTime _dtMin = new DateTime();

            string query = "select dateDatum,aBemerkung,aUserName from LoggingTabelle where TabellenID=" + ((int)tb).ToString()+ " ";

            if (_dtMin != dtVon)
            {
                // Both date bounds are inclusive and are inlined in the format given by
                // DB_Connection.DateTimeToDBString.
                query += "AND dateDatum >= '" + DB_Connection.DateTimeToDBString(dtVon) + "' ";
            }
            if (_dtMin != dtBis)
            {
                query += "AND dateDatum <= '" + DB_Connection.DateTimeToDBString(dtBis) + "' ";
            }
            if (user != null && user != "")
            {
                // The user name is bound to the ? placeholder through the parameter list, not
                // written into the SQL text.
                query += "AND aUserName = ?";
                parameter.Add(new Parameter("aUserName", user));
            }

            anfang = 0;

            // Prüfung ob start ein gültiger Wert ist
            if (!int.TryParse(start, out anfang))
            {
                // Non-numeric input shows a message and returns the empty list without running any
                // query.
                System.Windows.Forms.MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Bitte geben Sie einen gültigen Wert in das Feld \"Start\" ein!"), Sprachtools.Translate("Falsche Eingabe"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return list;
            }
            // Aufbereitung
            if (anfang > 0)
            {
                // Da bei der Antwort immer 1 Datensatz mehr geholt wird, wird hier anfang einmal dekrementiert
                anfang -= 1;
            }
            else if (anfang < 0)
            {
                // Negative positions are rejected the same way. A start of "0" or "1" both give
                // offset 0.
                System.Windows.Forms.MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Bitte geben Sie einen positiven Wert in das Feld \"Start\" ein!"), Sprachtools.Translate("Falsche Eingabe"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return list;
            }

            // The LIMIT clause takes the form offset,count. For example, start "501" becomes "
            // LIMIT 500,501".
            query += " LIMIT " + anfang.ToString() + "," + (limit + 1).ToString();

            // Ein ungültiger regulärer Ausdruck wird als normaler Text gesucht
            if (!String.IsNullOrEmpty(Änderung))
            {
                // An invalid pattern such as "(" makes the Regex constructor throw
                // ArgumentException, so it is escaped and then matched as literal text. The filter
                // runs in memory on the fetched page only, so a page can hold fewer than 500
                // matches even though later rows would match.
                try
                {
                    new Regex(Änderung);
                }
                catch (ArgumentException)
                {
                    Änderung = Regex.Escape(Änderung);
                }
            }

            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query, parameter.ToArray()))
            {
                // Read() is evaluated before the counter check, so the 501st row is consumed but
                // never added. anfang ends up as the offset of the next unread row.
                while (reader.Read() && zaehler < limit)
                {
                    zaehler++;
                    anfang++;
                    
                    HistoryObjekt objekt = new HistoryObjekt(null, HistoryTables.Technologie);

                    objekt.DatumÄnderung = reader.GetDateTime("dateDatum");
                    objekt.Bezeichnung = reader.GetString("aBemerkung");
                    if (TextContainsPfeile(objekt.Bezeichnung))
                    {
                        objekt.Bezeichnung = ChangeZeichen(objekt.Bezeichnung);
                    }
                    objekt.UserName = reader.GetString("aUserName");
                    // Änderung überprüfen ob sie nicht null ist
                    if (Änderung != null)
                    {
                        // Wenn es nicht leer ist oder  mit einem regul. Ausdruck zutreffend ist
                        if (Änderung != "")
                        {
                            // Matching is done against the text after the arrow replacement.
                            // Together with the enclosing checks, "" adds every row, a pattern
                            // adds only matching rows, and null adds none.
                            if (Regex.IsMatch(objekt.Bezeichnung, Änderung))
                            {
                                list.Add(objekt);
                            }

                        }
                        else
                        {
                            list.Add(objekt);
                        }
                    }
                }

                // Prüfen ob das Maximum erreicht wurde
                if (reader.Rows > limit)
                {
                    // Reached when the reader reports more than 500 rows. With start "1", anfang
                    // goes from 0 to 500, and the message offers position 501. Entering 501 gives
                    // offset 500, so the next page continues exactly where this one stopped.
                    System.Windows.Forms.MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Zusätzlich zu den folgenden {0} Datensätzen sind ab Position {1} weitere Datensätze verfügbar!", new object[] { limit.ToString(), (anfang + 1).ToString() }), Sprachtools.Translate("Anzeigelimit erreicht"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }

            return list;
        }

        /// <summary>
        /// Builds comparable SQL, including LogID and without a LIMIT. Here the user name is
        /// inlined with backslashes and double quotes escaped, and Änderung is a SQL LIKE substring
        /// match rather than a regular expression.
        /// </summary>
        public static string GetQueryByOptionen(HistoryTables tb, DateTime dtVon, DateTime dtBis, string user, string Änderung, string start)
        {
            string query;

            DateTime _dtMin = new DateTime();

            query = "select dateDatum,aBemerkung,aUserName,LogID from LoggingTabelle where TabellenID=" + ((int)tb).ToString() + " ";

            if (_dtMin != dtVon)
            {
                query += "AND dateDatum >= '" + DB_Connection.DateTimeToDBString(dtVon) + "' ";
            }
            if (_dtMin != dtBis)
            {
                query += "AND dateDatum <= '" + DB_Connection.DateTimeToDBString(dtBis) + "' ";
            }
            if (user != null && user != "")
            {
                query += "AND aUserName = \"" + user.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            }
            // Whitespace-only text adds no filter here, while the list method treats only null or
            // "" as no filter.
            if (!String.IsNullOrWhiteSpace(Änderung))
            {
                query += "AND aBemerkung LIKE '%" + DbTools.EscapeFullText(Änderung) + "%'";
            }
            return query;
        }

        /// <summary>
        /// Returns true only if the literal text \rightarrow occurs in text. Strings of length 0 or
        /// 1 return false at once; text must not be null.
        /// </summary>
        public static bool TextContainsPfeile(string text)
        {
            if (text.Length > 1)
            {
                if (text.IndexOf(@"\rightarrow") != -1)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        public static string ChangeZeichen(string text)
        {
            string strPfeil = "➞";

            // In the pattern, \\ matches one backslash, so "A \rightarrow B" becomes "A ➞ B" for
            // every occurrence.
            text = Regex.Replace(text, @"\\rightarrow", strPfeil);

            return text;
        }

        public static void CleanHistory(DateTime upto)
        {
            // Deletes entries of every table dated strictly before upto; the date is bound as a
            // parameter.
            User.Current.Datenbankverbindung.nonquery("delete from LoggingTabelle where dateDatum<?", new Parameter[] { new Parameter("dateDatum", upto) });
        }

        public static void CleanHistory(DateTime upto, int tabellenID)
        {
            // Same cutoff as above, limited to a single TabellenID.
            User.Current.Datenbankverbindung.nonquery("delete from LoggingTabelle where tabellenid=" + tabellenID + " AND dateDatum<?", new Parameter[] { new Parameter("dateDatum", upto) });
        }

        public static void Delete(int datensatzID, HistoryTables tabelle)
        {
            try
            {
                // Removes all entries of one record of the given kind. Any exception is discarded,
                // so the caller cannot tell whether the delete failed.
                User.Current.Datenbankverbindung.nonquery("delete from LoggingTabelle where DatensatzID = " + datensatzID.ToString() + " AND TabellenID = " + tabelle.ID.ToString());
            }
            catch (Exception) { }
        }

    }
}
