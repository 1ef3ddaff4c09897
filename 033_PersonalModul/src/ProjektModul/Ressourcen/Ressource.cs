/*
 * Represents one row of the Projektressourcen table: a person, either Personal or Leiharbeiter,
 * with target hours on a project, a task or both. Related objects are kept as raw IDs and loaded
 * only when their property is first read, and each setter keeps the object and its ID in step. The
 * base class drives persistence: CreateEntityParameter names the table, LoadFields reads the IDs
 * back, GetSaveFields supplies the values to write, and ValidateBeforeSave checks the ID
 * combination first. IstStunden is not stored; it runs a sum query each time it is read.
 */
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Globalization;

namespace ProjektModul.Ressourcen
{
    /// <summary>
    /// Klasse, die einen Datensatz aus der Tabelle Ressourcen darstellt.
    /// </summary>
    public class Ressource : ZephirDatenklasse
    {
        /// <summary>
        /// Table schema shared by CreateEntityParameter, GetSaveFields and LoadFields; IstStunden
        /// uses a local of the same name for a different table.
        /// </summary>
        private ProjektressourcenTable t = Tables.Projektressourcen;

        /// <summary>
        /// Each related object has a cached instance and a raw ID; the instance stays null until a
        /// getter loads it or a setter assigns it, while the IDs are what gets saved.
        /// </summary>
        private PersonalModul.Mitarbeiter.IMitarbeiter mitarbeiter;
        private int persID;
        private int leiharbeiterID;
        private decimal sollstunden;
        private IProjekt projekt;
        private int projektID;
        private IAufgabe aufgabe;
        private int aufgabenID;

        #region Eigenschaften
        /// <summary>
        /// Gibt die Aufgabe zurück.
        /// </summary>
        public IAufgabe Aufgabe
        {
            get
            {
                // Loading happens only for a valid ID, so with no task the getter returns null
                // without calling the loader; the type is created by name with aufgabenID as its
                // constructor argument.
                if (aufgabe == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(aufgabenID))
                {
                    aufgabe = (IAufgabe)ObjectSupport.ObjectLoader(Dlls.ProjektModul, "ProjektModul.Aufgaben.Aufgabe", new object[] { aufgabenID });
                }
                return aufgabe;
            }
            set
            {
                aufgabe = value;
                // Assigning the object also rewrites the ID, so the next save stores the new task.
                aufgabenID = DatensatzToolkit.GetNullSafeID(value);
            }
        }

        /// <summary>
        /// Gibt das Projekt zurück.
        /// </summary>
        public IProjekt Projekt
        {
            get
            {
                if (projekt == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(projektID))
                {
                    projekt = (IProjekt)ObjectSupport.ObjectLoader(Dlls.ProjektModul, "ProjektModul.Projekt", new object[] { projektID });
                }
                return projekt;
            }
            set
            {
                projekt = value;
                projektID = DatensatzToolkit.GetNullSafeID(value);
            }
        }


        /// <summary>
        /// Liefert den Mitarbeiter, der diese Ressource zugeordnet hat.
        /// Kann Personal oder Leiharbeiter sein.
        /// </summary>
        public PersonalModul.Mitarbeiter.IMitarbeiter Mitarbeiter
        {
            get
            {
                // Unlike Aufgabe and Projekt there is no ID check here: both IDs go to
                // MitarbeiterHelper.Laden, and if it returns null the next read calls it again.
                if (mitarbeiter == null)
                {
                    mitarbeiter = PersonalModul.Mitarbeiter.MitarbeiterHelper.Laden(persID, leiharbeiterID);
                }
                return mitarbeiter;
            }
            set
            {
                mitarbeiter = value;
                if (value != null)
                {
                    // The person type decides which ID slot is filled and the other is zeroed,
                    // which keeps the exclusive check in ValidateBeforeSave satisfied; assigning a
                    // Leiharbeiter with ID 7 after a Personal leaves persID 0 and leiharbeiterID
                    // 7.
                    if (value.MitarbeiterTyp == PersonalModul.Mitarbeiter.MitarbeiterTyp.Personal)
                    {
                        persID = DatensatzToolkit.GetNullSafeID(value);
                        leiharbeiterID = 0;
                    }
                    else
                    {
                        persID = 0;
                        leiharbeiterID = DatensatzToolkit.GetNullSafeID(value);
                    }
                }
                else
                {
                    // Clearing the person zeroes both IDs, so a later save fails validation until
                    // someone is assigned again.
                    persID = 0;
                    leiharbeiterID = 0;
                }
            }
        }

        /// <summary>
        /// Sollstunden.
        /// </summary>
        public decimal SollStunden
        {
            get { return sollstunden; }
            set
            {
                // Zero is allowed, only negative values throw; LoadFields also goes through this
                // setter, so a negative stored value throws while loading.
                if (value < 0)
                {
                    throw new ArgumentException(Sprachtools.Translate("Sollstunden dürfen nicht negativ sein."));
                }
                sollstunden = value;
            }
        }

