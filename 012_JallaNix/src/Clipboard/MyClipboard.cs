/*
 * Represents one note row of the Clipboard table and works through the current user's database
 * connection. A new instance starts as an unsaved note with a reserved number. The other
 * constructors fill the instance from the row found by ClipboardID or Nummer and then create a row
 * locker for that ID. The Load methods query rows and turn each one into a separate instance
 * through NotizAusDatenbank, and they return private notes only when BearbeiterID is the current
 * user's. Save and Delete run inside a transaction on the stored connection and change the state
 * flags only after Commit.
 */
namespace JallaNix.Clipboard
{
	using WindowsControlLibrary;
	using System;
	using System.Data;
	using System.Collections.Generic;
	using WindowsControlLibrary.Benutzerverwaltung;
	
	using DatabaseLibrary;
	using DatabaseLibrary.Base;
	using DatabaseLibrary.Misc;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Base.Helper;

	public class MyClipboard : ILockableDatensatz
	{
		#region Attribute
		/// <summary>
		/// Created for the current id by the loading constructors and by Save after an insert.
		/// Save, QueryEditmode, LeaveEditmode and Editiermodus all call it.
		/// </summary>
		DataRowLocker rowlocker;
        DB_Connection dbConn;
		User user;
        /// <summary>
        /// isnew decides between insert and update in Save and makes Reject delete the row. Save
        /// and Delete change these flags only after a successful Commit.
        /// </summary>
        bool isnew, modified, isdeleted;
        
		/// <summary>
		/// Reserved through NextAvailableID. Save reserves a number again for a new note, which
		/// replaces the value the constructor set.
		/// </summary>
		int nummer;

        /// <summary>
        /// The Notiz property converts to RTF on get and set, but NotizAusDatenbank writes the
        /// column text here unconverted.
        /// </summary>
        string notiz = "";
        string betreff = "";
        bool privat;
		int bearbeiterId;

