/*
 * Loads the resource headers assigned to a resource booking, joining ressourcenheader through
 * ressourcenzuordnung to ressourcenbelegung. The public constructor looks up one specific
 * header-and-booking pair and sets Found when a row matches. GetRessZusammenfassung returns every
 * header assigned to a booking as a list, grouped by structure type. Both paths copy the same
 * columns into the same read-only fields.
 */
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen {
    public class RessZusammenfassung {
        private StrukturTyp strukturtyp;
        private Bearbeitungstyp bearbeitungstyp;
        private string bezeichnung;
        private string nummer;
        private int ressourcenID;
        private int ressourcenHeaderID;
        private int ressourcenBelegungsID;
        private int techPosID;

        /// <summary>
        /// Stays false when the constructor's query returns no row, and in that case every other
        /// field keeps its default value.
        /// </summary>
        private bool found;

        public StrukturTyp Strukturtyp {
            get { return strukturtyp; }
        }
        public Bearbeitungstyp Bearbeitungstyp {
            get { return bearbeitungstyp; }
        }
        public string Bezeichnung {
            get { return bezeichnung; }
        }
        public string Nummer {
            get { return nummer; }
        }
        public int RessourcenID {
            get { return ressourcenID; }
        }
        public int RessourcenHeaderID {
            get { return ressourcenHeaderID; }
        }
        public int RessourcenBelegungsID {
            get { return ressourcenBelegungsID; }
        }
        public int TechPosID {
            get { return techPosID; }
        }
        public bool Found {
            get { return found; }
        }

        /// <summary>
        /// Used only by GetRessZusammenfassung, which fills the fields itself.
        /// </summary>
        private RessZusammenfassung() {
        }

        /// <summary>
        /// Both IDs must belong to the same assignment row, and only the first matching row is
        /// read.
        /// </summary>
        public RessZusammenfassung(int headerID, int resBelID)
        {
            string sqlstr = "SELECT h.typid, h.abezeichnung, h.anummer, h.abezeichnung, h.ressourcenID, b.posid, " +
                "b.ebearbeitungstyp, h.ressourcenHeaderID " +
                "FROM ressourcenheader h JOIN ressourcenzuordnung zuo ON zuo.ressourcenheaderid = h.ressourcenheaderid " + 
                "AND zuo.ressourcenbelegungsid=" + resBelID.ToString() + " AND h.ressourcenHeaderID = " + headerID.ToString() +
                " JOIN ressourcenbelegung b " +
                "ON b.ressourcenbelegungsid = zuo.ressourcenbelegungsid";

            using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlstr))
            { 
                if (reader.Read())
                {
                    bearbeitungstyp = (Bearbeitungstyp)reader.GetInt32("ebearbeitungstyp");
                    strukturtyp = StrukturTyp.GetByID(reader.GetInt32("typid"));
                    bezeichnung = reader.GetString("abezeichnung");
                    nummer = reader.GetString("anummer");
                    ressourcenHeaderID = reader.GetInt32("ressourcenHeaderID");
                    ressourcenID = reader.GetInt32("ressourcenID");
                    techPosID = reader.GetInt32("posid");
                    // Taken from the parameter; the join condition guarantees that it equals the
                    // booking ID of the row.
                    ressourcenBelegungsID = resBelID;
                    found = true;
                }
            }
        }

        /// <summary>
        /// Produces one instance per assigned header, each with found set to true, and returns an
        /// empty list when the booking has no assignments.
        /// </summary>
        public static ArrayList GetRessZusammenfassung(int resBelID) {
            ArrayList list = new ArrayList();

            // Sorting by typid and then by header ID keeps resources of the same structure type
            // next to each other in the list.
            string sqlstr = "SELECT h.typid, h.abezeichnung, h.anummer, h.abezeichnung, h.ressourcenID, b.posid, " +
                "b.ebearbeitungstyp, h.ressourcenHeaderID " +
                "FROM ressourcenheader h JOIN ressourcenzuordnung zuo ON zuo.ressourcenheaderid = h.ressourcenheaderid " + 
                "AND zuo.ressourcenbelegungsid=" + resBelID.ToString() + 
                " JOIN ressourcenbelegung b " +
                "ON b.ressourcenbelegungsid = zuo.ressourcenbelegungsid ORDER BY h.typid, h.ressourcenHeaderID";

            using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlstr))
            { 

                while (reader.Read())
                {
                    RessZusammenfassung fapZ = new RessZusammenfassung();
                    fapZ.bearbeitungstyp = (Bearbeitungstyp)reader.GetInt32("ebearbeitungstyp");
                    fapZ.strukturtyp = StrukturTyp.GetByID(reader.GetInt32("typid"));
                    fapZ.bezeichnung = reader.GetString("abezeichnung");
                    fapZ.nummer = reader.GetString("anummer");
                    fapZ.ressourcenHeaderID = reader.GetInt32("ressourcenHeaderID");
                    fapZ.ressourcenID = reader.GetInt32("ressourcenID");
                    fapZ.techPosID = reader.GetInt32("posid");
                    fapZ.ressourcenBelegungsID = resBelID;
                    fapZ.found = true;
                    list.Add(fapZ);
                }
            }

            return list;
        }
    }
}
