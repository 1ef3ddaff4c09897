/*
 * Represents one row of the Kontenkategorien table and builds a display path for it. The
 * constructor takes the database connection from the given User and calls Load, which fills the
 * name and parent ID from the row, or throws if no row matches. VollBezeichnung adds the parent's
 * name from a second query. Static helpers list all categories, turn an ID into its path and find
 * a category by its name.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;

using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary.Dal;
using DatabaseLibrary.Base;

namespace FiBuModul.AuswertungsAufbau.Kontenkategorien
{
	/// <summary>
	/// Zusammenfassung für ausgewählte Kontenkategorie
	/// </summary>
	public class Kontenkategorie1
	{
		public readonly DB_Connection dbConn;
        private User user;

		private int KategorienID;
		private string bezeichnung;
		private int parentID;
        private decimal wert1;
        private decimal wert2;

        /// <summary>
        /// The first character joins parent and child names; both characters are trimmed from the
        /// ends of the joined path.
        /// </summary>
        public readonly static char[] Separators = { '\\', '/' };

        public readonly decimal Umsatz;
        public readonly decimal UmsatzVergleich;

        public readonly ZephirDataTable Sachkonto;


        public string Bezeichnung { get { return bezeichnung; } set { bezeichnung = value; } }

        public string VollBezeichnung
        {
            get
            {
                string bezeichnung = this.bezeichnung;
                // A category whose parentID equals its own ID is a top-level entry, so it has no
                // prefix.
                if (parentID == ID)
                    return bezeichnung;

                // Only the direct parent is looked up, so the path has at most two levels: parent
                // "Aufwand" and own name "Miete" give "Aufwand \ Miete".
                string bezeignungDerKategorieDarüber = 
                    dbConn.gettext("select aBezeichnung from Kontenkategorien where KategorienID =" +
                    parentID);
                if (string.IsNullOrEmpty(bezeignungDerKategorieDarüber))
                    return bezeichnung;
                bezeichnung = bezeignungDerKategorieDarüber + " " + Separators[0] + " " + bezeichnung;
                bezeichnung = bezeichnung.Trim(Separators);

                return bezeichnung;
            }
        }
        public int ID { get { return KategorienID; } }
        public User User { get { return this.user; } }
        public int ParentID { get { return parentID; } set { parentID = value; } }
        public decimal Wert1 { get { return wert1; } set { wert1 = value; } }
        public decimal Wert2 { get { return wert2; } set { wert2 = value; } }
		public Kontenkategorie1(
            User user, 
			int KategorienID)
		{
            this.user = user;
			dbConn = user.Datenbankverbindung;

			this.KategorienID = KategorienID;

			// Load runs here, so a constructed instance always reflects an existing row.
			Load();
		}

        private void Load()
		{
            using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM Kontenkategorien " +
                " WHERE KategorienID = " + KategorienID))
            {
                if (!reader.Read()) throw new ApplicationException(Sprachtools.Translate(
                    "Die Kontenkategorie \"{0}\" konnte nicht gefunden werden", ID));

                this.Bezeichnung = reader.GetString("aBezeichnung");
                this.parentID = reader.GetNullsafeInt("parentID");
            }
		}

        /// <summary>
        /// Ordering by parentID, then KategorienID, groups children under each parent. The
        /// connection comes from User.Current, not from a passed user.
        /// </summary>
        public static ZephirDataTable Kategorien()
        {
            return new ZephirDataTable(User.Current.Datenbankverbindung,
                "Kontenkategorien",
                "SELECT * FROM Kontenkategorien " +
                " ORDER BY " +
                " parentID, KategorienID", null, new string[] { "KategorienID" });
        }

        public static string FullPath(User user, int pk)
        {
            // Invalid IDs return an empty string without querying the database.
            if (!DatensatzToolkit.IsValidID(pk))
                return "";

            Kontenkategorie1 kategorie = new Kontenkategorie1(user, pk);
            return kategorie.VollBezeichnung;
        }


        public static Kontenkategorie1 KontenkategorieLaden(User user, string bezeichnung)
        {
            // Single quotes are doubled to keep the name inside the SQL literal, and a null name
            // is searched as an empty one.
            string id = user.Datenbankverbindung.gettext("select KategorienID from Kontenkategorien where aBezeichnung = '" + (bezeichnung ?? "").Replace("'", "''") + "'");
            if (id == null)
            {
                // With no match, ID -1 goes to the constructor, whose Load throws unless a row
                // with that ID exists.
                return new Kontenkategorie1(user, -1);
            }            
            else return new Kontenkategorie1(user, int.Parse(id));
        }

    }
}