        /// <summary>
        /// Ermittelt die Istzeiten aus den eingegebenen Projektstunden
        /// </summary>
        public decimal IstStunden
        {
            get
            {
                ProjektstundenTable t = Fenvito.Dal.Schema.Tables.Projektstunden;
                SelectQuery sql = new SelectQuery();

                sql.From(t);
                sql.Select(sql.Functions.Sum(t.fpStunden));
                // Sums the hours of all Projektstunden rows that point at this record's ID.
                sql.Where(t.ProjektRessourcenID == ID);

                // A sum over no matching rows comes back null or empty and is reported as 0;
                // otherwise the text is parsed with decimal.Parse under the current culture.
                string str = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(sql.QueryString);

                if (str == null || str == "")
                    return 0;
                else
                    return decimal.Parse(str);
            }
        }
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Erstellt eine neue Ressource
        /// </summary>
        /// <param name="projektID">ProjektID.</param>
        /// <param name="aufgabenID">AufgabenID.</param>
        public Ressource(int projektID, int aufgabenID)
            : base(null)
        {
            // Only project and task are set here; the person and SollStunden must be assigned
            // before Save, or ValidateBeforeSave rejects the record.
            this.projektID = projektID;
            this.aufgabenID = aufgabenID;
        }

        /// <summary>
        /// Erstellt ein Objekt anhand eines übergebenen DataReader.
        /// </summary>
        /// <param name="rd">Der DataReader, der ausgelesen wird.</param>
        internal Ressource(IDataReaderEx rd)
            : base(null, rd, rd.GetInt32("ProjektRessourcenID"))
        { }
        #endregion

        #region überschriebene Methoden
        /// <summary>
        /// Definiert die Bezeichnung der Entity.
        /// </summary>
        /// <param name="parms">Zu füllender EntityParams</param>
        protected override void CreateEntityParameter(EntityParams parms)
        {
            parms.Tabelle = t;
            parms.EntityBezeichnung = "Ressource";
            parms.EntityGeschlecht = Geschlecht.Weiblich;
        }

        /// <summary>
        /// Definiert die Parameter, die in die Datenbank übernommen werden.
        /// </summary>
        /// <returns>Die zu übernehmenden Parameter.</returns>
        protected override Parameter[] GetSaveFields()
        {
            // IDs are written through DB_Connection.NullsafeInt, while SollStunden is written as
            // is.
            return new Parameter[]
                {
                    new Parameter(t.fpSollstunden, SollStunden),
                    new Parameter(t.ProjektID, DB_Connection.NullsafeInt(projektID)),
                    new Parameter(t.AufgabenID, DB_Connection.NullsafeInt(aufgabenID)),
                    new Parameter(t.PersID, DB_Connection.NullsafeInt(persID)),
                    new Parameter(t.LeihArbID, DB_Connection.NullsafeInt(leiharbeiterID))
                };
        }

        /// <summary>
        /// Lädt die Eigenschaften aus dem übergebenen DataReader.
        /// </summary>
        /// <param name="rd">IDatareader über dessen aktuelle Position der Status geladen wird.</param>
        protected override void LoadFields(IDataReaderEx rd)
        {
            // Only the raw IDs are read here; the related objects are loaded later by their
            // getters.
            SollStunden = rd.GetDecimal(t.fpSollstunden.ColumnName);
            projektID = rd.GetNullsafeInt(t.ProjektID.ColumnName);
            aufgabenID = rd.GetNullsafeInt(t.AufgabenID.ColumnName);
            persID = rd.GetNullsafeInt(t.PersID.ColumnName);
            leiharbeiterID = rd.GetNullsafeInt(t.LeihArbID.ColumnName);
        }

        /// <summary>
        /// Validiert die Daten vor den Speichern.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            // Equal validity means both IDs are set or neither is: persID 3 with leiharbeiterID 0
            // gives true versus false and passes, while 0 and 0 gives false versus false and
            // throws.
            if (DatensatzToolkit.IsValidID(persID) == DatensatzToolkit.IsValidID(leiharbeiterID))
            {
                throw new ArgumentException(Sprachtools.Translate("Entweder persID oder leiharbeiterID müssen gesetzt sein (Exklusiv)"));
            }

            // A project or a task alone is enough; only when both are missing does it throw, and
            // with a different exception type than the person check.
            if (!DatensatzToolkit.IsValidID(projektID) && !DatensatzToolkit.IsValidID(aufgabenID))
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Die Ressource muss mindestens einem Projekt oder einer Aufgabe zugeordnet sein."));
            }
        }
        #endregion    
    }
}
