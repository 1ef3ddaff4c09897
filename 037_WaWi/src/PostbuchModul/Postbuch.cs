using System;
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary.Globalization;

namespace PostbuchModul
{
	/// <summary>
	/// Stellt ein Postbuch bereit..
	/// </summary>
	public class Postbuch : ILockableDatensatz
	{
		private string nummer;
		private string bezeichnung;
		private Unternehmensstruktur.Bereich bereich;
		private int id;
		
		public User user;
		public DB_Connection dbConn;
		
		private bool isNew;
		private bool isModified;
		private bool isDeleted;
		
		private WindowsControlLibrary.DataRowLocker rowVersionInfo;
		
		/// <summary>
		/// Die Postbuchnummer.
		/// </summary>
		public string Nummer
		{
			get { return nummer; }
			set { nummer = value; }
		}
		
		/// <summary>
		/// Die Postbuchbezeichnung.
		/// </summary>
		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}
		
		/// <summary>
		/// Die Postbuch ID.
		/// </summary>
		public int ID { get { return id; } }

		/// <summary>
		/// Der Bereich in dem sich das Postbuch befindet.
		/// </summary>
		public Unternehmensstruktur.Bereich Bereich
		{
			get { return bereich; }
			set { bereich = value; }
		}
		
		/// <summary>
		/// Gibt an ob das Postbuch neu ist oder schon im System vorhanden ist.
		/// </summary>
		public bool IsNew { get { return isNew; } }
		/// <summary>
		/// Gibt an ob das Postbuch gelöscht ist.
		/// </summary>
		public bool IsDeleted { get { return isDeleted; } }
		/// <summary>
		/// Gibt an ob das Postbuch bearbeitet wurde.
		/// </summary>
		public bool Modified { get { return isModified; } }
		/// <summary>
		/// False for a book created with Postbuch(User) before its first save, because no locker
		/// exists until then.
		/// </summary>
		public bool Editiermodus { get { return rowVersionInfo != null && rowVersionInfo.Editiermodus; } }
		
		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="user"></param>
		public Postbuch(User user)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			isNew = true;
			// A new book counts as modified from the start.
			isModified = true;
		}
		
		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="id"></param>
		public Postbuch(User user, int id)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			this.id = id;
			// The locker is created before Load, so it exists even when Load throws for a missing
			// id.
			rowVersionInfo = CreateDataRowLocker();
			Load();
		}
		
		/// <summary>
		/// Lädt die Daten aus der Datenbak.
		/// </summary>
		private void Load()
		{
			string sql = "SELECT * FROM postbuecher WHERE postbuchID = " + id;

			using(IDataReaderEx dr = dbConn.getResultReaderEx(sql))
			{
				if(!dr.Read())
					throw new ApplicationException(Sprachtools.Translate("Das gesuchte Postbuch konnte nicht gefunden werden."));
				
				id = dr.GetInt32("PostbuchID");
				bereich = new Unternehmensstruktur.Bereich(dr.GetInt32("bereichID"));
				nummer = dr.GetString("Nummer");
				bezeichnung = dr.GetString("aBezeichnung");
			}
		}
		
		/// <summary>
		/// Speichert das aktuelle Postbuch.
		/// </summary>
		public void Save()
		{
			try {
				dbConn.BeginTransaction();
				Parameter[] values = {
					new Parameter("bereichID", bereich.ID),
					new Parameter("aBezeichnung", bezeichnung),
					new Parameter("Nummer", nummer)
				};
				
				// Only one book is allowed per area, and the current id is excluded. The check
				// runs inside the transaction, and a throw here rolls the transaction back.
				if(PostbuchExists())
					throw new ApplicationException(Sprachtools.Translate("Für diesen Bereich existiert schon ein Postbuch. Wählen Sie bitte einen anderen Bereich aus."));
				
				if(isNew) {
					id = dbConn.InsertValues_ID("postbuecher", values);
					rowVersionInfo = CreateDataRowLocker();
					rowVersionInfo.QueryEditmode();
				} else {
					dbConn.UpdateValues("postbuecher", "postbuchID = " + id, values);
				}
				
				// Runs for inserts and updates alike, after edit mode was acquired for a new row.
				rowVersionInfo.Modify();
				dbConn.Commit();
				
				isNew = false;
				isModified = false;
				
			} catch(Exception e) {
				dbConn.Rollback();
				// Every failure, the uniqueness error included, is rethrown with its message only.
				throw new ApplicationException(e.Message);
			}
		}
		
		private bool PostbuchExists()
		{
			string sql = "SELECT COUNT(DISTINCT p.postbuchID) FROM postbuecher p WHERE p.bereichID=" + bereich.ID + " AND p.postbuchID!=" + id;
			int result = int.Parse(dbConn.gettext(sql));
			if(result != 0)
				return true;
			return false;
		} 
		
		/// <summary>
		/// Gibt eine Liste mit alle Benutzern, die das Postbuch nutzen dürfen,
		/// zurück.
		/// </summary>
		/// <returns></returns>
		public IList GetPBUser()
		{
			IList list = new ArrayList();
			IList ids = User.Current.Datenbankverbindung.getSingleColumn("SELECT pbUserID FROM postbuchuser WHERE postbuchID = " + id);
			
			// getSingleColumn values are taken as strings and parsed to ids.
			foreach (string str in ids)
				list.Add(new Postbuchuser(user, int.Parse(str)));
			
			return list;
		}
		
		/// <summary>
		/// Gibt es das Postbuch für den angegebenen Benutzer?
		/// </summary>
		/// <param name="user"></param>
		/// <returns></returns>
		public bool IsPBUser(User user)
		{
			if(user == null)
				return false;
			
			// Right "46" gives access to every book, either through any rights letter or through a
			// default-access role check.
			if(Rechte2String("46", user) != "" || user.RolePermission("46", default(WindowsControlLibrary.Benutzerverwaltung.RoleAccess))) // globale Postbuchbearbeitung
				return true;

			IList postbuchUserListe = GetPBUser();
			
			foreach (Postbuchuser postuser in postbuchUserListe)
				if(postuser.PBUser.ID == user.ID)
					return true;
			
			return false;
		}
		
		/// <summary>
		/// Konvertiert die Rolle in einer schreibbaren string Form.
		/// 1. Zeichen: L = Lesen, LSXN        N = nix.
		/// 2. Zeichen: S = Schreiben, LSXN
		/// 3. Zeichen: X = Löschen, LSXN
		/// </summary>
		/// <param name="rolle">Rolle als String (=ID).</param>
		/// <param name="user">User, für den man die Rolle prüfen will.</param>
		/// <returns>Rechte-String mit den Namen der Rollen.</returns>
		public static string Rechte2String(string rolle, User user)
		{
			// Letters are appended in the order L, S, N, X, not in the order given in the summary.
			// An empty role or a null user gives "".
			string rights = "";
			if(rolle != "" && user != null) {
				rights += user.RolePermission(rolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Read) ? "L" : "";
				rights += user.RolePermission(rolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Write) ? "S" : "";
				rights += user.RolePermission(rolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Add) ? "N" : "";
				rights += user.RolePermission(rolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Delete) ? "X" : "";
			}
			return rights;
		}
		
		/// <summary>
		/// Überprüft die Postbuchrechte
		/// </summary>
		/// <param name="user"></param>
		/// <param name="postbuchid"></param>
		/// <param name="lesen"></param>
		/// <param name="schreiben"></param>
		/// <param name="löschen"></param>
		/// <returns></returns>
		public static bool PostbuchRechteÜberprüfen(User user, int postbuchid, bool lesen, bool schreiben, bool löschen)
		{
			// Book 1 is open to every user regardless of the requested rights.
			if(postbuchid == 1) // Standardpostbuch
				return true;
			
			string sql = "SELECT PBUserID FROM postbuchuser WHERE PostbuchID=" + postbuchid + " AND UserID=" + user.ID;
			if(lesen)
				sql += " AND Leserecht=1";
			if(schreiben)
				sql += " AND Schreibrecht=1";
			if(löschen)
				sql += " AND Loeschrecht=1";
			
			using(IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql)){
				if(!dr.Read())
					return false;
			}
			return true;
		}
		
		/// <summary>
		/// Löscht das aktuelle Postbuch.
		/// </summary>
		public void Delete()
		{
			try {
				// The user assignments are removed first; any failure, those deletions included,
				// is reported as "book in use".
				dbConn.BeginTransaction();
				IList pbuser = GetPBUser();
				foreach (Postbuchuser user in pbuser)
					user.Delete();
				dbConn.DeleteRow("postbuecher", "postbuchID = " + id);
				dbConn.Commit();
				isDeleted = true;
				isModified = false;
			} catch(Exception) {
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Dieses Postbuch kann nicht gelöscht werden da es schon verwendet wird."));
			}
		}
		
		/// <summary>
		/// Verwirft alle Änderungen im aktuellen Objekt.
		/// </summary>
		public void Reject()
		{
			isModified = false;
			// Rejected changes are not reloaded here; a later QueryEditmode reloads the data.
			LeaveEditmode();
		}
		
		public void SetModified()
		{
			isModified = true;
		}

		public void LeaveEditmode()
		{
			if(rowVersionInfo != null)
				rowVersionInfo.LeaveEditmode();
		}
		public bool QueryEditmode()
		{
			try {
				// The data are reloaded only when edit mode was granted, and then true is
				// returned.
				if(rowVersionInfo != null && rowVersionInfo.QueryEditmode()) {
					Load();
					return true;
				}
				return false;
			} catch(WindowsControlLibrary.EditmodeFailedException ex) {
				throw new ApplicationException(Sprachtools.Translate("Dieses Postbuch kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird", ex.User.VollName));
			}			
		}

		private WindowsControlLibrary.DataRowLocker CreateDataRowLocker()
		{
			return new WindowsControlLibrary.DataRowLocker(user, "postbuecher", "postbuchID", id);
		}
		
		/// <summary>
		/// Läd das Postbuch mit der angegebenen Nummer.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="nummer"></param>
		/// <returns></returns>
		public static Postbuch PostbuchLaden(User user, string nummer)
		{
			string s = user.Datenbankverbindung.gettext("select postbuchID from Postbuecher where Nummer='" + DbTools.Escape(nummer ?? string.Empty) + "'");
			// A null result means no book has that number.
			if(s == null)
				throw new DatabaseLibrary.Base.ZephirRecordNotFoundException("Das angegebene Postbuch kann nicht gefunden werden.");
			return new Postbuch(user, int.Parse(s));
		}
		
		public int ArchiviereEinträge(bool archiv, ZephirDate von, ZephirDate bis)
		{
			DB_Connection conn = User.Current.Datenbankverbindung;
			int updated = 0;
			string ar = (archiv) ? "1" : "0";
			
			// Documents are limited by their entry's dateDatum like the entries, with both bounds
			// inclusive. The count returned covers only the entries, not the documents.
			string sqlbd = "update Briefdokumente b set bArchiv = " + ar + " where b.PosteintragID in (select PosteintragID from Posteintraege e where e.PostbuchID=   " + ID + ")";
			string sqlpo = "update Posteintraege set bArchiv = " + ar + " where PostbuchID = " + ID;
			if(von != null)
			{
				sqlpo += " and dateDatum >= '" + DB_Connection.DateTimeToDBString(von.Date) + "'";
				sqlbd += " and b.PosteintragID in (select PosteintragID from Posteintraege where dateDatum >= '" + DB_Connection.DateTimeToDBString(von.Date) + "')";
			}
			if(bis != null)
			{
				sqlpo += " and dateDatum <= '" + DB_Connection.DateTimeToDBString(bis.Date) + "'";
				sqlbd += " and b.PosteintragID in (select PosteintragID from Posteintraege where dateDatum <= '" + DB_Connection.DateTimeToDBString(bis.Date) + "')";
				
			}
				
			try {
				conn.BeginTransaction();
				conn.nonquery(sqlbd);
				updated += conn.nonquery(sqlpo);
				conn.Commit();
				return updated;
			} catch (Exception ex) {
				conn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Archivieren der Posteinträge aufgetreten!"), ex);
			}
		}
	}
}
