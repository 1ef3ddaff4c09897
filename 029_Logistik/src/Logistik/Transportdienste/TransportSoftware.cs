/*
 * Loads one row of the TransportSoftware table by id through the current user's database
 * connection and exposes its label, import directory, program path and table name as properties.
 * The constructor stores the current user and connection before calling Load, because Load queries
 * through that connection. The setters change only the fields in memory, and nothing here writes
 * them back.
 */
using System.Linq;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace Logistik.Transportdienste
{
    public class TransportSoftware
    {
        DB_Connection dbConn;
        WindowsControlLibrary.Benutzerverwaltung.User user;

        int softwareId;
        string bezeichnung;
        string importVerzeichnis;
        string programmPfad;
        string tableName;


        public TransportSoftware(int ID)
        {
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
            Load(ID);
        }

        public int ID
        {
            get { return softwareId; }
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public string ImportVerzeichnis
        {
            get { return importVerzeichnis; }
            set { importVerzeichnis = value; }
        }

        public string ProgrammPfad
        {
            get { return programmPfad; }
            set { programmPfad = value; }
        }

        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        void Load(int ID)
        {
            var t1 = new ZephirDataTable(dbConn, "TransportSoftware", "select * from TransportSoftware where TransportSoftwareId = " + ID.ToString(), null, new string[] { "TransportSoftwareId" });
            // When no row matches, Load returns early, so ID stays 0 and every string property
            // stays null.
            if (t1.RowCount == 0)
                return;

            programmPfad = t1.GetString("aProgrammPfad");
            importVerzeichnis = t1.GetString("aImportVerzeichnis");
            bezeichnung = t1.GetString("aBezeichnung");
            // The ID property takes its value from the row, not from the constructor argument.
            softwareId = t1.GetInt32("TransportSoftwareID");
            tableName = t1.GetString("aTableName");
        }

        public override string ToString()
        {
            // The label is null when no row was found, and the null check makes ToString return an
            // empty string in that case.
            if (bezeichnung == null)
                return "";
            return bezeichnung;
        }
    }
}
