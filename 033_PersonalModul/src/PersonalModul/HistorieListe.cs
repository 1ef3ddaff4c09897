/*
 * Keeps the work history of one employee, applicant or contract worker in the arbeitshistorie
 * table. ArbeitshistorieEintrag maps one row and inserts, updates or deletes it, each in its own
 * transaction that is rolled back and rethrown on failure. ArbeitshistorieListe holds the entries
 * for one Personal or one Leiharbeiter. Its constructors that take a User load the existing rows,
 * while the constructors without one insert a single new row built from the person's current
 * dates. PersonalArt lists the kinds of person whose ids are stored in the eArt column.
 */
namespace PersonalModul
{
    using System.Collections.Generic;
    using DatabaseLibrary;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Base;
    /// <summary>
    /// One arbeitshistorie row; ID stays zero until Speichern or Laden assigns it.
    /// </summary>
    public class ArbeitshistorieEintrag
    {
        private PersonalArt                     art;
        private DB_Connection                   dbConn;
        private User                            user;
        private ZephirDate                      austrittsDatum;
        private ZephirDate                      eintrittsDatum;
        private int                             id;
        /// <summary>
        /// Each constructor sets only one of these two ids, and the other stays 0; both are passed
        /// through DB_Connection.NullsafeInt when written.
        /// </summary>
        private int                             leiharbeiterID;
        private int                             personalID;
        
        /// <summary>
        /// Used by Laden, which fills the properties from a reader; this constructor does not touch
        /// the database. It requires User.Current to be set.
        /// </summary>
        public ArbeitshistorieEintrag()
        {
            this.user       = User.Current;
            this.dbConn     = this.user.Datenbankverbindung;
        }

        /// <summary>
        /// Constructing this inserts a row at once. The Bewerber flag chooses between the Bewerber
        /// and Personal kinds.
        /// </summary>
        public ArbeitshistorieEintrag(Personal Personal)
        {
            this.user       = User.Current;
            this.dbConn     = this.user.Datenbankverbindung;
            this.art        = Personal.Bewerber ? PersonalArt.Bewerber : PersonalArt.Personal;
            this.austrittsDatum = Personal.AustrittsDatum;
            this.eintrittsDatum = Personal.EintrittsDatum;
            this.personalID = Personal.PersID;
            this.Speichern();
        }

        /// <summary>
        /// Like the Personal constructor, this inserts immediately, but the kind is always
        /// Fremdpersonal.
        /// </summary>
        public ArbeitshistorieEintrag(Leiharbeiter.Leiharbeiter Leiharbeiter)
        {
            this.user           = User.Current;
            this.dbConn         = this.user.Datenbankverbindung;
            this.art            = PersonalArt.Fremdpersonal;
            this.austrittsDatum = Leiharbeiter.AustrittsDatum;
            this.eintrittsDatum = Leiharbeiter.EintrittsDatum;
            this.leiharbeiterID = Leiharbeiter.LeihArbID;
            this.Speichern();
        }

        public PersonalArt ART
        {
            get { return this.art; }
            set { this.art = value; }
        }

        public ZephirDate AustrittsDatum
        {
            get { return this.austrittsDatum; }
            set { this.austrittsDatum = value; }
        }

        public ZephirDate EintrittsDatum
        {
            get { return this.eintrittsDatum; }
            set { this.eintrittsDatum = value; }
        }

        public int ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public int LeiharbeiterID
        {
            get { return this.leiharbeiterID; }
            set { this.leiharbeiterID = value; }
        }

        public int PersonalID
        {
            get { return this.personalID; }
            set { this.personalID = value; }
        }

