/*
 * Loads one account category row from the Kontenkategorien table by its key and builds a display
 * path from its parent's name. The constructor takes the database connection from the given user
 * and reads the row straight away, so an instance only exists for a row that was found; otherwise
 * construction throws. Static helpers list all categories, return the path for a key, or load a
 * category by its exact name.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
    public class Kontenkategorie1
    {
        public readonly DatabaseLibrary.DB_Connection dbConn;
        private Benutzerverwaltung.User user;
        private int KategorienID;
        private string bezeichnung;
        private int parentID;
        private decimal wert1;
        private decimal wert2;
        public readonly decimal Umsatz;
        public readonly decimal UmsatzVergleich;
        public readonly DatabaseLibrary.FenvitoDataTable Sachkonto;
        public readonly static char[] Separators = new char[] { '\\', '/' };

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public string VollBezeichnung
        {
            get
            {
                String result = bezeichnung;
                // A category whose parentID equals its own ID is top level and shows only its own
                // name.
                if (parentID == this.ID)
                    return result;
                // Only the immediate parent is read, so the result has at most two levels, e.g.
                // parent "Aktiva" and name "Kasse" give "Aktiva \ Kasse". A null result
                // concatenates as an empty string, and the trim below then removes the leftover
                // separator.
                String parentBez = dbConn.gettext("select aBezeichnung from Kontenkategorien where KategorienID =" + parentID);

                result = parentBez + " " + Separators[0] + " " + result;
                // Spaces and separator characters are stripped at the ends, so an empty parent name
                // leaves no stray backslash in front of the name.
                result = result.Trim().Trim(Separators).Trim();

                return result;
            }
        }

        public int ID
        {
            get { return KategorienID; }
        }

        public Benutzerverwaltung.User User
        {
            get { return user; }
        }

        public int ParentID
        {
            get { return parentID; }
            set { parentID = value; }
        }

        public decimal Wert1
        {
            get { return wert1; }
            set { wert1 = value; }
        }

        public decimal Wert2
        {
            get { return wert2; }
            set { wert2 = value; }
        }


        /// <summary>
        /// Konstruktor, der die Kontenkategorie mit der übergebenen ID läd.
        /// </summary>
        /// <param name="user">Der Benutzer.</param>
        /// <param name="KategorienID">Die ID der zu ladenden Kontenkategorie.</param>
        public Kontenkategorie1(Benutzerverwaltung.User user, int KategorienID)
        {
            // Load runs right away, so constructing an instance queries the database and throws
            // ApplicationException if no row has this key.
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.KategorienID = KategorienID;
            Load();
        }

        /// <summary>
        /// Daten aus der Datenbank laden.
        /// </summary>
        private void Load()
        {
            // Stammdaten von der Kontenkategorie laden
            using (var r = dbConn.getResultReaderEx("SELECT * FROM Kontenkategorien "
                + " WHERE KategorienID = " + this.KategorienID))
            {
                if (!r.Read())
                {
                    String msg = WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Kontenkategorie \"{0}\" konnte nicht gefunden werden", ID);
                    throw new ApplicationException(msg);
                }
                this.Bezeichnung = r.GetString("aBezeichnung");
                // Only name and parent are read; Wert1 and Wert2 stay zero until a caller sets
                // them.
                this.parentID = r.GetNullsafeInt("parentID");
            }
        }

        public static DatabaseLibrary.FenvitoDataTable Kategorien()
        {
            DatabaseLibrary.DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            // Sorting by parentID and then KategorienID groups children under their parent;
            // KategorienID is passed as the key column.
            DatabaseLibrary.FenvitoDataTable table = new DatabaseLibrary.FenvitoDataTable(
                dbConn,
                "Kontenkategorien",
                "SELECT *"
                + " FROM Kontenkategorien "
                + " ORDER BY "
                + " parentID, KategorienID",
                null,
                new string[] { "KategorienID" }
                );
            return table;
        }

        public static string FullPath(Benutzerverwaltung.User user, int pk)
        {
            // Keys rejected by IsValidID give an empty path without any query, but a valid key
            // with no row still throws from the constructor.
            if (!DatabaseLibrary.Base.DatensatzToolkit.IsValidID(pk))
                return "";

            Kontenkategorie1 kat = new Kontenkategorie1(user, pk);
            return kat.VollBezeichnung;
        }

        public static Kontenkategorie1 KontenkategorieLaden(Benutzerverwaltung.User user, string bezeichnung)
        {
            // Single quotes in the name are doubled for the SQL literal, e.g. Bank's becomes
            // 'Bank''s'. A null name searches for the empty string.
            String id = user.Datenbankverbindung.gettext("select KategorienID from Kontenkategorien where aBezeichnung = '" + (bezeichnung ?? "").Replace("'", "''") + "'");
            // With no match the constructor is asked for ID -1, which throws ApplicationException
            // unless a row with that key exists.
            if (id == null)
                return new Kontenkategorie1(user, -1);

            return new Kontenkategorie1(user, int.Parse(id));
        }
    }
}
