/*
 * Holds one transport software record read from the TransportSoftware table: its name, program
 * path, import directory and table name. The constructor takes the current user's database
 * connection and loads the row matching the given id. The setters only change the in-memory
 * values, since nothing here writes them back.
 */
using PersonalModul;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using PersonalModul.Addressverwaltung;
using DatabaseLibrary;
using FormularModul;

namespace Transportdienste
{
	public class TransportSoftware
	{
		#region private
		private int softwareId;
		private string bezeichnung;
		private string programmPfad;
		private string importVerzeichnis;
		private string tableName;
		private DB_Connection dbConn;
		private Benutzerverwaltung.User user;
		#endregion
		#region public
		//properties
		public string Bezeichnung {
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}
		public string ProgrammPfad {
			get { return programmPfad; }
			set { programmPfad = value; }
		}
		public string ImportVerzeichnis {
			get { return importVerzeichnis; }
			set { importVerzeichnis = value; }
		}
		public string TableName {
			get { return tableName; }
			set { tableName = value; }
		}
		public int ID {
			get { return softwareId; }
		}
		//contructor
		public TransportSoftware(int id)
		{
			// The connection must be set before Load runs, since Load queries through dbConn.
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			Load(id);
		}
		//toString
		public override string ToString()
		{
			if (bezeichnung == null)
				return "";
			else
				return bezeichnung;
		}
		#endregion
		#region private functions
		//loading Properties
		private void Load(int id)
		{
			ZephirDataTable tbl = new ZephirDataTable(dbConn, "TransportSoftware", "select * from TransportSoftware where TransportSoftwareId = " + id, null,
				"TransportSoftwareId");

			// With no matching row every field keeps its default, so ID is 0 and ToString returns
			// an empty string.
			if (tbl.RowCount == 0)	
				return;
			this.programmPfad = tbl.GetString("aProgrammPfad");
			this.importVerzeichnis = tbl.GetString("aImportVerzeichnis");
			this.bezeichnung = tbl.GetString("aBezeichnung");
			this.softwareId = tbl.GetInt32("TransportSoftwareID");	
			this.tableName = tbl.GetString("aTableName");
		}
		#endregion
	}
}