        /// <summary>
        /// Overwrites the row whose HistorieID equals id with all current field values; the id is
        /// concatenated into the WHERE clause.
        /// </summary>
        public void Aktualisieren()
        {
            try
            {
                this.dbConn.BeginTransaction();

                this.dbConn.UpdateValues("arbeitshistorie", "HistorieID =" + id.ToString(),
                                                            new Parameter("dateEintritt", this.eintrittsDatum),
                                                            new Parameter("dateAustritt", this.austrittsDatum),
                                                            new Parameter("PersID", DB_Connection.NullsafeInt(this.personalID)),
                                                            new Parameter("LeihArbID", DB_Connection.NullsafeInt(this.leiharbeiterID)),
                                                            new Parameter("eArt", this.art.ID));

                this.dbConn.Commit();
            }
            catch (System.Exception e)
            {
                this.dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Deletes only the database row; the object and any list holding it are left unchanged.
        /// </summary>
        public void Löschen()
        {
            try
            {
                this.dbConn.BeginTransaction();

                this.dbConn.nonquery("DELETE FROM arbeitshistorie WHERE HistorieID =" + id.ToString());
                this.dbConn.Commit();
            }
            catch (System.Exception e)
            {
                this.dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Inserts a new row and stores the generated key in id; calling it twice creates two rows.
        /// </summary>
        public void Speichern()
        {
            try
            {
                this.dbConn.BeginTransaction();

                this.id = dbConn.InsertValues_ID("arbeitshistorie",
                                                 new Parameter("dateEintritt", this.eintrittsDatum),
                                                 new Parameter("dateAustritt", this.austrittsDatum),
                                                 new Parameter("PersID", DB_Connection.NullsafeInt(this.personalID)),
                                                 new Parameter("LeihArbID", DB_Connection.NullsafeInt(this.leiharbeiterID)),
                                                 new Parameter("eArt", this.art.ID));

                this.dbConn.Commit();
            }
            catch(System.Exception e)
            {
                this.dbConn.Rollback();
                throw e;
            }
        }
    }

    public class ArbeitshistorieListe
    {
        private DB_Connection                           dbConn;
        private Leiharbeiter.Leiharbeiter               leiharbeiter;
        private List<ArbeitshistorieEintrag>            historieListe = new List<ArbeitshistorieEintrag>();
        private Personal                                personal;
        private User                                    user;

        /// <summary>
        /// This constructor does not read existing rows, so the list holds only the entry inserted
        /// just now.
        /// </summary>
        public ArbeitshistorieListe(Personal Personal)
        {
            this.user       = User.Current;
            this.dbConn     = this.user.Datenbankverbindung;
            this.personal   = Personal;
            ArbeitshistorieEintrag e = new ArbeitshistorieEintrag(this.personal);
            this.historieListe.Add(e);
        }

        public ArbeitshistorieListe(Leiharbeiter.Leiharbeiter Leiharbeiter)
        {
            this.user           = User.Current;
            this.dbConn         = user.Datenbankverbindung;
            this.leiharbeiter   = Leiharbeiter;
            ArbeitshistorieEintrag e = new ArbeitshistorieEintrag(this.leiharbeiter);
            this.historieListe.Add(e);
        }

        /// <summary>
        /// Loads every stored row for this person, ordered by start date.
        /// </summary>
        public ArbeitshistorieListe(Personal Personal, User User)
        {
            this.user       = User;
            this.dbConn     = this.user.Datenbankverbindung;
            this.personal   = Personal;
            this.Laden(false, this.personal.ID);
        }
        
        public ArbeitshistorieListe(Leiharbeiter.Leiharbeiter Leiharbeiter, User User)
        {
            this.user           = User;
            this.dbConn         = this.user.Datenbankverbindung;
            this.leiharbeiter   = Leiharbeiter;
            this.Laden(true, this.leiharbeiter.ID);
        }

        public List<ArbeitshistorieEintrag> HistorieListe
        {
            get { return this.historieListe; }
        }

        /// <summary>
        /// Closes every open Bewerber entry, meaning one without an end date, with the given date
        /// and writes each one to the database.
        /// </summary>
        public void BewerberEinstellen(ZephirDate Austrittsdatum)
        {
            foreach (ArbeitshistorieEintrag e in historieListe)
            {
                if (e.ART.ID == PersonalArt.Bewerber.ID && e.AustrittsDatum == null)
                {
                    e.AustrittsDatum = Austrittsdatum;
                    e.Aktualisieren();
                }
            }
        }

        /// <summary>
        /// Appends rows to the list without clearing it, so a second call duplicates the entries.
        /// The flag chooses whether ID is matched against LeihArbID or PersID, and only the
        /// matching id property is set on each entry.
        /// </summary>
        public void Laden(bool Leiharbeiter, int ID)
        {
            try
            {
                using (IDataReaderEx r = dbConn.getResultReaderEx("SELECT * FROM arbeitshistorie WHERE " + (Leiharbeiter ? "LeihArbID =" + ID.ToString() : "PersID =" + ID.ToString()) + " ORDER BY dateEintritt ASC"))
                {
                    while (r.Read())
                    {
                        ArbeitshistorieEintrag e = new ArbeitshistorieEintrag();
                        e.ID = r.GetInt32("HistorieID");
                        e.ART = PersonalArt.GetByID(r.GetInt32("eArt"));
                        if (Leiharbeiter)
                            e.LeiharbeiterID = ID;
                        else
                            e.PersonalID = ID;
                        e.EintrittsDatum = r.GetZephirDate("dateEintritt");
                        e.AustrittsDatum = r.GetZephirDate("dateAustritt");
                        this.historieListe.Add(e);
                    }
                }
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Removes the entries that overlap a new period starting at Eintrittsdatum and then
        /// inserts a fresh entry from the person's current dates. A null start returns before
        /// anything is deleted or added, and entries without a start date are never removed.
        /// </summary>
        public void Löschen(ZephirDate Eintrittsdatum, ZephirDate Austrittsdatum)
        {
            if (Eintrittsdatum == null)
                return;

            List<int> idx = new List<int>();

            int i = 0;
            foreach (ArbeitshistorieEintrag e in historieListe)
            {
                if (e.EintrittsDatum != null && e.AustrittsDatum != null)
                {
                    // With an open new period, a closed entry is removed when the new start is on
                    // or before its end. For example, with an entry from day 1 to day 180, a new
                    // start on day 60 removes it and a new start on day 200 keeps it.
                    if (Austrittsdatum == null)
                    {
                        if (Eintrittsdatum <= e.EintrittsDatum || Eintrittsdatum <= e.AustrittsDatum)
                        {
                            e.Löschen();
                            idx.Add(i);
                        }
                    }
                    else
                    {
                        // With a closed new period, an entry is removed when the new start or the
                        // new end falls inside the entry's dates, bounds included, or when the new
                        // period covers the entry entirely.
                        if ((Eintrittsdatum >= e.EintrittsDatum && Eintrittsdatum <= e.AustrittsDatum) ||
                            (Austrittsdatum >= e.EintrittsDatum && Austrittsdatum <= e.AustrittsDatum) ||
                            (Eintrittsdatum <= e.EintrittsDatum && Austrittsdatum >= e.AustrittsDatum))
                        {
                            e.Löschen();
                            idx.Add(i);
                        }
                    }
                }
                else if (e.EintrittsDatum != null)
                {
                    if (Austrittsdatum == null || Austrittsdatum >= e.EintrittsDatum || Eintrittsdatum >= e.EintrittsDatum)
                    {
                        e.Löschen();
                        idx.Add(i);
                    }
                }

                i++;
            }

            // The indexes were collected in ascending order, so removing from the back keeps the
            // earlier indexes valid.
            for (int index = idx.Count - 1; index > -1; index--)
                this.historieListe.RemoveAt(idx[index]);

            // The new entry is inserted in its constructor and takes its dates from the person
            // object, not from the parameters.
            ArbeitshistorieEintrag eintrag = null;
            if (this.personal != null)
                eintrag = new ArbeitshistorieEintrag(this.personal);
            else if (this.leiharbeiter != null)
                eintrag = new ArbeitshistorieEintrag(this.leiharbeiter);

            this.historieListe.Add(eintrag);
        }
        
        /// <summary>
        /// Moves a Bewerber entry's end date back by one day: it matches when the stored end minus
        /// one day equals Austrittsdatum. For example, a stored end on day 11 and a parameter of
        /// day 10 match, and the end becomes day 10.
        /// </summary>
        public void Reaktivierung(ZephirDate Austrittsdatum)
        {            
            foreach (ArbeitshistorieEintrag e in historieListe)
            {
                if (e.ART.ID == PersonalArt.Bewerber.ID && e.AustrittsDatum != null && e.AustrittsDatum.AddDays(-1) == Austrittsdatum)
                {
                    e.AustrittsDatum = Austrittsdatum;
                    e.Aktualisieren();
                }
            }
        }
    }

    /// <summary>
    /// Fixed kinds whose numeric ids are stored in the eArt column and read back through GetByID.
    /// </summary>
    public class PersonalArt : EnumWrapper
    {
        public PersonalArt(int Val, string Bez)
            : base(Val, Bez)
        {
        }

        /// <summary>
        /// The labels are translated once, when the type is initialized. The ids 0, 1 and 2 must
        /// stay stable because stored rows refer to them.
        /// </summary>
        public static PersonalArt Personal = new PersonalArt(0, Sprachtools.Translate("Personal"));
        public static PersonalArt Bewerber = new PersonalArt(1, Sprachtools.Translate("Bewerber"));
        public static PersonalArt Fremdpersonal = new PersonalArt(2, Sprachtools.Translate("Fremdpersonal"));

        public static PersonalArt[] GetValues()
        {
            return (PersonalArt[])EnumWrapper.GetValues(typeof(PersonalArt));
        }

        public static PersonalArt GetByID(int Val)
        {
            return (PersonalArt)EnumWrapper.GetByID(typeof(PersonalArt), Val);
        }
    }
}
