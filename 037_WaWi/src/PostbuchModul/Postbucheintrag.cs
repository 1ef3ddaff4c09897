/*
 * Manages one entry of a Postbuch, stored as a row of the Posteintraege table, and offers static
 * helpers that list, reassign and delete such entries for customers, suppliers and contact
 * persons. Each constructor that creates a new entry first inserts a row with default values to
 * get an ID, and only then builds the DataRowLocker keyed on that ID. The ID-based constructor
 * loads an existing row instead. Edits follow a lock cycle: QueryEditmode takes the row lock and
 * reloads the fields, setters change only memory, Save writes every field in one transaction and
 * records the new version, and LeaveEditmode or Reject releases the lock. Letter documents and
 * attached files are tied to an entry through its ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using GeschäftspartnerModul;
using KundenModul;
using LieferantenModul;
using MarketingModul;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.Globalization;


namespace PostbuchModul
{
	/// <summary>
	/// Zusammenfassung für Postbucheintrag.
	/// </summary>
	public class Postbucheintrag : ILockableDatensatz, WindowsControlLibrary.Interfaces.IPostbuchEintrag
	{
		public User user;
		public DB_Connection dbConn;
		private int id;
		private Postbuch postbuch;
		private Posttyp posttyp;
		private ZephirDate datum;
		private string firma;// Firmenname der Adresse
		private string ansprechpartner;
		private Anschrift anschrift; // der Absender bzw. Empfänger kann als Anschrift gespeichert sein
		/// <summary>
		/// Holds a PostdokumenttypID; GetDokumenttypByID turns such an ID into its aBezeichnung
		/// text.
		/// </summary>
		private int dokumenttyp;
		private PostAdresstyp adresstyp;
		private string ihrZeichen;
		private string unserZeichen;
		private string betreff;
		private string inhalt;
		private bool bestätigt;
		/// <summary>
		/// isNew and isModified start true for created entries and are cleared by a successful
		/// Save, which is what Reject checks before deleting the pre-inserted row.
		/// </summary>
		private bool isNew;
		private bool isModified;
		private bool isDeleted;
		private bool sichtbar;
		/// <summary>
		/// Lock and version tracker for this row; it is keyed on posteintragID, so it is only
		/// created after id is known.
		/// </summary>
		private DataRowLocker rowVersionInfo;

		public int ID
		{
			get
			{
				return id;
			}
		}
		/// <summary>
		/// Queries on every read. When no Briefdokumente row refers to this entry, the null from
		/// gettext becomes 0; otherwise the returned text is parsed as the letter ID.
		/// </summary>
		public int BriefID
		{
			get
			{
				string briefid = dbConn.gettext("Select BriefdokumentID From Briefdokumente where PosteintragID = " + ID);
				if(briefid == null)
					return 0;
				return int.Parse(briefid);
			}
		}

		#region Ordereigenschaften

		public Postbuch Postbuch
		{
			get
			{
				return postbuch;
			}
			set
			{
				postbuch = value;
			}
		}



		public Posttyp Posttyp
		{
			get
			{
				return posttyp;
			}
			set
			{
				posttyp = value;
			}
		}


		public ZephirDate Datum
		{
			get
			{
				return datum;
			}
			set
			{
				datum = value;
			}
		}

		public string Firma
		{
			get
			{
				return firma;
			}
			set
			{
				firma = value;
			}
		}

		public string Ansprechpartner
		{
			get
			{
				return ansprechpartner;
			}
			set
			{
				ansprechpartner = value;
			}
		}

		public Anschrift Anschrift
		{
			get
			{
				return anschrift;
			}
			set
			{
				anschrift = value;
			}
		}
		/// <summary>
		/// The setter ignores zero and negative IDs and keeps the current Anschrift; any positive
		/// ID replaces it with a new Anschrift built from that ID.
		/// </summary>
		public int AnschriftID
		{
			get
			{
				return anschrift.ID;
			}
			set
			{
				if(value > 0)
					anschrift = new Anschrift(value);
			}
		}

		public int Dokumenttyp
		{
			get
			{
				return dokumenttyp;
			}
			set
			{
				dokumenttyp = value;
			}
		}

		public PostAdresstyp Adresstyp
		{
			get
			{
				return adresstyp;
			}
			set
			{
				adresstyp = value;
			}
		}

		public string IhrZeichen
		{
			get
			{
				return ihrZeichen;
			}
			set
			{
				ihrZeichen = value;
			}
		}

		public string UnserZeichen
		{
			get
			{
				return unserZeichen;
			}
			set
			{
				unserZeichen = value;
			}
		}

		public string Betreff
		{
			get
			{
				return betreff;
			}
			set
			{
				betreff = value;
			}
		}

		public string Inhalt
		{
			get
			{
				return inhalt;
			}
			set
			{
				inhalt = value;
			}
		}

		public bool Bestätigt
		{
			get
			{
				return bestätigt;
			}
			set
			{
				bestätigt = value;
			}
		}
		#endregion

		#region IDatensatz Member

		public bool IsNew
		{
			get
			{
				return isNew;
			}
		}

		public bool IsDeleted
		{
			get
			{
				return isDeleted;
			}
		}

		public bool Modified
		{
			get
			{
				return isModified;
			}
		}

		public bool Editiermodus
		{
			get
			{
				return rowVersionInfo.Editiermodus;
			}
		}

		#endregion

		public bool Sichtbar
		{
			//Sollen Einträge nicht in der Postbuchliste erscheinen?
			//z.B. Einträge zu Briefen aus dem Projektmodul
			get
			{
				return sichtbar;
			}
			set
			{
				sichtbar = value;
			}
		}


		public Postbucheintrag() : this(User.Current)
		{
		}
		/// <summary>
		/// Creates a new entry with defaults: the standard Postbuch, Postausgang, the database's
		/// current time, address type Sonstige, confirmed, visible and no address.
		/// </summary>
		public Postbucheintrag(User user)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			isNew = true;
			isModified = true;
			sichtbar = true;

			anschrift = null;
			bestätigt = true;
			postbuch = Postbücher.GetStandardPostbuch();
			posttyp = Posttyp.Postausgang;
			datum = new ZephirDate(User.Current.Datenbankverbindung.GetDateTime());
			adresstyp = PostAdresstyp.Sonstige;

			// muss vorab mit Defaultwerten eingestellt werden
			id = dbConn.InsertValues_ID("Posteintraege",
				new Parameter("postbuchID", postbuch),
				new Parameter("ePosttyp", posttyp.ID),
				new Parameter("eAdresstyp", adresstyp.ID),
				new Parameter("dateDatum", datum),
				new Parameter("aAnsprechpartner", ansprechpartner == null ? "" : ansprechpartner),
				new Parameter("PostdokumenttypID", dokumenttyp),
                new Parameter("bBestaetigt", bestätigt),
                new Parameter("AnschriftID", null));
			rowVersionInfo = CreateDataRowLocker();

			
		}
		/// <summary>
		/// Loads an existing entry without taking a lock, so QueryEditmode must be called before
		/// editing; Load throws when the ID has no row.
		/// </summary>
		public Postbucheintrag(User user, int id)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			this.id = id;
			rowVersionInfo = CreateDataRowLocker();
			
			Load();
		}

		/// <summary>
		/// Copies every field except ID, lock and flags, inserts a fresh row with the copied header
		/// values and then saves the full copy onto that row.
		/// </summary>
		public Postbucheintrag(Postbucheintrag eintrag)
		{
			user = eintrag.user;
			dbConn = eintrag.dbConn;
			anschrift = eintrag.anschrift;
			postbuch = eintrag.postbuch;
			posttyp = eintrag.posttyp;
			datum = eintrag.datum;
			ansprechpartner = eintrag.ansprechpartner;
			dokumenttyp = eintrag.dokumenttyp;
			adresstyp = eintrag.adresstyp;
			firma = eintrag.firma;
			ihrZeichen = eintrag.ihrZeichen;
			unserZeichen = eintrag.unserZeichen;
			betreff = eintrag.betreff;
			inhalt = eintrag.inhalt;
			bestätigt = eintrag.bestätigt;
			Sichtbar = eintrag.sichtbar;

			id = dbConn.InsertValues_ID("Posteintraege",
				new Parameter("postbuchID", postbuch),
				new Parameter("ePosttyp", posttyp.ID),
				new Parameter("eAdresstyp", adresstyp.ID),
				new Parameter("dateDatum", datum),
				new Parameter("aAnsprechpartner", ansprechpartner == null ? "" : ansprechpartner),
				new Parameter("PostdokumenttypID", dokumenttyp),
                new Parameter("bBestaetigt", bestätigt));

			rowVersionInfo = CreateDataRowLocker();
			// The lock is taken on the locker directly, without reloading the new row, so the
			// copied fields stay in memory and Save writes them over the default fields.
			rowVersionInfo.QueryEditmode();

			// Save clears isNew and isModified, so the next two lines set them back. The copy then
			// counts as new, and Reject deletes the copied row. The lock taken above stays held
			// until Save, Reject or LeaveEditmode.
			Save();

			isNew = true;
			isModified = true;
		}
		//Neuanlage eines Postbucheintrages
		//wenn eine BriefID mitgegeben wird, wird der Beriefdokument direkt zugewiesen
		//kann für alle Briefe aus dem ProjektModul genutzt werden
		public Postbucheintrag(User user, bool BriefIDZuordnen, int ZuzuordnendeBriefID, bool verstecktereintrag)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			anschrift = null;
			bestätigt = true;
			postbuch = Postbücher.GetStandardPostbuch();
			posttyp = Posttyp.Postausgang;
			datum = new ZephirDate(User.Current.Datenbankverbindung.GetDateTime());
			adresstyp = PostAdresstyp.Sonstige;
			isNew = true;
			isModified = true;
			Parameter parametersichtbar;
			// A hidden entry is written with bSichtbar 0 and kept out of the Postbuch list;
			// otherwise 1 is written.
			if(verstecktereintrag)
			{
				parametersichtbar = new Parameter ("bSichtbar", 0);
				sichtbar = false;
			}
			else
			{
				parametersichtbar = new Parameter ("bSichtbar", 1);
				sichtbar = true;
			}
			
			id = dbConn.InsertValues_ID("Posteintraege",
				new Parameter("postbuchID", postbuch),
				new Parameter("ePosttyp", posttyp.ID),
				new Parameter("eAdresstyp", adresstyp.ID),
				new Parameter("dateDatum", datum),
				new Parameter("aAnsprechpartner", ansprechpartner == null ? "" : ansprechpartner),
				new Parameter("PostdokumenttypID", dokumenttyp),
				new Parameter("bBestaetigt", bestätigt),
				new Parameter("AnschriftID", null),	
				parametersichtbar
				);
			// Points the given letter document at the new entry by setting its PosteintragID; this
			// update runs outside any transaction and before the lock is taken.
			if( BriefIDZuordnen == true)
			{
				Parameter pID = new Parameter("PosteintragID", id);
				dbConn.UpdateValues("briefdokumente", "briefdokumentID=" + ZuzuordnendeBriefID.ToString(), pID); 
			}

			rowVersionInfo = CreateDataRowLocker();
			// QueryEditmode reloads the just-inserted row, which holds the same defaults, so Save
			// rewrites them. The lock is then released, so unlike the other creators this
			// constructor returns with no lock held and with isNew already false.
			QueryEditmode();

			Save();
			LeaveEditmode();

			
		}
		#region Save, Delete, Reject
		/// <summary>
		/// Only updates the row; it never inserts, because every constructor has already created
		/// it. The lock is not released here.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();

				Parameter pAnschriftID;
				// Since && binds tighter than ||, the address counts as empty when it is null or
				// when Postfach, Straße, Ort and Plz are all "". For example, an Anschrift with
				// only Ort filled is saved and linked, while one with all four empty is stored as
				// a null AnschriftID and not saved.
				if(anschrift == null || anschrift.Postfach == "" && anschrift.Straße == "" && anschrift.Ort == "" && anschrift.Plz == "")
				{
					pAnschriftID = new Parameter("AnschriftID", null);
				}
				else
				{
					anschrift.Save();
					pAnschriftID = new Parameter("AnschriftID", anschrift.ID);
				}

				Parameter pTyp;
				// A null address type is stored as Sonstige, so eAdresstyp always gets a value.
				if(adresstyp == null)
				{
					pTyp = new Parameter("eAdresstyp", PostAdresstyp.Sonstige.ID);
				}
				else
				{
					pTyp = new Parameter("eAdresstyp", adresstyp.ID);
				}

				// Null strings are written as "" so these text columns receive empty text.
				// postbuchID is read from postbuch.ID, so postbuch must be set.
				Parameter[] parameter = new Parameter[] {
															new Parameter("postbuchID", postbuch.ID),
															new Parameter("ePosttyp", posttyp.ID),
															new Parameter("dateDatum", datum),
															new Parameter("aAnsprechpartner", ansprechpartner == null ? "" : ansprechpartner),
															new Parameter("PostdokumenttypID", dokumenttyp),
															pTyp,
															new Parameter("aFirma", firma == null ? "" : firma),
															new Parameter("aIhrZeichen", ihrZeichen == null ? "" : ihrZeichen),
															new Parameter("aUnserZeichen", unserZeichen == null ? "" : unserZeichen),
															new Parameter("aBetreff", betreff == null ? "" : betreff),
															new Parameter("aInhalt", inhalt == null ? "" : inhalt),
															new Parameter("bBestaetigt", bestätigt),
															pAnschriftID,
															new Parameter("bSichtbar", sichtbar)
					};

				dbConn.UpdateValues("Posteintraege", "posteintragID = " + id, parameter);

				// Records the new row version through the locker. It runs before Commit, so an
				// exception from it also ends in Rollback.
				rowVersionInfo.Modify();

				dbConn.Commit();
				isNew = false;
				isModified = false;
			}
			catch(Exception ex)
			{
				// The original exception is replaced by an ApplicationException that carries only
				// its message.
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		public void Delete()
		{
			//eine zugehörige Briefdokument wird nicht mehr gelöscht
			Delete(false);
		}
		/// <summary>
		/// Takes the lock first, which also reloads the row, then optionally removes the linked
		/// letter documents before deleting the row itself. Any failure, including a lock conflict,
		/// is reported as the "already in use" message.
		/// </summary>
		public void Delete(bool abhängigkeitenLöschen)
		{
			try
			{
				QueryEditmode();
				if (abhängigkeitenLöschen)
				{
					// Each returned value is read as a string and parsed as a letter ID; a null
					// result skips the letter deletion.
					IList gefundeneBriefe = dbConn.getSingleColumn(string.Format(@"SELECT briefdokumentID FROM briefdokumente WHERE posteintragID={0}", id));
					if (gefundeneBriefe != null)
					{
						foreach (string briefID in gefundeneBriefe)
						{
							Briefdokument briefdok = new Briefdokument(user, int.Parse(briefID));
							briefdok.Delete();
						}
					}
				}
				dbConn.DeleteRow("posteintraege", "posteintragID = " + id);
				isDeleted = true;
				isModified = false;
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Dieser Postbucheintrag kann nicht gelöscht werden da er bereits verwendet wird."));
			}
		}

		/// <summary>
		/// For a new entry, deletes the row that the constructor inserted. For an existing one,
		/// only the lock is released; in-memory edits are not reverted until the next Load.
		/// </summary>
		public void Reject()
		{
			if(isNew)
				Delete();
			isModified = false;
			LeaveEditmode();
		}
		#endregion

		private void Load()
		{
			string query = "SELECT * FROM posteintraege WHERE posteintragID = " + id;
			using(IDataReaderEx dr = dbConn.getResultReaderEx(query))
			{
				if(!dr.Read())
					throw new ApplicationException(Sprachtools.Translate("Der gesuchte Posteintrag konnte nicht gefunden werden."));

				// Postbuch, Posttyp and PostAdresstyp objects are rebuilt from their stored IDs.
				postbuch = new Postbuch(user, dr.GetInt32("postbuchID"));
				posttyp = Posttyp.GetByID(dr.GetInt32("ePosttyp"));
				datum = DB_Connection.DBStringToZephirDate(dr.GetDateTime("dateDatum"));
				dokumenttyp = dr.GetInt32("PostdokumenttypID");
				adresstyp = PostAdresstyp.GetByID(dr.GetInt32("eAdresstyp"));
				// An Anschrift is built from whatever GetNullsafeInt yields, so anschrift is set
				// after Load even when no address ID is stored.
				anschrift = new Anschrift(dr.GetNullsafeInt("anschriftID"));

				ansprechpartner = dr.GetString("aAnsprechpartner");
				firma = dr.GetString("aFirma");
				ihrZeichen = dr.GetString("aIhrZeichen");
				unserZeichen = dr.GetString("aUnserZeichen");
				betreff = dr.GetString("aBetreff");
				inhalt = dr.GetString("aInhalt");
				bestätigt = dr.GetBoolean("bBestaetigt");
				sichtbar = dr.GetBoolean("bSichtbar");
			}
		}

		#region weitere statische Funktionen
		/// <summary>
		/// For linked entries, aFirma holds the partner's ID as text, not a name. For customer 42,
		/// the query matches afirma='42' with eAdresstyp KundeInteressent, and the displayed firm
		/// name comes from kunde.FirmBez1.
		/// </summary>
		public static List<PostbucheintragInfo> LoadPostbucheintragInfos(Kunden kunde, bool mitAnsprechpartnern)
		{
			List<PostbucheintragInfo> returnliste = new List<PostbucheintragInfo>();


			string query = "SELECT posteintragID,abetreff,datedatum FROM posteintraege WHERE afirma='" + kunde.ID + "' AND eAdresstyp=" + PostAdresstyp.KundeInteressent.ID;
			using(IDataReaderEx reader =User.Current.Datenbankverbindung.getResultReaderEx(query))
			{

				while(reader.Read())
				{
					DateTime dt;
					try
					{
						dt = reader.GetDateTime("datedatum");
					}
					catch
					{
						// A date that cannot be read becomes DateTime.MinValue, so one bad row
						// does not stop the listing.
						dt = DateTime.MinValue;
					}
                    returnliste.Add(new PostbucheintragInfo(
                        reader.GetInt32("posteintragID"),
                        reader.GetString("abetreff"),
                        dt, PostAdresstyp.KundeInteressent, kunde.FirmBez1, ""));
                }
			}


			// Entries of each contact person are appended after the customer's own entries, one
			// query per contact person.
			if(mitAnsprechpartnern)
			{
				foreach(Ansprechpartner ansp in kunde.Ansprechpartner)
				{
                    returnliste.AddRange(LoadPostbucheintragInfos(ansp));
				}
			}

			return returnliste;

		}
		/// <summary>
		/// Same pattern as the customer overload, matching the supplier ID in aFirma with type
		/// LieferantHersteller.
		/// </summary>
		public static List<PostbucheintragInfo> LoadPostbucheintragInfos(Lieferant lieferant, bool mitAnsprechpartnern)
		{
			List<PostbucheintragInfo> returnliste = new List<PostbucheintragInfo>();


			string query = "SELECT posteintragID,abetreff,datedatum FROM posteintraege WHERE afirma='" + lieferant.ID + "' AND eAdresstyp=" + PostAdresstyp.LieferantHersteller.ID;
			using(IDataReaderEx reader =User.Current.Datenbankverbindung.getResultReaderEx(query))
			{

				while(reader.Read())
				{
					DateTime dt;
					try
					{
						dt = reader.GetDateTime("datedatum");
					}
					catch
					{
						dt = DateTime.MinValue;
					}
                    returnliste.Add(new PostbucheintragInfo(
                        reader.GetInt32("posteintragID"),
                        reader.GetString("abetreff"),
                        dt, PostAdresstyp.LieferantHersteller, lieferant.FirmBez1, ""));
				}
			}


			if(mitAnsprechpartnern)
			{
				foreach(Ansprechpartner ansp in lieferant.Ansprechpartner)
				{
                    returnliste.AddRange(LoadPostbucheintragInfos(ansp));
				}
			}

			return returnliste;

		}
		/// <summary>
		/// Matches the contact person's ID with type Ansprechpartner. The firm name falls back to
		/// "" when the contact has no Firma, and the full name is passed as the last value.
		/// </summary>
		public static List<PostbucheintragInfo> LoadPostbucheintragInfos(Ansprechpartner ansprechpartner)
		{
			List<PostbucheintragInfo> returnliste = new List<PostbucheintragInfo>();


			string query = "SELECT posteintragID,abetreff,datedatum FROM posteintraege WHERE afirma='" + ansprechpartner.ID + "' AND eAdresstyp=" + PostAdresstyp.Ansprechpartner.ID;
			using(IDataReaderEx reader =User.Current.Datenbankverbindung.getResultReaderEx(query))
			{

				while(reader.Read())
				{
					DateTime dt;
					try
					{
						dt = reader.GetDateTime("datedatum");
					}
					catch
					{
						dt = DateTime.MinValue;
					}
                    returnliste.Add(new PostbucheintragInfo(
                        reader.GetInt32("posteintragID"),
                        reader.GetString("abetreff"),
                        dt, PostAdresstyp.Ansprechpartner, ansprechpartner.Firma == null?"":ansprechpartner.Firma.FirmBez1,ansprechpartner.VollName ));
				}
			}
			return returnliste;

		}
		/// <summary>
		/// Turns entries linked to a customer, supplier or contact person into Sonstige entries and
		/// replaces the stored ID in aFirma with the escaped display firm name; other types are
		/// skipped. A null or empty list returns true without opening a transaction, and any
		/// exception is swallowed after Rollback and reported as false.
		/// </summary>
		public static bool AufManuellSetzen(List<PostbucheintragInfo> infos )
		{
			if(infos == null || infos.Count == 0)
				return true;
			int IDManueller = PostAdresstyp.Sonstige.ID;

			User.Current.Datenbankverbindung.BeginTransaction();
			try
			{
				foreach(PostbucheintragInfo info in infos)
				{
					if(info.Adresstyp == PostAdresstyp.KundeInteressent ||
						info.Adresstyp == PostAdresstyp.LieferantHersteller ||
						info.Adresstyp == PostAdresstyp.Ansprechpartner)
					{
						User.Current.Datenbankverbindung.nonquery("UPDATE posteintraege SET eAdresstyp=" + IDManueller + 
							",aFirma='" + DbTools.Escape( info.FirmaName ) + "' " +
							"WHERE posteintragID=" + info.ID );
						Kontakt.AufManuellSetzenNachPosteintrag(info);
					}
				}
				User.Current.Datenbankverbindung.Commit();
			}
			catch
			{
				User.Current.Datenbankverbindung.Rollback();
				return false;
			}
			return true;
		}
		//löscht Posteintrag komplett
		public static bool Löschen(List<PostbucheintragInfo> infos )
		{
			// For each entry, the order is: reset contacts, remove letters, remove the
			// postbuchdokumente records for the entry's folder, then delete the row. Any
			// exception, including one from a null list, rolls back and returns false.
			DocPfad docPfad = new DocPfad(User.Current);
			User.Current.Datenbankverbindung.BeginTransaction();
			try
			{
				foreach (PostbucheintragInfo info in infos)
				{
					Kontakt.AufManuellSetzenNachPosteintrag(info);
					Briefdokument.LöschenNachPosteintrag(info);
					// Backslashes are trimmed from both ends of the Postbuch path before "\" and
					// the ID are appended, so "D:\Post\" with ID 17 becomes "D:\Post\17".
					Dokumente.KillDid(info.ID, "postbuchdokumente", docPfad.Postbuch.Trim(new char[] {'\\'}) + "\\" +info.ID, false);
					User.Current.Datenbankverbindung.DeleteRow("posteintraege", "posteintragid = " + info.ID);
				}
				User.Current.Datenbankverbindung.Commit();
			}
			catch
			{
				User.Current.Datenbankverbindung.Rollback();
				return false;
			}
			return true;
		}
		#endregion



		#region Postbucheintragliste



		public string GetDokumenttypByID(int dokumenttypID)
		{
			return dbConn.gettext("SELECT aBezeichnung FROM postdokumenttyp WHERE postdokumenttypID = " + dokumenttypID);
		}

		#endregion

		#region Attachements

		

		/// <summary>
		/// Only sets the flag; nothing is written until Save.
		/// </summary>
		public void SetModified()
		{
			isModified = true;
		}
		#endregion

		#region Empfänger

		/// <summary>
		/// Copies a file into this entry's document folder and registers it in postbuchdokumente.
		/// Nothing happens when the ID is 0 or when a file with the same name is already there.
		/// </summary>
		public void AddToEmpfänger(string fileName)
		{
			DocPfad docPfad = new DocPfad(user);

			int eintragID = ID;
			if(eintragID == 0)
				return;

			using(DocControl dc = new DocControl())
			{
				dc.Initialize("postbuchdokumente", eintragID, docPfad.Postbuch);
				dc.Dokumente = new Dokumente("postbuchdokumente", eintragID);
				// The folder is joined without a separator, so docPfad.Postbuch must end with one.
				// For example, "D:\Post\" and ID 17 give "D:\Post\17", and the copied file lands
				// at "D:\Post\17\brief.pdf".
				string verzeichnis = docPfad.Postbuch + eintragID;
				string pfad = verzeichnis + @"\" + Path.GetFileName(fileName);
				if (!File.Exists(pfad))
				{
                    File.Copy(fileName, pfad);
					dc.Dokumente.ZielVerzeichnis = eintragID.ToString();
					dc.Dokumente.Pfad = pfad;
					dc.Dokumente.SetFileInformations();
					dc.DocDataTable = dc.Dokumente.SetDataTable(verzeichnis);
					dc.Dokumente.Add(dc.DocDataTable);
				}
			}
		}
		#endregion
		#region ILockableDatensatz Member
		public void LeaveEditmode()
		{
			// bei Serialisieren und anschließendem LeaveEditmode soll kein Fehler
			// auftreten, wenn kein rowVersionInfo vorhanden ist
			if(rowVersionInfo != null)
			{
				rowVersionInfo.LeaveEditmode();
			}
		}
		/// <summary>
		/// On success, Load replaces all in-memory fields with the stored values, so unsaved
		/// changes are lost. A false result leaves the fields untouched, and a lock held by someone
		/// else becomes an ApplicationException that names that user.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if(rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				return false;
				
			}
			catch(EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Dieser Postbucheintrag kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}
		/// <summary>
		/// Keyed on the current id, so it must run only after id is assigned.
		/// </summary>
		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(user, "posteintraege", "posteintragID", id);
		}

		#endregion
	}
}
