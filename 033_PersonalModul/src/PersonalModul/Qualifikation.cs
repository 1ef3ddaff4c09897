/*
 * Represents one row of the qualifikation table, owned by a Personal or a Leiharbeiter.
 * Constructors either create the row at once through InsertNew, which reserves the next ID and
 * inserts only the ID and owner column, or read an existing row through Laden. Text fields are
 * held as ZJson values under the current user's ISO 639-2 B language, and Save writes them as JSON
 * together with the language, the dates and the computed Dauer text. The isnew, modified and
 * deleted flags track the row's state across these calls.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using PersonalModul.Leiharbeiter;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PersonalModul
{
    public class Qualifikation
    {
        #region ctor

        /// <summary>
        /// Creates an empty qualification for the Personal; its database row already exists when
        /// the constructor returns.
        /// </summary>
        public Qualifikation(Personal Personal)
        {
            personal = Personal;
            user = personal.user;
            dbConn = user.Datenbankverbindung;

            InsertNew();
        }

        /// <summary>
        /// Qualifikation anlegen
        /// </summary>
        public Qualifikation(PersonalModul.Leiharbeiter.Leiharbeiter Leiharbeiter)
        {
            leiharbeiter = Leiharbeiter;
            user = leiharbeiter.user;
            dbConn = user.Datenbankverbindung;

            InsertNew();
        }

        /// <summary>
        /// Daten einer Qualifikation in eine andere Zuordnung Personal/Leiharbeiter kopieren
        /// </summary>
        public Qualifikation(Personal Personal, Qualifikation Qualifikation)
        {
            personal = Personal;
            user = personal.user;
            dbConn = user.Datenbankverbindung;

            // The source's Leiharbeiter reference is carried over, but because personal is set,
            // InsertNew and Save write the PersID column.
            leiharbeiter = Qualifikation.leiharbeiter;
            DateBis = Qualifikation.DateBis;
            DateVon = Qualifikation.DateVon;

            // ISO 639-2 B
            abschluss = Qualifikation.abschluss.Clone();
            // Clone is called on each of the six ZJson fields; since abschluss is then non-null,
            // InsertNew keeps these values instead of replacing them with empty ones.
            bemerkung = Qualifikation.bemerkung.Clone();
            bewertung = Qualifikation.bewertung.Clone();
            bezeichnung = Qualifikation.bezeichnung.Clone();
            qualifikationsArt = Qualifikation.qualifikationsArt.Clone();
            qualifikationsTyp = Qualifikation.qualifikationsTyp.Clone();

            // Only the language ID is taken over; the Sprache display name stays null here.
            sprachID = Qualifikation.SprachID;

            InsertNew();
        }

        /// <summary>
        /// Bereits vorhandene Qualifikation aus der Datenbank anzeigen
        /// </summary>
        public Qualifikation(Personal Personal, int ID)
        {
            personal = Personal;
            user = personal.user;
            dbConn = user.Datenbankverbindung;

            // The ID must name an existing row, otherwise Laden throws an ApplicationException.
            qualiID = ID;
            Laden();
        }

        public Qualifikation(PersonalModul.Leiharbeiter.Leiharbeiter Leiharbeiter, int ID)
        {
            leiharbeiter = Leiharbeiter;
            user = leiharbeiter.user;
            dbConn = user.Datenbankverbindung;

            qualiID = ID;
            Laden();
        }

        #endregion ctor

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this record was deleted
        /// </summary>
        public bool Deleted
        {
            get { return deleted; }
        }

        public bool IsNew
        {
            // True after InsertNew until the first Save, false after a load or Delete.
            get { return isnew; }
        }

        /// <summary>
        /// Gets a value indicating whether this record was modified
        /// </summary>
        public bool Modified
        {
            get { return modified; }
        }

        /// <summary>
        /// Qualifikation Id
        /// </summary>
        public int QualiID
        {
            get
            {
                return qualiID;
            }
        }

        /// <summary>
        /// glSprachID
        /// </summary>
        public int SprachID
        {
            get { return sprachID; }
            set { sprachID = value; }
        }

        // ISO 639-2 B
        public string Abschluss
        {
            get
            {
                return abschluss.GetString();
            }
            set
            {
                // Replaces the whole ZJson with one built from the current user's language and the
                // value, unlike Bemerkung, which calls SetString on the existing object.
                abschluss = new ZJson(User.Current.ISO639_2B, value);
            }
        }


        public string Bemerkung
        {
            get { return bemerkung.GetString(); }
            set
            {
                bemerkung.SetString(value);
            }
        }

        public string Bewertung
        {
            get
            {
                return bewertung.GetString();
            }
            set { bewertung = new ZJson(User.Current.ISO639_2B, value); }
        }

        public string Bezeichnung
        {
            get
            {

                return bezeichnung.GetString();
            }
            set
            {
                bezeichnung = new ZJson(User.Current.ISO639_2B, value);
            }
        }



        /// <summary>
        /// Zeitraum der Qualifikation berechnen wegen Schaltjahren nicht über Jahre und Monate tatsächlich bestimmbar
        /// Für eine Überschlagsrechnung sollte es eigentlich ausreichen, wir ließen es vornehmlich anzeigen !
        /// </summary>
        public string Dauer
        {
            get
            {
                // Returns an empty string when either date is null.
                if (DateBis == null || DateVon == null)
                {
                    return "";
                }

                int Tage = 0;
                int Monate = 0;
                int Jahre = 0;

                string sTage = "";
                string sMonate = "";
                string sJahre = "";
                if (DateVon.Date.Year == DateBis.Date.Year)
                {
                    if (DateVon.Date.Month == DateBis.Date.Month)
                    {
                        // Same month: the plain day difference, with zero raised to one so a
                        // single-day qualification shows as 1 Tag(e); 3 Mar to 3 Mar gives 1, 3
                        // Mar to 10 Mar gives 7.
                        Tage = DateBis.Date.Day - DateVon.Date.Day;
                        if (Tage == 0)
                        {
                            Tage++;
                        }
                    }
                    else
                    {
                        // Same year, different months: when the end day is before the start day, the
                        // days left in the start month plus the day of the end month, with the whole
                        // months in between. Example: 20 Jan to 5 Mar gives 11 + 5 = 16 days and 1 month.
                        Tage = DateTime.DaysInMonth(DateVon.Date.Year, DateVon.Date.Month) - DateVon.Date.Day;
                        int j = DateVon.Date.Month + 1;
                        Monate = DateBis.Date.Month - j;
                        // When the end day is not earlier than the start day, the months count
                        // fully and the days are the plain difference: 5 Jan to 9 Mar gives Monate
                        // 1, then 2, and Tage 4.
                        if (DateBis.Date.Day >= DateVon.Date.Day)
                        {
                            Monate++;
                            Tage = DateBis.Date.Day - DateVon.Date.Day;
                        }
                        else
                        {
                            Tage = Tage + DateBis.Date.Day;
                        }
                    }
                }
                else
                {
                    // Different years: days left in the start month, months after it up to year
                    // end, full years in between, then the months of the end year. 10 Nov 2020 to
                    // 15 Feb 2022 gives Tage 20, Monate 0, Jahre 1, Monate 2, and since 15 >= 10,
                    // Monate 3 and Tage 5.
                    Tage = DateTime.DaysInMonth(DateVon.Date.Year, DateVon.Date.Month) - DateVon.Date.Day;
                    int i = DateVon.Date.Month + 1;
                    Monate = 12 - i;
                    Jahre = DateBis.Date.Year - DateVon.Date.Year-1;
                    Monate = Monate + DateBis.Date.Month;
                    if (DateBis.Date.Day >= DateVon.Date.Day)
                    {
                        Monate++; // !
                        Tage = DateBis.Date.Day - DateVon.Date.Day;
                    }
                    else
                    {
                        Tage = Tage + DateBis.Date.Day;
                    }

                    // Carries whole years out of the month count: 1 Jan 2020 to 1 Jan 2021 reaches
                    // Monate 12 and Tage 0, which becomes 1 Jahr(e) with no months or days.
                    while (Monate >= 12)
                    {
                        Monate -= 12;
                        Jahre++;
                    }

                }

                // Zero parts are left out; the year and month suffixes end in a space so the parts
                // join as in "1 Jahr(e) 3 Monat(e) 5 Tag(e)", and only the suffix text goes
                // through Sprachtools.Translate.
                if (Tage != 0)
                {
                    sTage=Tage.ToString() + Sprachtools.Translate(" Tag(e)");
                }
                if (Monate != 0)
                {
                    sMonate=Monate.ToString() + Sprachtools.Translate(" Monat(e) ");
                }

                if (Jahre != 0)
                {
                    sJahre=Jahre.ToString() + Sprachtools.Translate(" Jahr(e) ");
                }
                

            return  sJahre+sMonate+sTage;
            }
        }

        // ISO 639-2 B
        public string QualifikationsArt
        {
            get
            {
                
                return qualifikationsArt.GetString();
            }
            set
            {
                qualifikationsArt = new ZJson(User.Current.ISO639_2B, value);
            }
        }

        /// <summary>
        /// Qualifiaktionstyp
        /// ISO 639-2 B
        /// </summary>
        public string QualifikationsTyp
        {
            get
            {
                return qualifikationsTyp.GetString();
            }
            set
            {
                qualifikationsTyp = new ZJson(User.Current.ISO639_2B, value);
            }
        }

        /// <summary>
        /// Sprache
        /// </summary>
        public string Sprache
        {
            get { return sprache; }
            set
            {
                sprache = value;
            }
        }
        #endregion Properties

        #region Methods

        public void Delete()
        {
            // Removes only this row by its ID; deleted is set and isnew cleared, while modified
            // keeps its value.
            dbConn.nonquery(
                "DELETE FROM qualifikation WHERE QualifikationID=" +
                qualiID.ToString());
            deleted = true;
            isnew = false;
        }

        /// <summary>
        /// Eine neue Qualifikation wird zunächst für das übergebene Objekt Personal / Leiharbeiter in der Datenbank erstellt.
        /// </summary>
        public void InsertNew()
        {
            var DEFLANG = WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B;

            // Only abschluss is tested: the copy constructor sets all six fields before calling
            // here, so they are kept, while the other constructors leave them null and get empty
            // ZJson values in the current user's language.
            if(abschluss == null)
            {
                abschluss = new ZJson(DEFLANG);
                bemerkung = new ZJson(DEFLANG);
                bewertung = new ZJson(DEFLANG);
                bezeichnung = new ZJson(DEFLANG);
                qualifikationsArt = new ZJson(DEFLANG) ;
                qualifikationsTyp = new ZJson(DEFLANG);
            
            }

            // ID reservation and insert run in one transaction; the row holds only its ID and the
            // owner column, PersID when personal is set and otherwise LeihArbID, and the remaining
            // columns wait for Save.
            dbConn.BeginTransaction();

            qualiID = dbConn.NextAvailableID("qualifikation", "QualifikationID");
            dbConn.InsertValues(
                "qualifikation",
                new Parameter("QualifikationID", qualiID),
                personal != null ? new Parameter("PersID", personal.PersID) : new Parameter("LeihArbID", leiharbeiter.LeihArbID)
                );

            // The object counts as new and modified until Save clears both flags.
            isnew = true;
            modified = true;
            dbConn.Commit();
        }

        /// <summary>
        /// Eine Qualifikation laden
        /// </summary>
        private void Laden()
        {
            try
            {
                // The left join supplies the stored language name as SPaSprache, which is null
                // when SpracheID matches no sprache row.
                var q = "SELECT q.*, sp.aSprache AS SPaSprache FROM qualifikation q LEFT JOIN sprache sp ON sp.glSprachID = q.SpracheID" +
                    " WHERE q.QualifikationID=" + qualiID.ToString();
                
                using (var r = dbConn.getResultReaderEx(q))
                {
                    var DEFLANG = WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B;

                    if (r.Read())
                    {
                        qualifikationsArt = new ZJson(DEFLANG, r.GetString("aQualifikationsArt"));
                        qualifikationsTyp = new ZJson(DEFLANG, r.GetString("aQualifikationsTyp"));
                        bezeichnung = new ZJson(DEFLANG, r.GetString("aBezeichnung"));
                        abschluss = new ZJson(DEFLANG, r.GetString("aAbschluss"));
                        bemerkung = new ZJson(DEFLANG, r.GetString("aBemerkung"));
                        bewertung = new ZJson(DEFLANG, r.GetString("aBewertung"));
                        sprachID = r.GetNullsafeInt("SpracheID");
                        // formerly, the field was length limited
                        // so longer languagenames were cut
                        // * load the translation from the table "sprache"
                        // * if no translation is present, use the cutted name
                        if (DatensatzToolkit.IsValidID(sprachID) && user.ISO639_2B != ISOcode.GER)
                        {
                            // Languagename was cut, so load the translation
                            var s = new SpracheTable("s");
                            // hard coded original file path,
                            // if the language name is in the file, there is a translation
                            var stmt = 
                                "SELECT IFNULL(spst2.aText,spst1.aText) AS aSprache " +
                                " FROM stringkeysourcefiles sksf" +
                                " JOIN sprachstringfile ssf ON ssf.FileID=sksf.FileID" +
                                " JOIN stringkey sk ON ssf.StringKeyID=sk.StringKeyID" +
                                " JOIN sprachstring spst1 ON sk.StringKeyID=spst1.StringKeyID AND spst1.MandantenspracheID=1" +
                                " LEFT JOIN sprachstring spst2 ON sk.StringKeyID=spst2.StringKeyID AND spst2.MandantenspracheID=" + user.CurrentSprachID.ToString() +
                                " JOIN sprache sp ON sp.aSprache=spst1.aText" +
                                 " WHERE sksf.Filepath=" + DbTools.ValueToDBValue("datenbank\\" + s.TableName + "•" + s.aSprache.ColumnName) +
                                 " AND sp.glSprachID=" + sprachID;
                            // Looks the language name up among the translated strings of the
                            // sprache table's aSprache column and returns the text in the current
                            // user's language, falling back through IFNULL to the text of
                            // MandantenspracheID 1.
                            var l = dbConn.getSingleColumn(stmt);
                            // load the translation
                            if (l != null && l.Count > 0)
                            {
                                // When several rows match, the first returned text is used.
                                Sprache = l[0].ToString();
                            }
                            else
                            {
                                Sprache = r.GetNullsafeString("SPaSprache");
                            }
                        }
                        else
                        {
                            Sprache = r.GetNullsafeString("SPaSprache");
                        }
                        DateBis = r.GetZephirDate("dateBis");
                        DateVon = r.GetZephirDate("dateVon");

                    }
                    else
                    {
                        // This exception is caught by the handler below and replaced by the
                        // general loading error, so callers only ever see that message with the
                        // ID.
                        throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!" + "\n" +
                            "Bitte informieren Sie Ihren Systemadministrator."));
                    }
                }
                // The flags are reset only after a successful read.
                isnew = false;
                modified = false;
                return;
            }
            catch (Exception)
            {
                // Any failure, whether a missing row or a database error, surfaces as this
                // ApplicationException carrying the ID; the caught exception itself is dropped.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Qualifikation #{0}\" aufgetreten.",
                    qualiID));
            }
        }
        /// <summary>
        /// Persönlichen Qualifikationsdaten werden gespeichert
        /// </summary>
        public void Save()
        {
            // Updates every data column, including the owner column chosen by whether personal is
            // null, and Dauer computed at this moment, so aDauer matches the dates being written.
            dbConn.UpdateValues("Qualifikation", "QualifikationID=" + QualiID.ToString(),
                personal == null ? new Parameter("LeihArbID", DB_Connection.IntToDB(leiharbeiter.LeihArbID)) :  new Parameter("PersID", DB_Connection.IntToDB(personal.PersID)),
                new Parameter("aQualifikationsArt", qualifikationsArt.JSON), // ISO 639-2 B
                new Parameter("aQualifikationsTyp", qualifikationsTyp.JSON), // ISO 639-2 B
                new Parameter("aBezeichnung", bezeichnung.JSON),  // ISO 639-2 B
                new Parameter("aAbschluss", abschluss.JSON), // ISO 639-2 B
                new Parameter("aBewertung", bewertung.JSON), // ISO 639-2 B
                new Parameter("aBemerkung", bemerkung.JSON),  // ISO 639-2 B
                new Parameter("SpracheID", DB_Connection.NullsafeInt(SprachID)),
                new Parameter("dateVon", DateVon),
                new Parameter("dateBis", DateBis),
                new Parameter("aDauer", Dauer)
                );
            // Clears modified and isnew; deleted is left as it is.
            modified = false;
            isnew = false;
            
        }
        #endregion Methods

        #region Fields

        public DB_Connection dbConn;

        /// <summary>
        /// The single-owner constructors set one owner; the copy constructor sets personal and
        /// takes leiharbeiter from the source, so both can be set, with personal taking precedence
        /// in InsertNew and Save.
        /// </summary>
        private Personal personal;

        private PersonalModul.Leiharbeiter.Leiharbeiter leiharbeiter;

        public User user;

        #region Databasefields

        /// <summary>
        /// Each constructor assigns all six through InsertNew, cloning or Laden before the getters
        /// call GetString on them.
        /// </summary>
        private ZJson abschluss, bemerkung, bewertung, bezeichnung, qualifikationsArt, qualifikationsTyp;

        public ZephirDate DateBis;

        public ZephirDate DateVon;

        private bool isnew;

        private bool modified;

        private bool deleted;

        private int qualiID;

        /// <summary>
        /// Holds the sprache glSprachID; Save passes it through DB_Connection.NullsafeInt.
        /// </summary>
        private int sprachID;

        private string sprache;
        #endregion Databasefields

        #endregion Fields
    }
}