		int id;
        ZephirDate erstelldatum;
		int textid;
		#endregion
		#region Konstruktoren/Destruktoren
		/// <summary>
		/// trivialer Konstruktor des aktuellen Notiz-Objektes
		/// </summary>
		public MyClipboard()
		{
			// Reserving the number needs User.Current with a working connection. Any failure is
			// rethrown as ApplicationException that keeps only the message.
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			isnew = true;
			modified = true;
			try
			{
				this.nummer = Nummer_inc();
				this.bearbeiterId = user.ID;
				this.erstelldatum = new ZephirDate(DateTime.Now);				
			}
			catch (Exception a) { throw new ApplicationException(a.Message); }
		}
		public MyClipboard(int id)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			// If no row matches, the fields keep their defaults, and the locker is still created
			// with id 0.
			using (var rd = dbConn.getResultReaderEx("Select * from Clipboard where ClipboardID=" + id))
			{
				while (rd.Read())
					NotizAusDatenbank(rd, true);
			}				
			this.rowlocker = CreateDataRowLocker();
		}
		public MyClipboard(string nummer)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			// Quotes are doubled so the text stays one SQL string literal. If several rows share
			// the number, each row overwrites the fields, so the last one read wins.
			using (var rd = dbConn.getResultReaderEx("SELECT * FROM Clipboard WHERE Nummer='" + (nummer ?? "").Replace("'", "''") + "'"))
			{
				while (rd.Read())
					NotizAusDatenbank(rd, true);
			}
			this.rowlocker = CreateDataRowLocker();
		}		
		#endregion
		#region Eigenschaften

		public DataRowLocker RowLocker
		{
			get{return this.rowlocker;}
		}
		public bool IsNew
		{
			get{return isnew;}			
		}
		public bool Modified
		{
			get{return modified;}			
		}
		public bool IsDeleted
		{
			get{return isdeleted;}	
		}

		/// <summary>
		/// Nummer der Notiz
		/// </summary>
		public int Nummer
		{
			get{return nummer;}
			set{nummer = value;}
		}

		public string Notiz
		{
			// Conversion happens in both directions, so a plain-text value read back comes out as
			// RTF.
			get{return WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot(notiz);}			
			set{notiz = WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot(value);}
		}
		public string Betreff
		{
			get{return betreff;}
			set{betreff = value;}
		}
		public bool Privat
		{
			get{return privat;}
			set{privat = value;}
		}
		public int BearbeiterID
		{
			get{return bearbeiterId;}
		}
		public User Bearbeiter
		{
			get{return user;}			
		}
		public int ID
		{
			get{return id;}			
		}
        public ZephirDate Erstelldatum
		{
			get{return erstelldatum;}
			set{erstelldatum = value;}
		}
		public int TextID
		{
			get{return textid;}
			set{textid = value;}
		}
		#endregion
		#region Methoden

		public void SetModified()
		{
			this.modified = true;
		}

		/// <summary>
		/// lädt eine Liste von Clipboards
		/// </summary>
		public List<MyClipboard> Static_Load()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			List<MyClipboard> list = new List<MyClipboard>();
			using (var rd = dbConn.getResultReaderEx("SELECT * FROM Clipboard WHERE BearbeiterID=" + user.ID + " AND bPrivat = 1"))
			{
				while (rd.Read())
				{
					var clip = this.NotizAusDatenbank(rd, false);
					list.Add(clip);
				}
			}
			using (var rd = dbConn.getResultReaderEx("SELECT * FROM Clipboard WHERE bPrivat=0"))
			{
				while (rd.Read())
				{
					var clip = this.NotizAusDatenbank(rd, false);
					list.Add(clip);
				}
			}

			return list;
		}

		public List<MyClipboard> Load(Boolean bprivat)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			var list = new List<MyClipboard>();
			// With bprivat true, the OR clause keeps only the user's own private notes. With
			// false, bPrivat=0 satisfies it, so all public notes are returned.
			using (var rd = dbConn.getResultReaderEx("SELECT * FROM Clipboard WHERE bPrivat=?bPrivat AND (bPrivat=0 OR BearbeiterID=?BearbeiterID)", new Parameter("bPrivat", bprivat), new Parameter("BearbeiterID", user.ID)))
			{
				while (rd.Read())
				{
					var clip = this.NotizAusDatenbank(rd, false);
					list.Add(clip);
				}
				return list;
			}
		}
		public List<MyClipboard> Load(string betreff)
		{
			var list = new List<MyClipboard>();
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			// The search text is matched as a substring. For example, "tra" finds a subject
			// "Vertrag".
			string suchtext = (betreff ?? "").Replace("'", "''");
			using (var rd = dbConn.getResultReaderEx("SELECT * FROM Clipboard WHERE (aBetreff LIKE '%" + suchtext + "%' AND bPrivat=0) OR (aBetreff LIKE '%" + suchtext + "%' AND (bPrivat=1 AND BearbeiterID=" + user.ID + "))"))
			{
				while (rd.Read())
				{
					var clip = this.NotizAusDatenbank(rd, false);
					list.Add(clip);
				}
			}

			return list;
		}
		public List<MyClipboard> Load(int Nummer)
		{
			List<MyClipboard> list = new List<MyClipboard>();
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			// A number shared by several rows returns each visible one.
			using (var rd = dbConn.getResultReaderEx("SELECT * FROM Clipboard WHERE (Nummer=" + Nummer + " AND bPrivat=1 AND BearbeiterID=" + user.ID + ") OR (Nummer=" + Nummer + " AND bPrivat=0)"))
			{
				while (rd.Read())
				{
					var clip = this.NotizAusDatenbank(rd, false);
					list.Add(clip);
				}
			}
			return list;
		}
		public List<MyClipboard> Load(int id, bool suchen)
		{
			List<MyClipboard> list = new List<MyClipboard>();
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			// For another user's id, only that user's public notes are returned. For the current
			// user's own id, private notes are included too.
			if (user.ID != id)
			{
				using (var rd = dbConn.getResultReaderEx("SELECT * FROM Clipboard WHERE (BearbeiterID=" + id + " AND bPrivat=0)"))
				{
					while (rd.Read())
					{
						var clip = this.NotizAusDatenbank(rd, false);
						list.Add(clip);
					}
				}
			}
			else
			{
				using (var rd = dbConn.getResultReaderEx("SELECT * FROM Clipboard WHERE BearbeiterID=" + id))
				{
					while (rd.Read())
					{
						var clip = this.NotizAusDatenbank(rd, false);
						list.Add(clip);
					}
				}
			}
			return list;
		}
		public List<MyClipboard> Load(System.DateTime Datum)
		{
			List<MyClipboard> list = new List<MyClipboard>();
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			string datum = "";

			// Builds yyyy-MM-dd with zero padding, e.g. 5 March 2024 becomes "2024-03-05". Another
			// user's private notes are never matched.
			datum = Datum.Year.ToString() + "-";
			if (Datum.Month < 10) datum += "0" + Datum.Month.ToString() + "-";
			else datum += Datum.Month.ToString() + "-";
			if (Datum.Day < 10) datum += "0" + Datum.Day.ToString();
			else datum += Datum.Day.ToString();

			// DATE() drops the time part of dateDatum, so every note created on that day matches.
			using (var rd = dbConn.getResultReaderEx("SELECT * FROM Clipboard WHERE DATE(dateDatum)=?Datum AND (bPrivat=0 OR BearbeiterID=?BearbeiterID)", new Parameter("Datum", datum), new Parameter("BearbeiterID", user.ID)))
			{
				while (rd.Read())
				{
					var clip = this.NotizAusDatenbank(rd, false);
					list.Add(clip);
				}
			}
			return list;
		}

		/// <summary>
		/// With einzeln true, it fills this instance and returns null, as the loading constructors
		/// need. Otherwise it builds a new instance through the parameterless constructor and
		/// overwrites that instance's number and date with the row's values.
		/// </summary>
		private MyClipboard NotizAusDatenbank(IDataReaderEx rd, Boolean einzeln)
		{
			if (einzeln) //Wenn Eigenschaften einer einzelnen Notiz eingelesen werden sollen
			{
				this.nummer = rd.GetInt32("Nummer");
				this.id = rd.GetInt32("ClipboardID");
				this.erstelldatum = rd.GetZephirDate("dateDatum");
				this.betreff = rd.GetString("aBetreff");
				this.bearbeiterId = rd.GetInt32("BearbeiterID");
				this.notiz = rd.GetString("aNotiz");
				this.privat = rd.GetBoolean("bPrivat");
				return null;
			}
			else
			{
				MyClipboard clip = new MyClipboard();
				clip.nummer = rd.GetInt32("Nummer");
				clip.id = rd.GetInt32("ClipboardID");
				clip.erstelldatum = rd.GetZephirDate("dateDatum");
				clip.betreff = rd.GetString("aBetreff");
				clip.bearbeiterId = rd.GetInt32("BearbeiterID");
				clip.notiz = rd.GetString("aNotiz");
				clip.privat = rd.GetBoolean("bPrivat");
				return clip;
			}

		}
		/// <summary>
		/// ermittelt die verfügbare, aktuelle, vergebbare Nummer
		/// </summary>
		/// <returns>Notiz-Nummer</returns>
		public int Nummer_inc()
		{
			// Asks the connection for the next free Nummer in the clipboard table. Every call,
			// including construction, goes to the database.
			return User.Current.Datenbankverbindung.NextAvailableID("clipboard", "Nummer");
		}
		private string create_Kurztext(string note)
		{
			if (note.Length > 10)
			{
				bool end;
				int pos = 0;

				end = false;
				int posbis;
				string wz = "";
				while (!end)
				{
					pos = note.IndexOf("\n");
					if (pos <= note.Length && pos + 2 <= note.Length)
					{
						if (wz == "")
							wz = note.Substring(pos, 1);
						else
							wz = note.Substring(pos + 1, 1);

						if (wz != "\n")
						{
							end = true;
							posbis = note.Length;
							posbis = posbis - pos - 1;
							note = note.Substring(pos + 1, posbis);
							if (note.Length > 10)
							{
								posbis = note.Length;
								posbis = posbis - pos - 1;
								note = note.Substring(0, 10);
								note = note + "...";
							}
						}
						else
						{
							posbis = note.Length - pos - 1;
							note = note.Substring(pos + 1, posbis);
						}
					}
					else
					{
						end = true;
					}
				}
			}
			return note;
		}

		public void Save()
		{
			// For a new note, the creation date defaults to now and a fresh number is reserved
			// inside the transaction. The ID returned by the insert becomes the locker's key, and
			// the locker enters edit mode before Modify is called.
			dbConn.BeginTransaction();
			try
			{
				if (isnew)
				{
					if( this.erstelldatum == null)
						this.erstelldatum = new ZephirDate(DateTime.Now);
					this.nummer = Nummer_inc();
					this.id = User.Current.Datenbankverbindung.InsertValues_ID("Clipboard",
						new Parameter("Nummer", this.nummer),
						new Parameter("dateDatum", DbTools.DateTimeToDBValue(erstelldatum.Date)),
						new Parameter("BearbeiterID", User.Current.ID),
						new Parameter("aBetreff", this.betreff),
						new Parameter("aNotiz", this.notiz),
						new Parameter("bPrivat", Convert.ToInt16(this.privat)));
					this.rowlocker = CreateDataRowLocker();
					this.rowlocker.QueryEditmode();
				}
				else
				{
					// Only subject, text and privacy are written. Nummer, date and BearbeiterID
					// stay as first inserted.
					User.Current.Datenbankverbindung.UpdateValues("Clipboard", "ClipboardID = " + this.id,
						new Parameter("aBetreff", this.betreff),
						new Parameter("aNotiz", this.notiz),
						new Parameter("bPrivat", Convert.ToInt16(this.privat)));
				}
				rowlocker.Modify();
				dbConn.Commit();
				// Any exception rolls back the transaction and is rethrown as
				// ApplicationException. In that case these flags keep their previous values, so
				// the note still counts as new or modified.
				isnew = false;
				modified = false;
			}
			catch (Exception eX)
			{ dbConn.Rollback(); throw new ApplicationException(eX.Message); }
		}

		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();
				// Removes the row by id inside its own transaction. The flags record the deletion
				// only after the commit succeeds.
				User.Current.Datenbankverbindung.DeleteRow("Clipboard", "ClipboardID=" + this.id);
				dbConn.Commit();
				modified = false;
				isnew = false;
				isdeleted = true;
			}
			catch (Exception eX)
			{ dbConn.Rollback(); throw new ApplicationException(eX.Message); }
		}
		public void Reject()
		{
			// A note still marked new has its row deleted by the current id before modified is
			// cleared.
			if (isnew)
				this.Delete();
			modified = false;
		}
		
		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(User.Current, "Clipboard", "ClipboardID", id);
		}
		
		public bool QueryEditmode()
		{
			try
			{
				// Returns the locker's answer. An EditmodeFailedException from the locker is
				// replaced by a new one built for the current user.
				if (rowlocker.QueryEditmode()) {return true;}
				else {return false;}
			}
			catch (EditmodeFailedException)
			{
			 	throw new EditmodeFailedException(User.Current);
			}
		}
		
		public void LeaveEditmode()
		{
			rowlocker.LeaveEditmode();
		}
		
		/// <summary>
		/// Excluded from serialisation and read from the locker on each access, not stored in this
		/// object.
		/// </summary>
		[ZephirNonSerialisable]
		public bool Editiermodus
		{
			get {return rowlocker.Editiermodus;}
		}
		#endregion
	}
}
