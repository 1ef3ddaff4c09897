/*
 * Represents one appointment row of the termine table and keeps it in step with the database. Each
 * constructor that builds a new appointment inserts a bare row at once through InsertNew, so the
 * object has an ID from the start. Save later writes all fields to that row, and Reject deletes
 * the row again while it is still new. Rows are read back through LoadTermin, which rebuilds
 * begin, end and reminder from separate date and time columns. Static helpers list appointments
 * per business partner or project, read holidays, and create, refresh or remove the appointments
 * that belong to a task depending on its status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using Fenvito.Dal.Schema;
using ZephirTable=DatabaseLibrary.Dal.Table;
using ZephirTableColumn=DatabaseLibrary.Dal.TableColumn;
using SelectQuery=WindowsControlLibrary.Dal.SelectQuery;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Interfaces;
using System.Collections.Generic;
using System.Collections;
using WindowsControlLibrary.Base;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Geschäftspartner.TermineControl;
using ProjektModul.Aufgaben;
using DatabaseLibrary.Base;
using Fenvito.Dal.Schema;

namespace PIMModul
{
    /// <summary>
    /// Klasse, die einen Termin kapselt.
    /// </summary>
    public class Termin : IDatensatz, IDatabaseRow, ILockableDatensatz, ITermin
    {
        /// <summary>
        /// Owner of the connection, set by the constructors and by LoadTermin; AbsenderName takes
        /// its table name from here.
        /// </summary>
        private WindowsControlLibrary.Benutzerverwaltung.User user;
        /// <summary>
        /// Connection used by all instance queries. LoadTermin replaces it with the current user's
        /// connection, so the ID constructor's own assignment serves only the first read.
        /// </summary>
        private DB_Connection dbConn;
        private Anschrift anschrift;
        private Priorität priorität;
        private TeilnehmerTyp teilnehmerTyp;

        private DateTime terminBeginn;
        private DateTime terminEnde;

        /// <summary>
        /// Null means no reminder time. LoadTermin sets it to null unless both the reminder date
        /// column and the reminder time column hold values.
        /// </summary>
        private ZephirDate terminErinnerung;
        /// <summary>
        /// Set by Delete both when the row was removed and when it was only flagged.
        /// </summary>
        private bool deleted;
        private bool erinnerung;
        private bool erledigt;
        private bool folgetermin;
        /// <summary>
        /// True from InsertNew until Save; while it is true, Reject deletes the row.
        /// </summary>
        private bool isnew;
        private bool istPrivat;
        private bool modified;
        private bool ohneUhrzeit;
        private bool periodisch;
        private bool sound;

        /// <summary>
        /// User who created the appointment: new ones take the creating user, and copies take the
        /// source's user ID. Save does not write this column, so only InsertNew stores it.
        /// </summary>
        private int absenderID;
        private int ansprechpartnerID;
        private int anzahltage;
        private int aufgabenID;
        private int dringlichkeit;
        private int fahrzeugerinnerungID;
        private int projektID;
        private int userID;

        /// <summary>
        /// Row ID in the table that teilnehmerTyp selects; 0 means no participant.
        /// </summary>
        private int teilnehmerID;
        /// <summary>
        /// Primary key, assigned by InsertNew or read by LoadTermin.
        /// </summary>
        private int terminID;
        private string bemerkungen;
        private string betreff;
        /// <summary>
        /// Initialisiert eine neue Instanz der Termin-Klasse.
        /// </summary>
        public Termin()
            : this(User.Current)
        {
        }

        /// <summary>
        /// Creates and inserts a new appointment for the given user with priority Mittel, no
        /// participant and an empty address. Begin and end start at the connection's GetDate value.
        /// Setting OhneUhrzeit afterwards truncates both to midnight, so a call at 14:30 yields
        /// begin and end at 00:00 of that day. The row exists in the database once this returns.
        /// </summary>
        public Termin(User User)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            userID = user.ID;

            ohneUhrzeit = false;
            teilnehmerTyp = TeilnehmerTyp.Kein;
            priorität = Priorität.Mittel;
            anschrift = new Anschrift();

            this.TerminBeginn = User.Current.Datenbankverbindung.GetDate();
            this.TerminEnde = User.Current.Datenbankverbindung.GetDate();
            this.OhneUhrzeit = true;

            absenderID = userID;

            // Inserts the row now, so ID is valid before Save; if the appointment is discarded,
            // Reject removes the row again.
            InsertNew();
        }

        /// <summary>
        /// Builds an appointment from a reader that is already positioned on a termine row; the
        /// reader is neither advanced nor closed here.
        /// </summary>
        public Termin(IDataReaderEx RD)
        {
            LoadTermin(RD);
        }

        /// <summary>
        /// Makes a new appointment from an existing one. Data and references are copied, Erledigt
        /// is reset to false, Folgetermin is not taken over, a new Anschrift is built from the
        /// source's, and the sender becomes the source's user. The fresh row holds only the
        /// InsertNew columns; the copied values reach the database on Save.
        /// </summary>
        public Termin(Termin Termin)
        {
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;
            userID = user.ID;

            Betreff = Termin.Betreff;
            Bemerkungen = Termin.Bemerkungen;
            Erledigt = false;
            Erinnerung = Termin.Erinnerung;
            Sound = Termin.Sound;
            istPrivat = Termin.IstPrivat;
            periodisch = Termin.Periodisch;
            anzahltage = Termin.Anzahltage;
            TerminBeginn = Termin.TerminBeginn;
            TerminEnde = Termin.TerminEnde;
            TerminErinnerung = Termin.TerminErinnerung;
            OhneUhrzeit = Termin.OhneUhrzeit;
            TeilnehmerID = Termin.TeilnehmerID;
            TeilnehmerTyp = Termin.TeilnehmerTyp;
            AnsprechpartnerID = Termin.AnsprechpartnerID;
            FahrzeugerinnerungID = Termin.FahrzeugerinnerungID;
            ProjektID = Termin.ProjektID;
            aufgabenID = Termin.aufgabenID;
            Priorität = Termin.Priorität;
            Dringlichkeit = Termin.Dringlichkeit;

            anschrift = new Anschrift(Termin.anschrift);
            absenderID = Termin.userID;

            InsertNew();
        }

        /// <summary>
        /// Konstruktor für einen gegebenen Termin.
        /// </summary>
        public Termin(WindowsControlLibrary.Benutzerverwaltung.User User, int ID)
        {

            // Loads an existing appointment by ID. A missing row ends in the exception below
            // rather than in an empty object.
            dbConn = User.Datenbankverbindung;

            using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT * from termine where TerminID=" + ID.ToString()))
            {
                if (rd.Read())
                {
                    LoadTermin(rd);
                    return;
                }
            }

            // Reached only when the query returned no row.
            throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Termin konnte nicht gefunden werden!"));
        }


        #region ITermin Member

        public Anschrift Anschrift
        {
            get
            {
                return this.anschrift;
            }
        }

        public WindowsControlLibrary.TeilnehmerTyp TeilnehmerTyp
        {
            get
            {
                return teilnehmerTyp;
            }
            set
            {
                teilnehmerTyp = value;
            }
        }

        public Priorität Priorität
        {
            get
            {
                return priorität;
            }
            set
            {
                priorität = value;
            }
        }

        /// <summary>
        /// Date part of the beginning. Save writes it to the datedatum column, on which the list
        /// queries filter and sort.
        /// </summary>
        internal DateTime Datum
        {
            get
            {
                return this.terminBeginn.Date;
            }
        }

        /// <summary>
        /// Beginn des Termins.
        /// </summary>
        public DateTime TerminBeginn
        {
            get
            {
                return this.terminBeginn;
            }
            set
            {
                this.terminBeginn = value;
            }
        }

        /// <summary>
        /// Ende des Termins.
        /// </summary>
        public DateTime TerminEnde
        {
            get
            {
                return this.terminEnde;
            }
            set
            {
                this.terminEnde = value;
            }
        }

        public ZephirDate TerminErinnerung
        {
            get
            {
                return this.terminErinnerung;
            }
            set
            {
                this.terminErinnerung = value;
            }
        }

        /// <summary>
        /// Gibt an, ob der Termin schon als gelöscht markiert ist.
        /// </summary>
        public bool Deleted
        {
            get
            {
                return this.deleted;
            }
        }

        /// <summary>
        /// Signalisiert, ob der temporär editiert wird.
        /// </summary>
        public bool Editiermodus
        {
            // Always false; QueryEditmode also returns false and LeaveEditmode does nothing, so no
            // edit state is kept.
            get
            {
                return false;
            }
        }

        public bool Erinnerung
        {
            get
            {
                return this.erinnerung;
            }
            set
            {
                this.erinnerung = value;
            }
        }

        public bool Erledigt
        {
            get
            {
                return this.erledigt;
            }
            set
            {
                this.erledigt = value;
            }
        }

        public bool Folgetermin
        {
            get
            {
                return this.folgetermin;
            }
            set
            {
                this.folgetermin = value;
            }
        }

        public bool IsNew
        {
            get
            {
                return this.isnew;
            }
        }

        public bool IstPrivat
        {
            get
            {
                return this.istPrivat;
            }
            set
            {
                this.istPrivat = value;
            }
        }

        public bool Modified
        {
            get
            {
                return this.modified;
            }
            set
            {
                this.modified = value;
            }
        }


        /// <summary>
        /// Setting true cuts begin and end to midnight, so 09:15 to 10:00 becomes 00:00 to 00:00 of
        /// the same days. Setting false keeps the current values, so times that were cut off are
        /// not restored.
        /// </summary>
        public bool OhneUhrzeit
        {
            get
            {
                return this.ohneUhrzeit;
            }
            set
            {
                if (value == true)
                {
                    this.TerminBeginn = this.TerminBeginn.Date;
                    this.TerminEnde = this.TerminEnde.Date;
                }

                this.ohneUhrzeit = value;
            }
        }

        public bool Periodisch
        {
            get
            {
                return this.periodisch;
            }
            set
            {
                this.periodisch = value;
            }
        }

        public bool Sound
        {
            get
            {
                return this.sound;
            }
            set
            {
                this.sound = value;
            }
        }

        /// <summary>
        /// Read-only; only the constructors and LoadTermin set it.
        /// </summary>
        public int AbsenderID
        {
            get
            {
                return this.absenderID;
            }
        }

        public int AnsprechpartnerID
        {
            get
            {
                return this.ansprechpartnerID;
            }
            set
            {
                this.ansprechpartnerID = value;
            }
        }

        public int Anzahltage
        {
            get
            {
                return this.anzahltage;
            }
            set
            {
                this.anzahltage = value;
            }
        }

        public int AufgabenID
        {
            get
            {
                return this.aufgabenID;
            }
            set
            {
                this.aufgabenID = value;
            }
        }

        public int Dringlichkeit
        {
            get
            {
                return this.dringlichkeit;
            }
            set
            {
                this.dringlichkeit = value;
            }
        }

        public int FahrzeugerinnerungID
        {
            get
            {
                return this.fahrzeugerinnerungID;
            }
            set
            {
                this.fahrzeugerinnerungID = value;
            }
        }

        public int ID
        {
            get
            {
                return this.terminID;
            }
        }

        public int ProjektID
        {
            get
            {
                return this.projektID;
            }
            set
            {
                this.projektID = value;
            }
        }

        /// <summary>
        /// Owner user of the row; Save writes it and CopyTerminTo copies it.
        /// </summary>
        public int User_ID
        {
            get
            {
                return this.userID;
            }
            set
            {
                this.userID = value;
            }
        }

        public int TeilnehmerID
        {
            get
            {
                return teilnehmerID;
            }
            set
            {
                teilnehmerID = value;
            }
        }

        public string Bemerkungen
        {
            get
            {
                return this.bemerkungen;
            }
            set
            {
                this.bemerkungen = value;
            }
        }

        public string Betreff
        {
            get
            {
                return this.betreff;
            }
            set
            {
                this.betreff = value;
            }
        }

        /// <summary>
        /// Resolves the participant's display name from the table that matches TeilnehmerTyp,
        /// joining two name columns with a space. KundeInteressent and LieferantHersteller both
        /// read from kunden, Leiharbeiter from leiharbeiter, and PersonalBewerber from personal. ID
        /// 0 or any other type gives an empty string. Each read runs a query on the current user's
        /// connection.
        /// </summary>
        public string Teilnehmer
        {
            get
            {
                if (TeilnehmerID == 0)
                    return "";

                if (TeilnehmerTyp == TeilnehmerTyp.KundeInteressent || TeilnehmerTyp == TeilnehmerTyp.LieferantHersteller)
                {
                    return WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select ConCat(aFirm1,' ',aFirm2) from kunden where kundenID =" + TeilnehmerID.ToString());
                }
                else if (TeilnehmerTyp == TeilnehmerTyp.Leiharbeiter)
                {
                    return WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select ConCat(aVName,' ',aName) from leiharbeiter where leiharbID =" + TeilnehmerID.ToString());
                }
                else if (TeilnehmerTyp == TeilnehmerTyp.PersonalBewerber)
                {
                    return WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select ConCat(aVName,' ',aName) from personal where persID =" + TeilnehmerID.ToString());
                }

                return "";
            }
        }
        /// <summary>
        /// Returns null when no sender is set, the sender's first and last name from the user table
        /// when found, and the translated "unknown" text when the lookup finds nothing.
        /// </summary>
        public string AbsenderName()
        {
            if (AbsenderID == 0)
                return null;
            string s = dbConn.gettext("select ConCat(aVName,' ',aName) from " + user.table + " where userid = " + absenderID.ToString());
            if (s != null)
                return s;

            return Sprachtools.Translate("nicht bekannt");
        }

        /// <summary>
        /// Removes the row; when a foreign key prevents this, the row is only flagged with
        /// bDeleted. After a hard delete with a valid vehicle reminder ID, the remaining
        /// appointments for that reminder are counted, and when none are left the reminder's
        /// eAnzeigen is set to 0. In the flagged case this check does not run. Exceptions other
        /// than the constraint one propagate and leave deleted false.
        /// </summary>
        public void Delete()
        {
            try
            {
                dbConn.nonquery("DELETE FROM termine WHERE TerminID=" + ID.ToString());

                if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(FahrzeugerinnerungID))
                {
                    IList cnt = dbConn.getSingleColumn("SELECT COUNT(*) FROM termine WHERE FahrzeugErinnerungID =" + FahrzeugerinnerungID.ToString());
                    if (cnt != null && cnt.Count > 0)
                    {
                        // A count of 0 means this was the last appointment for the reminder.
                        if (System.Convert.ToInt32(cnt[0]) <= 0)
                        {
                            dbConn.nonquery("UPDATE fahrzeugerinnerung SET eAnzeigen = 0 WHERE FahrzeugErinnerungID =" + FahrzeugerinnerungID.ToString());
                        }
                    }
                }
            }
            catch (ZephirConstraintException)
            {
                // Ist eine Fremdschlüsselbeziehung vorhanden, wird die Löschung einfach als Flag zur Löschung markiert

                dbConn.nonquery("UPDATE termine SET bDeleted=1 WHERE TerminID=" + ID.ToString());
            }

            deleted = true;
        }

        /// <summary>
        /// Inserts a row that holds only owner, address, all-day flag, priority, the optional
        /// references, participant type and sender, and stores the generated key in terminID.
        /// Subject, notes, times and reminder are written only by Save. It also marks the object as
        /// new and modified.
        /// </summary>
        public void InsertNew()
        {
            terminID = dbConn.InsertValues_ID("termine",
                new Parameter("UserID", userID),
                new Parameter("AnschriftID", anschrift),
                new Parameter("bOhneUhrzeit", ohneUhrzeit),
                new Parameter("ePrioritaet", priorität.ID),
                new Parameter("FahrzeugErinnerungID", DB_Connection.NullsafeInt(fahrzeugerinnerungID)),
                new Parameter("dringlichkeit", dringlichkeit),
                new Parameter("projektID", DB_Connection.NullsafeInt(projektID)),
                new Parameter("aufgabenID", DB_Connection.NullsafeInt(aufgabenID)),
                new Parameter("teilnehmerID", DB_Connection.NullsafeInt(teilnehmerID)),
                new Parameter("eTeilnehmerTyp", teilnehmerTyp),
                new Parameter("AbsenderID", absenderID));

            modified = true;
            isnew = true;
        }

        public void LeaveEditmode()
        {
        }

        /// <summary>
        /// Fills every field from the current reader row. Begin comes from the date column plus the
        /// time of day of the time column, and end from begin's date plus the end time. Date D with
        /// times 09:00 and 17:30 therefore gives D 09:00 to D 17:30, so a loaded end falls on
        /// begin's day. End stays unchanged when the end time is null.
        /// </summary>
        private void LoadTermin(IDataReaderEx RD)
        {
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;
            terminID = RD.GetNullsafeInt("Terminid");
            userID = RD.GetNullsafeInt("UserID");
            Betreff = RD.GetString("aBetreff");
            Bemerkungen = RD.GetString("aBemerkungen");

            TerminBeginn = RD.GetDateTime("dateDatum");
            if (RD.GetZephirDate("DateUhrzeit") != null)
                TerminBeginn = terminBeginn.Date.Add(RD.GetDateTime("Dateuhrzeit").TimeOfDay);

            if (RD.GetZephirDate("DateUhrzeitEnde") != null)
                TerminEnde = terminBeginn.Date.Add(RD.GetDateTime("Dateuhrzeitende").TimeOfDay);

            TerminErinnerung = RD.GetZephirDate("dateErinnerungdatum");
            // Rebuilt the same way from its date and time columns; if either is null, the reminder
            // becomes null.
            if (RD.GetZephirDate("dateErinnerunguhrzeit") != null && terminErinnerung != null)
                TerminErinnerung = terminErinnerung.Date.Date.Add(RD.GetDateTime("dateErinnerunguhrzeit").TimeOfDay);
            else
                TerminErinnerung = null;

            Erledigt = RD.GetBoolean("bErledigt");
            istPrivat = RD.GetBoolean("bArt");
            Erinnerung = RD.GetBoolean("bErinnerung");
            Sound = RD.GetBoolean("bSound");
            periodisch = RD.GetBoolean("bperiodisch");
            anzahltage = RD.GetInt32("anzahltage");
            ohneUhrzeit = RD.GetBoolean("bOhneUhrzeit");
            teilnehmerID = RD.GetNullsafeInt("teilnehmerID");
            projektID = RD.GetNullsafeInt("projektID");
            fahrzeugerinnerungID = RD.GetNullsafeInt("FahrzeugErinnerungID");
            aufgabenID = RD.GetNullsafeInt("aufgabenID");

            // If reading or resolving the priority throws, Niedrig is used; new appointments start
            // at Mittel instead.
            try
            {
                priorität = Priorität.GetByID(RD.GetInt32("ePrioritaet"));
            }
            catch
            {
                priorität = Priorität.Niedrig;
            }

            ansprechpartnerID = RD.GetNullsafeInt("AnsprechpartnerID");
            dringlichkeit = RD.GetNullsafeInt("dringlichkeit");

            // Manuell is stored but treated as Kein here, and a failed lookup also yields Kein.
            try
            {
                teilnehmerTyp = TeilnehmerTyp.GetByID(RD.GetInt32("eTeilnehmerTyp"));

                if (teilnehmerTyp == TeilnehmerTyp.Manuell)
                    teilnehmerTyp = TeilnehmerTyp.Kein;
            }
            catch
            {
                teilnehmerTyp = TeilnehmerTyp.Kein;
            }

            // A contact person is kept only together with a participant type; with Kein its ID is
            // cleared.
            if (teilnehmerTyp == TeilnehmerTyp.Kein)
                ansprechpartnerID = 0;

            absenderID = RD.GetNullsafeInt("AbsenderID");
            // An address ID of 0 gives a new empty address; otherwise the address is loaded by ID.
            if (RD.GetNullsafeInt("AnschriftID") == 0)
                anschrift = new Anschrift();
            else
                anschrift = new Anschrift(RD.GetNullsafeInt("AnschriftID"));
        }

        public bool QueryEditmode()
        {
            return false;
        }

        /// <summary>
        /// Discards a new appointment by deleting the row InsertNew created. For an appointment
        /// that is already saved, only the modified flag is cleared and the field values stay as
        /// they are.
        /// </summary>
        public void Reject()
        {
            if (isnew)
                Delete();

            modified = false;
        }

        /// <summary>
        /// Writes all fields to the existing row. datedatum receives only the date part of the
        /// beginning. Both reminder columns receive the full reminder value, and LoadTermin puts it
        /// back together from date and time. The address is saved first, so that the row gets the
        /// ID of a new one. IsNew is then cleared, so Reject no longer deletes.
        /// </summary>
        public void Save()
        {
            Anschrift.Save();
            dbConn.UpdateValues("termine", "TerminID=" + ID.ToString(),
                new Parameter("AnschriftID", anschrift),
                new Parameter("UserID", this.User_ID),
                new Parameter("abetreff", Betreff),
                new Parameter("abemerkungen", Bemerkungen),
                new Parameter("berledigt", Erledigt),
                new Parameter("bArt", istPrivat),
                new Parameter("berinnerung", Erinnerung),
                new Parameter("bsound", Sound),
                new Parameter("FahrzeugErinnerungID", DB_Connection.NullsafeInt(fahrzeugerinnerungID)),
                new Parameter("datedatum", Datum),
                new Parameter("dateUhrzeit", TerminBeginn),
                new Parameter("dateUhrzeitEnde", TerminEnde),
                new Parameter("dateErinnerungdatum", TerminErinnerung),
                new Parameter("dateErinnerungUhrzeit", TerminErinnerung),
                new Parameter("bperiodisch", periodisch),
                new Parameter("anzahltage", anzahltage),
                new Parameter("bOhneUhrzeit", ohneUhrzeit),
                new Parameter("ePrioritaet", priorität.ID),
                new Parameter("dringlichkeit", dringlichkeit),
                new Parameter("projektID", DB_Connection.NullsafeInt(projektID)),
                new Parameter("aufgabenID", DB_Connection.NullsafeInt(aufgabenID)),
                new Parameter("teilnehmerID", DB_Connection.NullsafeInt(teilnehmerID)),
                new Parameter("eTeilnehmerTyp", teilnehmerTyp),
                new Parameter("AnsprechpartnerID", DB_Connection.NullsafeInt(AnsprechpartnerID)));

            isnew = false;
            modified = false;
        }


        /// <summary>
        /// Marks changes without touching isnew.
        /// </summary>
        public void SetModified()
        {
            modified = true;
        }

        #endregion

        /// <summary>
        /// True when at least one row in termineversendung refers to this appointment; a null count
        /// gives false.
        /// </summary>
        public bool TerminNochNichtBestätigt()
        {
            object anzahl = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM termineversendung WHERE TerminID=" + terminID.ToString());
            return (anzahl != null && System.Convert.ToInt32(anzahl) > 0);
        }

        /// <summary>
        /// Copies the editable values into another existing instance without saving it. The target
        /// keeps its own ID, address and sender. Begin and end are set before OhneUhrzeit, so when
        /// the flag is true the copied times are cut to midnight in the target.
        /// </summary>
        public void CopyTerminTo(ref Termin termin)
        {
            termin.TeilnehmerTyp = TeilnehmerTyp;
            termin.Priorität = Priorität;
            termin.TerminBeginn = this.TerminBeginn;
            termin.TerminEnde = this.TerminEnde;
            termin.TerminErinnerung = this.TerminErinnerung;
            termin.Erinnerung = this.Erinnerung;
            termin.Erledigt = this.Erledigt;
            termin.Folgetermin = this.Folgetermin;
            termin.IstPrivat = this.IstPrivat;
            termin.Modified = this.Modified;
            termin.OhneUhrzeit = this.OhneUhrzeit;
            termin.Periodisch = this.Periodisch;
            termin.Sound = this.Sound;
            termin.AnsprechpartnerID = this.AnsprechpartnerID;
            termin.Anzahltage = this.Anzahltage;
            termin.AufgabenID = this.AufgabenID;
            termin.Dringlichkeit = this.Dringlichkeit;
            termin.FahrzeugerinnerungID = this.FahrzeugerinnerungID;
            termin.ProjektID = this.ProjektID;
            termin.User_ID = this.User_ID;
            termin.TeilnehmerID = this.TeilnehmerID;
            termin.Bemerkungen = this.Bemerkungen;
            termin.Betreff = this.Betreff;
        }

        /// <summary>
        /// Fills an appointment from a task and saves it. Subject and notes come from the task's
        /// name and description, and the project ID is 0 when the task has no project.
        /// </summary>
        private static void AufgabenTerminAktualisieren(Termin T, Aufgabe Aufgabe)
        {
            T.Betreff = Aufgabe.Bezeichnung;
            T.Bemerkungen = Aufgabe.Beschreibung;
            T.AufgabenID = Aufgabe.ID;
            T.ProjektID = (Aufgabe.Projekt == null) ? 0 : Aufgabe.Projekt.ID;

            // New or released tasks pass Start ahead of Abschluss to Coalesce, and other states
            // pass Abschluss first; the connection's GetDate comes last in both. The end always
            // puts Abschluss first. Both values are cut to midnight.
            if (Aufgabe.Aufgabenstatus == AufgabenStatus.Freigegeben || Aufgabe.Aufgabenstatus == AufgabenStatus.Neu)
                T.TerminBeginn = Util.Coalesce(Aufgabe.Start, Aufgabe.Abschluss, User.Current.Datenbankverbindung.GetDate()).Date;
            else
                T.TerminBeginn = Util.Coalesce(Aufgabe.Abschluss, Aufgabe.Start, User.Current.Datenbankverbindung.GetDate()).Date;

            T.TerminEnde = Util.Coalesce(Aufgabe.Abschluss, Aufgabe.Start, User.Current.Datenbankverbindung.GetDate()).Date;

            // TerminBeginn was just set to a date with no time part, so its time of day is zero
            // and this sets OhneUhrzeit to true.
            T.OhneUhrzeit = T.TerminBeginn.TimeOfDay.TotalSeconds == 0;

            // Niedrig and Hoch map directly; Normal and any other task priority become Mittel.
            if (Aufgabe.Aufgabenpriorität == AufgabenPriorität.Niedrig)
            {
                T.Priorität = Priorität.Niedrig;
            }
            else if (Aufgabe.Aufgabenpriorität == AufgabenPriorität.Hoch)
            {
                T.Priorität = Priorität.Hoch;
            }
            else if (Aufgabe.Aufgabenpriorität == AufgabenPriorität.Normal)
            {
                T.Priorität = Priorität.Mittel;
            }
            else
            {
                T.Priorität = Priorität.Mittel;
            }

            // Saves on every call, so callers that change the appointment afterwards must save
            // again.
            T.Save();
        }

        /// <summary>
        /// Termine des gegebenen Geschäftspartners
        /// </summary>
        public static ITermin[] GeschäftspartnerTermine(int GeschäftspartnerID, ZephirDate Von, ZephirDate Bis)
        {
            // Business partners are participants of the KundeInteressent or LieferantHersteller
            // type; rows of other types with the same ID are not matched.
            string query = "SELECT terminID from termine where (eTeilnehmerTyp = " + TeilnehmerTyp.KundeInteressent.ID.ToString() +
                " or eTeilnehmerTyp = " + TeilnehmerTyp.LieferantHersteller.ID.ToString() +
                ") and TeilnehmerID=" + GeschäftspartnerID.ToString();

            // A null bound leaves that side open; both bounds include the given day.
            if (Von != null)
                query += " and dateDatum>=" + DbTools.ValueToDBValue(Von.Date);

            if (Bis != null)
                query += " and dateDatum<=" + DbTools.ValueToDBValue(Bis.Date);

            // Sorts by day, then all-day entries before timed ones (the descending flag puts true
            // first), then by time and priority.
            query += " order by dateDatum, bOhneUhrzeit DESC, dateuhrzeit, ePrioritaet";

            // Each ID is loaded again through the ID constructor, one query per appointment, and
            // the sort order is kept.
            List<int> IDs = User.Current.Datenbankverbindung.getSingleColumn_Int32(query);
            List<Termin> termine = new List<Termin>();

            foreach (int id in IDs)
            {
                termine.Add(new Termin(User.Current, id));
            }

            // The Termin array is returned as ITermin[] through array covariance.
            return termine.ToArray();
        }

        /// <summary>
        /// Returns the holidays stored under the BundID of the current Mandant's address, in reader
        /// order.
        /// </summary>
        public static DateTime[] GetFeiertage()
        {
            List<DateTime> Feiertage = new List<DateTime>();

            using (DataReaderEx Reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT dateFeiertag FROM feiertage WHERE BLandID=" + User.Current.Mandant.Anschrift.BundID.ToString()))
            {
                while (Reader.Read())
                {
                    Feiertage.Add(Reader.GetDateTime(0));
                }
            }

            return Feiertage.ToArray();
        }

        /// <summary>
        /// Uses the same date filter, order and loading as GeschäftspartnerTermine, but selects by
        /// project ID only.
        /// </summary>
        public static ITermin[] ProjektTermine(int ProjektID, ZephirDate Von, ZephirDate Bis)
        {
            string query = "SELECT terminID from termine where projektID=" + ProjektID.ToString();

            if (Von != null)
                query += " and dateDatum>=" + DbTools.ValueToDBValue(Von.Date);

            if (Bis != null)
                query += " and dateDatum<=" + DbTools.ValueToDBValue(Bis.Date);

            query += " order by dateDatum, bOhneUhrzeit DESC, dateuhrzeit, ePrioritaet";

            List<int> IDs = User.Current.Datenbankverbindung.getSingleColumn_Int32(query);
            List<Termin> termine = new List<Termin>();

            foreach (int id in IDs)
            {
                termine.Add(new Termin(User.Current, id));
            }

            return termine.ToArray();
        }

        /// <summary>
        /// Neuen PIM-Termin erstellen
        /// </summary>
        public static void TerminErstellen(string Betreff, DateTime Datum, string Beschreibung, int ErinnerungID)
        {
            // The constructor inserts the row and truncates its times. The values below replace
            // them, and OhneUhrzeit false keeps the time of Datum. Save then writes everything,
            // including the vehicle reminder ID.
            Termin T = new Termin(User.Current);
            T.Betreff = Betreff;
            T.Bemerkungen = Beschreibung;
            T.IstPrivat = false;
            T.TerminBeginn = Datum;
            T.TerminEnde = Datum;
            T.OhneUhrzeit = false;
            T.Erinnerung = false;
            T.FahrzeugerinnerungID = ErinnerungID;

            T.Save();
        }

        /// <summary>
        /// Brings the appointments linked to a task in line with its status. Tasks that are new,
        /// finished, cancelled or interrupted lose all their appointments. Otherwise a missing
        /// appointment is created for the Auftraggeber and, when another person works on the task,
        /// sent to that person's user. In Prüfungsphase with separate Auftraggeber and Bearbeiter,
        /// existing appointments are replaced by one test phase appointment; in all other cases
        /// each existing appointment is refreshed from the task.
        /// </summary>
        public static void TerminZuweisungFürAufgabeAktualisieren(Aufgabe Aufgabe)
        {
            TermineTable termineTable = Tables.Termine;
            SelectQuery query = new SelectQuery();
            query.Select(termineTable.TerminID);
            query.From(termineTable);
            query.Where(termineTable.AufgabenID == Aufgabe.ID);

            // IDs of all appointments linked to the task, across all users.
            IList termine = User.Current.Datenbankverbindung.getSingleColumn(query.QueryString);
            
            if (Aufgabe.Aufgabenstatus == AufgabenStatus.Neu || Aufgabe.Aufgabenstatus == AufgabenStatus.Abgeschlossen ||
                Aufgabe.Aufgabenstatus == AufgabenStatus.Abgebrochen || Aufgabe.Aufgabenstatus == AufgabenStatus.Unterbrochen)
            {
                if (termine.Count > 0)
                {
                    User.Current.Datenbankverbindung.nonquery("delete from termine where aufgabenID=" + Aufgabe.ID.ToString());
                }
            }
            else
            {
                if (termine.Count == 0)
                {
                    // Built through the user constructor, so the row is inserted before the task
                    // data is filled in and saved.
                    Termin T = new Termin(Aufgabe.Auftraggeber);
                    AufgabenTerminAktualisieren(T, Aufgabe);

                    //Wenn der Mitarbeiter der Auftraggeber ist und die Aufgabe sich selbst übertragen hat
                    //brauchen wir keine Sendung an sich selbst machen
                    if (Aufgabe.Auftraggeber.PersID != Aufgabe.Bearbeiter.ID)
                    {
                        // Maps the Bearbeiter's ID to a user ID through PersID; when no user
                        // matches, no send record is created.
                        string id = User.Current.Datenbankverbindung.gettext("SELECT UserID FROM user WHERE PersID=" + Aufgabe.Bearbeiter.ID.ToString());

                        if (id != null)
                        {
                            // Send record from the Auftraggeber to the Bearbeiter's user for the
                            // new appointment.
                            SendenAn si = new SendenAn(T.ID, Aufgabe.Auftraggeber.ID, System.Convert.ToInt32(id));
                            si.Save();
                        }
                    }
                }
                else
                {
                    if (Aufgabe.Aufgabenstatus == AufgabenStatus.Prüfungsphase && Aufgabe.Auftraggeber.PersID != Aufgabe.Bearbeiter.ID)
                    {
                        // Old appointments are removed before the test phase appointment is made,
                        // so only that one remains.
                        User.Current.Datenbankverbindung.nonquery("delete from termine where aufgabenID=" + Aufgabe.ID.ToString());

                        Termin testTermin = new Termin(Aufgabe.Auftraggeber);
                        AufgabenTerminAktualisieren(testTermin, Aufgabe);
                        // AufgabenTerminAktualisieren has already saved once; the prefixed subject
                        // is written by the second Save.
                        testTermin.Betreff = "Testphase: " + testTermin.Betreff;
                        testTermin.Save();

                        string id = User.Current.Datenbankverbindung.gettext("SELECT UserID FROM user WHERE PersID=" + Aufgabe.Bearbeiter.ID.ToString());

                        if (id != null)
                        {
                            SendenAn si = new SendenAn(testTermin.ID, Aufgabe.Auftraggeber.ID, System.Convert.ToInt32(id));
                            si.Save();
                        }
                    }
                    else
                    {
                        // IDs arrive as items of the untyped list and are parsed to int; each
                        // appointment is reloaded, then refreshed and saved.
                        foreach (string i in termine)
                        {
                            Termin T = new Termin(User.Current, int.Parse(i));
                            AufgabenTerminAktualisieren(T, Aufgabe);
                        }
                    }
                }
            }
        }
    }
}
