/*
 * Represents one sick note row of the Krankmeldungen table, with its date range, KrankJahr, booked
 * flag, doctor details, address and a type text from krankmeldungsart. A new note comes from the
 * Personal constructor and is marked new, so Save inserts it under an ID from NextAvailableID. A
 * stored note is loaded by the ID constructor, which passes itself to the static
 * KrankmeldungenLaden. The same loader also builds lists from ID lists in batches for KrankListe.
 * SplitKrankmeldung removes a date range from a note by trimming it, deleting it, or saving a
 * second note. GetKrankmeldungs caches type texts in a static dictionary shared by all instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using PersonalModul.PersonalEinrichtung.Jahresabschluss;
using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;

using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Arbeitszeiterfassung
{
    public class Krankmeldung
    {
        /// <summary>
        /// Process-wide cache from type ID to text, filled only by GetKrankmeldungs; entries are
        /// never removed.
        /// </summary>
        public static Dictionary<int, string> HTKrankmeldungsart = new Dictionary<int, string>();

        public DB_Connection dbConn;
        private bool deleted;
        public bool Gebucht;
        private bool isnew;
        private bool modified;
        /// <summary>
        /// Fiscal-year bucket compared against Personal.AktAbschlussJahr by KrankListe.TageAkt.
        /// </summary>
        public int KrankJahr;
        private int krankmeldID;
        public int krankmeldungsartID;

        public int PersID;
        private Personal mitarbeiter;
        public User user;
        public string ArztFax;
        public string ArztName;
        public string ArztTel;
        public string ArztVorw;
        public string ArztVorwFax;
        public string Bemerkungen;
        public Anschrift AnschriftArzt;
        public ZephirDate KrankBis;
        public ZephirDate KrankVon;

        /// <summary>
        /// Type text held as a ZJson tagged with the current user's ISO639_2B code; it is replaced
        /// on load and by the Krankmeldungsart setter.
        /// </summary>
        private ZJson krankmeldungsart;


        /// <summary>
        /// Used only by the loader, which sets every other field itself.
        /// </summary>
        private Krankmeldung()
        {
            krankmeldungsart = new ZJson(User.Current.ISO639_2B);
        }

        public Krankmeldung(Personal Pers)
        {
            mitarbeiter = Pers;
            user = mitarbeiter.user;
            dbConn = user.Datenbankverbindung;
            AnschriftArzt = new Anschrift();
            // When LetzterJahresabschluss returns 0, the note is placed two years after
            // AktAbschlussJahr, otherwise one; with AktAbschlussJahr N this gives N+2 or N+1.
            if (Jahresabschluss.LetzterJahresabschluss() == 0)
            {
                KrankJahr = mitarbeiter.AktAbschlussJahr + 2;
            }
            else
            {
                KrankJahr = mitarbeiter.AktAbschlussJahr + 1;
            }

            KrankmeldungsartID = 0;
            krankmeldungsart = new ZJson(User.Current.ISO639_2B);
            // Marks the note new so that its first Save inserts a row.
            InsertNew();
        }

        public Krankmeldung(Personal Pers, int ID)
        {
            krankmeldID = ID;
            krankmeldungsart = new ZJson(User.Current.ISO639_2B);
            // Fills this instance from the database; the loader returns null once this object is
            // set, and raises an ApplicationException if the row is not found.
            KrankmeldungenLaden(Pers, this, null, "");
        }

        public Personal Personal
        {
            get { return mitarbeiter; }
        }

        public bool Deleted
        {
            get { return deleted; }
        }

        public bool IsNew
        {
            get { return isnew; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public int KrankmeldID
        {
            get { return krankmeldID; }
        }

        public int KrankmeldungsartID
        {
            get { return krankmeldungsartID; }
            set { krankmeldungsartID = value; }
        }

        public string Krankmeldungsart
        {
            get
            {
                // Type ID 0 means no type, so an empty string is returned whatever text is stored.
                if (KrankmeldungsartID == 0) return "";
                return krankmeldungsart.GetString();
            }
            set { krankmeldungsart = new ZJson(User.Current.ISO639_2B, value); }
        }

        public void Delete()
        {
            // A database delete is issued only for an ID that DatensatzToolkit accepts; the flags
            // are set either way, so a later Save would insert again under a fresh ID.
            if (DatensatzToolkit.IsValidID(KrankmeldID))
            {
                dbConn.nonquery("DELETE FROM Krankmeldungen WHERE KrankmeldID=" + KrankmeldID.ToString());
            }
            isnew = true;
            deleted = true;
        }

        public void InsertNew()
        {
            isnew = true;
        }

        public int KrankenTage(DateTime Von, DateTime Bis)
        {
            // An unset start or end yields 0 days instead of calling the calendar.
            if (Von == DateTime.MinValue || Bis == DateTime.MinValue)
            {
                return 0;
            }
            return Betriebskalendar.AnzahlArbeitstageImZeitraum(Von, Bis, mitarbeiter.ID);
        }

        public void Save()
        {
            // The address is saved first so that its AnschriftID can go into the insert; the
            // update branch writes neither KrankmeldID nor AnschriftArztID.
            AnschriftArzt.Save();
            if (isnew)
            {
                // A new row always gets a fresh ID from NextAvailableID.
                krankmeldID = dbConn.NextAvailableID("Krankmeldungen", "KrankmeldID");
                Parameter[] param =
                {
                    new Parameter("KrankmeldID", krankmeldID),
                    new Parameter("AnschriftArztID", AnschriftArzt.AnschriftID),
                    new Parameter("PersID", DB_Connection.IntToDB(mitarbeiter.PersID)),
                    new Parameter("KrankmeldungsartID", KrankmeldungsartID),
                    new Parameter("dateKrankVon", KrankVon),
                    new Parameter("dateKrankBis", KrankBis),
                    new Parameter("jahr", KrankJahr),
                    new Parameter("aArztName", ArztName),
                    new Parameter("aArztVorw", ArztVorw),
                    new Parameter("aArztTel", ArztTel),
                    new Parameter("aArztVorwFax", ArztVorwFax),
                    new Parameter("aArztFax", ArztFax),
                    new Parameter("aBemerkungen", Bemerkungen),
                    new Parameter("bGebucht", Gebucht)
                };
                dbConn.InsertValues("Krankmeldungen", param);
                modified = true;
            }
            else
            {
                Parameter[] param =
                {
                    new Parameter("PersID", DB_Connection.IntToDB(mitarbeiter.PersID)),
                    new Parameter("KrankmeldungsartID", KrankmeldungsartID),
                    new Parameter("dateKrankVon", KrankVon),
                    new Parameter("dateKrankBis", KrankBis),
                    new Parameter("jahr", KrankJahr),
                    new Parameter("aArztName", ArztName),
                    new Parameter("aArztVorw", ArztVorw),
                    new Parameter("aArztTel", ArztTel),
                    new Parameter("aArztVorwFax", ArztVorwFax),
                    new Parameter("aArztFax", ArztFax),
                    new Parameter("aBemerkungen", Bemerkungen),
                    new Parameter("bGebucht", Gebucht)
                };
                dbConn.UpdateValues("Krankmeldungen", "KrankmeldID=" + krankmeldID.ToString(), param);
            }
            // After either branch the object counts as stored and unchanged.
            isnew = false;
            modified = false;
        }


        public void SplitKrankmeldung(ZephirDate Von, ZephirDate Bis)
        {
            // SplitKrankmeldung removes [Von, Bis] from [KrankVon, KrankBis]. This case covers a
            // cut at the start: for note 1–10 cut by 1–3, KrankVon moves to 4, leaving 4–10.
            if (Bis >= KrankVon && Bis < KrankBis && Von <= KrankVon)
            {
                KrankVon = new ZephirDate(Bis.Date.AddDays(1));
            }
            // The cut covers the whole note, so the note is deleted and not saved. Note 1–10 cut
            // by 1–10 fails the first test because Bis is not before KrankBis, and lands here.
            if (Von <= KrankVon && Bis >= KrankBis)
            {
                Delete();
                return;
            }
            // A cut at the end: for note 1–10 cut by 8–12, KrankBis becomes 7.
            if (Von <= KrankBis && Von > KrankVon && Bis >= KrankBis)
            {
                KrankBis = new ZephirDate(Von.Date.AddDays(-1));
            }
            // A cut inside the note: for note 1–10 cut by 4–6, this note keeps 1–3 and K2 gets
            // 7–10. K2 takes its KrankJahr from its own constructor, and its Gebucht stays false
            // because neither value is copied.
            if (Von > KrankVon && Bis < KrankBis)
            {
                Krankmeldung K2 = new Krankmeldung(mitarbeiter);
                K2.KrankVon = KrankVon;
                K2.KrankBis = KrankBis;
                K2.KrankmeldungsartID = KrankmeldungsartID;

                K2.AnschriftArzt.Übernehmen(AnschriftArzt);
                K2.ArztFax = ArztFax;
                K2.ArztName = ArztName;
                K2.ArztTel = ArztTel;
                K2.ArztVorw = ArztVorw;
                K2.ArztVorwFax = ArztVorwFax;
                K2.Bemerkungen = Bemerkungen;
                KrankBis = new ZephirDate(Von.Date.AddDays(-1));
                K2.KrankVon = new ZephirDate(Bis.Date.AddDays(1));
                K2.Save();
            }
            // Reached in every case except a full delete; when the ranges do not overlap, the
            // unchanged note is simply saved again.
            Save();
        }

        public static string GetKrankmeldungs(int ID)
        {
            if (HTKrankmeldungsart == null)
            {
                HTKrankmeldungsart = new Dictionary<int, string>();
            }
            if (HTKrankmeldungsart.ContainsKey(ID))
            {
                return HTKrankmeldungsart[ID];
            }
            // A missing text becomes "" and is cached too, so an unknown ID is queried only once.
            string Text = User.Current.Datenbankverbindung.gettext("SELECT Krankmeldungsart FROM krankmeldungsart WHERE KrankmeldungsartID=" + ID.ToString());
            if (Text == null) Text = "";

            if (!HTKrankmeldungsart.ContainsKey(ID))
            {
                HTKrankmeldungsart.Add(ID, Text);
            }
            return Text;
        }

        /// <summary>
        /// Two modes. With Referenz set, only that object's ID is queried; the first row fills it
        /// and null is returned. Without Referenz, the IDs are queried in batches of 200 and an
        /// ArrayList of new objects is returned.
        /// </summary>
        public static ArrayList KrankmeldungenLaden(Personal Pers, Krankmeldung Referenz, IList IDs, string OrderBy)
        {
            ArrayList Krankmeldungen = new ArrayList();
            if (Referenz == null)
            {
                if (IDs == null || IDs.Count == 0)
                {
                    return Krankmeldungen;
                }
            }

            int startId = 0;
            const int maxsize = 200;
            do
            {
                // The leading "0" gives the comma-joined list a first element, so IDs 5 and 7
                // become "0,5,7".
                string pars = "0";
                if (Referenz != null)
                {
                    pars = Referenz.krankmeldID.ToString();
                }
                else
                {
                    for (int i = startId; i < startId + maxsize && i < IDs.Count; i++)
                    {
                        pars += "," + IDs[i].ToString();
                    }
                }
                // With 450 IDs, the batches cover indexes 0–199, 200–399 and 400–449; after the
                // third batch startId is 600 and the loop ends. OrderBy sorts within each batch
                // only.
                startId += maxsize;

                try
                {
                    // The inner JOIN returns only notes whose KrankmeldungsartID has a row in
                    // krankmeldungsart.
                    using (IDataReaderEx rs = Pers.user.Datenbankverbindung.getResultReaderEx(
                        "SELECT k.*,a.Krankmeldungsart FROM Krankmeldungen k JOIN krankmeldungsart a ON a.KrankmeldungsartID = k.KrankmeldungsartID WHERE k.KrankmeldID IN (" + pars + ") " + OrderBy))
                    {
                        while (rs.Read())
                        {
                            Krankmeldung Referenz2 = (Referenz == null ? new Krankmeldung() : Referenz);
                            Referenz2.mitarbeiter = Pers;
                            Referenz2.user = Pers.user;
                            Referenz2.dbConn = Pers.user.Datenbankverbindung;
                            Referenz2.krankmeldID = DB_Connection.DBToInt(rs["KrankmeldID"]);
                            Referenz2.PersID = DB_Connection.DBToInt(rs["PersID"]);
                            Referenz2.KrankVon = rs.GetZephirDate("dateKrankVon");
                            Referenz2.KrankBis = rs.GetZephirDate("dateKrankBis");
                            Referenz2.KrankJahr = (int) rs["jahr"];
                            Referenz2.krankmeldungsartID = rs.GetNullsafeInt("KrankmeldungsartID");
                            Referenz2.krankmeldungsart = new ZJson(User.Current.ISO639_2B, rs.GetString("Krankmeldungsart"));
                            Referenz2.ArztName = (string) rs["aArztName"];
                            Referenz2.ArztVorw = (string) rs["aArztVorw"];
                            Referenz2.ArztTel = (string) rs["aArztTel"];
                            Referenz2.ArztVorwFax = (string) rs["aArztVorwFax"];
                            Referenz2.ArztFax = (string) rs["aArztFax"];
                            Referenz2.Bemerkungen = (string) rs["aBemerkungen"];
                            Referenz2.Gebucht = rs.GetBoolean("bGebucht");
                            Referenz2.AnschriftArzt = new Anschrift(DB_Connection.DBToInt(rs["AnschriftArztID"]));
                            Referenz2.isnew = false;
                            Referenz2.modified = false;

                            if (Referenz != null)
                            {
                                // In reference mode the first row completes the work.
                                return null;
                            }
                            Krankmeldungen.Add(Referenz2);
                        }

                        if (Referenz != null)
                            throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
                    }
                }
                catch (Exception)
                {
                    // Any exception in a batch, including the "no records" one thrown just above,
                    // surfaces as this single translated message.
                    throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Krankmeldung aufgetreten."));
                }
            } while (IDs.Count > startId);
            return Krankmeldungen;
        }
    }
}
