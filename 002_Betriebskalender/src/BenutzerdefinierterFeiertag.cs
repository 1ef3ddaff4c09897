/*
 * Loads user-defined holidays from the feiertage table and moves their stored dates onto a
 * requested year. A holiday with Basiertauf set takes its date from a base holiday plus Tage days;
 * the base is either a movable holiday or another user-defined one, which is resolved recursively.
 * During that recursion a shared chain table detects circular references, and an optional cache
 * keyed by FeiertagID cuts down database reads. GetDatum computes dates for other years and keeps
 * them in ht_dates, which the Datum setter clears. Save, InsertNew and Delete write back, and the
 * isnew and modified flags steer what Reject does.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Data;
using DatabaseLibrary;
using Stammdaten;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace Betriebskalender
{
	public class BenutzerdefinierterFeiertag
	{
		public DB_Connection dbConn;
		public string AndererFeiertag;

		/// <summary>
		/// Offset in days from the base holiday when Basiertauf is set; it can be negative after
		/// the year-boundary adjustments below.
		/// </summary>
		public int Tage;
		public string Bezeichnung;
		public int FeiertagID;
		public int BLandID;
		public bool Benutzerdef;
		public bool Basiertauf;
		public int BasiertFeiertagID;
		public int BasiertBeweglFeiertagID;
		private DateTime datum;
		/// <summary>
		/// When false, GetDatum returns default(DateTime) for any year other than the one in datum.
		/// </summary>
		public bool Jährlich = true;

		public DateTime Datum
		{
			get {return this.datum;}
			set
			{
				this.datum = value;
				// Cached dates for other years were computed from the old date, so they are
				// discarded.
				this.ht_dates = new Hashtable();
			}
		}

		public Benutzerverwaltung.User user;

		public static BenutzerdefinierterFeiertag GetBenutzerdefinierterFeiertag(int ID, int year)
		{
			return new BenutzerdefinierterFeiertag(Benutzerverwaltung.User.Current, ID, year, null, new Hashtable());
		}

		public static ArrayList GetBenutzerdefinierterFeiertage(int year) {return GetBenutzerdefinierterFeiertage(year, 0);}
		/// <summary>
		/// A bundeslandid of zero or less loads every row. Holidays whose construction throws are
		/// dropped from the result without notice.
		/// </summary>
		public static ArrayList GetBenutzerdefinierterFeiertage(int year, int bundeslandid)
		{
			Hashtable ht = new Hashtable();
			ArrayList al = new ArrayList();

			using (IDataReaderEx DataReader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM feiertage p" + (bundeslandid > 0 ? " WHERE BLandID=" + bundeslandid : "")))
			{
				while (DataReader.Read())
				{
					BenutzerdefinierterFeiertag tag = new BenutzerdefinierterFeiertag();
					tag.FeiertagID = DataReader.GetInt32("FeiertagID");
					tag.Bezeichnung = (string)DataReader["aFeiertage"];
					tag.Datum = DataReader.GetDateTime("dateFeiertag");
					tag.Tage = DataReader.GetInt32("Tage");
					tag.BLandID = DataReader.GetInt32("BLandID");
					tag.Benutzerdef = DataReader.GetBoolean("bbenutzerdef");
					tag.Basiertauf = DataReader.GetBoolean("bbasiertauf");
					tag.Jährlich = DataReader.GetBoolean("bJaehrlich");
					tag.BasiertFeiertagID = DataReader.GetInt32("basiertFeiertagID");
					tag.BasiertBeweglFeiertagID = DataReader.GetInt32("basiertBeweglFeiertagID");
					// Projects the stored month and day onto the requested year before the second
					// pass resolves references; 29 February is left out in a non-leap year.
					if (tag.Datum.Month == 2 && tag.Datum.Day == 29 && !DateTime.IsLeapYear(year))
						continue;
					tag.Datum = new DateTime(year, tag.Datum.Month, tag.Datum.Day);
					// The first pass fills ht so that the second pass can resolve bases from
					// memory; holidays skipped here are loaded from the database if another
					// holiday references them.
					ht.Add(tag.FeiertagID, tag);
				}
			}
			foreach (DictionaryEntry entry in ht)
			{
				try
				{
					// Each holiday gets its own fresh chain table, but all share ht as cache, so a
					// base that has been resolved once is copied rather than queried again.
					al.Add(new BenutzerdefinierterFeiertag(Benutzerverwaltung.User.Current, (int) entry.Key, year, ht, new Hashtable()));
				}
				catch {}
			}
			return al;
		}

		private Hashtable ht_dates = new Hashtable();
		private Hashtable ht_verweiskette = new Hashtable();

		private BenutzerdefinierterFeiertag()
		{
			ht_dates = new Hashtable();
			ht_verweiskette = new Hashtable();
		}

		/// <summary>
		/// htRingverweisErkennung holds every ID on the current resolution path; adding an ID a
		/// second time throws, and the outer catch turns that into an ApplicationException, which
		/// ends a cycle.
		/// </summary>
		private BenutzerdefinierterFeiertag(Benutzerverwaltung.User user, int ID, int year, Hashtable cache, Hashtable htRingverweisErkennung)
		{
			this.ht_dates = new Hashtable();
			this.ht_verweiskette = htRingverweisErkennung;

			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.FeiertagID = ID;


			try
			{
				htRingverweisErkennung.Add(ID, this);
				if (cache == null || !cache.ContainsKey(ID))
				{
					using (IDataReaderEx DataReader = this.dbConn.getResultReaderEx("select * from feiertage p where FeiertagID=" + this.FeiertagID))
					{
						if (!DataReader.Read())
							throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));

						this.Bezeichnung = (string) DataReader["aFeiertage"];
						this.Datum = DataReader.GetDateTime("dateFeiertag");
						this.Tage = DataReader.GetInt32("Tage");
						this.BLandID = DataReader.GetInt32("BLandID");
						this.Benutzerdef = DataReader.GetBoolean("bbenutzerdef");
						this.Basiertauf = DataReader.GetBoolean("bbasiertauf");
						this.Jährlich = DataReader.GetBoolean("bJaehrlich");
						this.BasiertFeiertagID = DataReader.GetInt32("basiertFeiertagID");
						this.BasiertBeweglFeiertagID = DataReader.GetInt32("basiertBeweglFeiertagID");
						if (this.Datum.Year != year)
							this.Datum = new DateTime(year, this.Datum.Month, this.Datum.Day);
					}
					if (cache != null)
						cache.Add(ID, this);
				}
				else
				{
					// Copies from the cached record.
					BenutzerdefinierterFeiertag serverVersion = (BenutzerdefinierterFeiertag) cache[ID];
					this.Jährlich = serverVersion.Jährlich;
					this.Bezeichnung = serverVersion.Bezeichnung;
					this.Datum = serverVersion.Datum;
					this.Tage = serverVersion.Tage;
					this.BLandID = serverVersion.BLandID;
					this.Benutzerdef = serverVersion.Benutzerdef;
					this.Basiertauf = serverVersion.Basiertauf;
					this.BasiertFeiertagID = serverVersion.BasiertFeiertagID;
					this.BasiertBeweglFeiertagID = serverVersion.BasiertBeweglFeiertagID;
				};
				if (Basiertauf)
				{
					// If stepping back Tage days leaves the year, Tage is recomputed against the
					// same month and day inside the holiday's own year and stored. Example: Datum
					// 2 Jan 2024 with Tage 5 gives 28 Dec 2023, so Tage becomes (2 Jan 2024 − 28
					// Dec 2024) = −361.
					if (this.Datum.Year != this.Datum.AddDays(-this.Tage).Year)
					{
						DateTime tempDate = this.Datum.AddDays(-this.Tage);
						this.Tage = (this.Datum - new DateTime(this.Datum.Year, tempDate.Month, tempDate.Day)).Days;
						dbConn.nonquery("UPDATE feiertage SET Tage=" + this.Tage + " WHERE FeiertagID=" + this.FeiertagID);
					}
					try
					{
						if (this.BasiertBeweglFeiertagID > 0)
						{
							BeweglicherFeiertag tag = BeweglicherFeiertag.GetBeweglichenFeiertag(this.BasiertBeweglFeiertagID, year);
							this.Datum = tag.Feiertagsdatum.AddDays(this.Tage);
						}
						else if (this.BasiertFeiertagID > 0)
						{
							// Passing the same chain table on means that a base pointing back at
							// any holiday already on the path fails here.
							BenutzerdefinierterFeiertag tag = new BenutzerdefinierterFeiertag(user, this.BasiertFeiertagID, year, cache, htRingverweisErkennung);
							this.Datum = tag.Datum.AddDays(this.Tage);
						}
						// A resolved date that falls outside the requested year keeps its month
						// and day but takes that year.
						if (this.Datum.Year != year)
							this.Datum = new DateTime(year, this.Datum.Month, this.Datum.Day);
					}
					catch (ApplicationException)
					{
						// Only a base that no longer exists clears the reference; any other failure is passed on.
						if (this.BasiertFeiertagID > 0 && this.dbConn.getScalar("SELECT FeiertagID FROM feiertage WHERE FeiertagID=?", new Parameter("FeiertagID", this.BasiertFeiertagID)) != null)
							throw;
						this.BasiertFeiertagID = 0;
						this.dbConn.nonquery("UPDATE feiertage SET basiertFeiertagID=0, basiertBeweglFeiertagID=0, bbasiertauf=0 WHERE FeiertagID=" + this.FeiertagID);
					}
				}

				// A loaded holiday is flagged modified but not new, so Reject keeps its row.
				this.isnew = false;
				this.modified = true;
			}
			catch (Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Feiertage aufgetreten."));
			}
		}

		/// <summary>
		/// The date for the loaded year comes straight from datum; other years are recomputed from
		/// the base each time they are first asked for and then memoized per year.
		/// </summary>
		public DateTime GetDatum(int year)
		{
			if (this.datum.Year == year)
				return datum;

			if (!this.Jährlich)
				return new DateTime();

			if (ht_dates.ContainsKey(year))
				return (DateTime) ht_dates[year];
			DateTime result;

			if (this.BasiertBeweglFeiertagID > 0)
			{
				BeweglicherFeiertag tag = BeweglicherFeiertag.GetBeweglichenFeiertag(this.BasiertBeweglFeiertagID, year);
				result = tag.Feiertagsdatum.AddDays(this.Tage);
			}
			else if (this.BasiertFeiertagID > 0)
			{
				// Loads the base for the requested year without a cache and with a fresh chain for
				// detection, so circularity is checked per call.
				BenutzerdefinierterFeiertag tag = new BenutzerdefinierterFeiertag(user, this.BasiertFeiertagID, year, null, new Hashtable());
				result = tag.Datum.AddDays(this.Tage);
			}
			else
				result = new DateTime(year, this.datum.Month, this.datum.Day);
			// The check guards against a nested call that filled the same year first.
			if (!ht_dates.ContainsKey(year))
				ht_dates.Add(year, result);
			return result;
		}

		/// <summary>
		/// Builds an unsaved holiday for the federal state looked up by name in the Bundesland
		/// table, dated with the connection's date; InsertNew must be called before Save can find
		/// its row.
		/// </summary>
		public BenutzerdefinierterFeiertag(Benutzerverwaltung.User user, string BLand)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.BLandID = new DataTableMap("Bundesland", "BundID", "aBundName").GetID(BLand);
			this.Datum = this.dbConn.GetDate();
		}

		private bool isnew, modified, deleted;

		public bool IsNew { get {return this.isnew;} }
		public bool Modified { get {return this.modified;} }
		public bool Deleted { get {return this.deleted;} }


		public void Reject()
		{
			// Only a holiday created through InsertNew is removed from the database; for a loaded
			// one this just clears the modified flag.
			if (this.isnew)
				this.Delete();
			this.modified = false;
		}

		public void Delete()
		{
			this.dbConn.nonquery("delete from feiertage where feiertagID=" + this.FeiertagID);
			this.deleted = true;
		}

		public void Save()
		{
			// bBenutzerdef is always written as true, and BLandID is not updated.
			this.dbConn.UpdateValues("Feiertage", "FeiertagID=" + this.FeiertagID, new Parameter("aFeiertage", this.Bezeichnung), new Parameter("Tage", this.Tage), new Parameter("dateFeiertag", this.Datum), new Parameter("bBenutzerdef", true), new Parameter("bbasiertauf", Basiertauf), new Parameter("basiertFeiertagID", BasiertFeiertagID), new Parameter("basiertBeweglFeiertagID", BasiertBeweglFeiertagID), new Parameter("bJaehrlich", Jährlich));
			this.isnew = false;
			this.modified = false;
		}

		public void InsertNew()
		{
			this.dbConn.BeginTransaction();
			// The new ID is taken and used inside one transaction so that the lookup and the
			// insert are committed together.
			this.FeiertagID = this.dbConn.NextAvailableID("Feiertage", "FeiertagID");
			this.dbConn.InsertValues("Feiertage", new Parameter("FeiertagID", this.FeiertagID), new Parameter("BLandID", this.BLandID), new Parameter("aFeiertage", this.Bezeichnung), new Parameter("Tage", this.Tage), new Parameter("dateFeiertag", this.Datum), new Parameter("bBenutzerdef", this.Benutzerdef), new Parameter("bbasiertauf", Basiertauf), new Parameter("basiertFeiertagID", BasiertFeiertagID), new Parameter("basiertBeweglFeiertagID", BasiertBeweglFeiertagID), new Parameter("bJaehrlich", Jährlich));
			this.modified = true;
			// Marked new so that a later Reject deletes the inserted row again.
			this.isnew = true;
			this.dbConn.Commit();
		}

		public override string ToString()
		{
			return this.Bezeichnung;
		}

		public void SetModified()
		{
			this.modified = true;
		}

		/// <summary>
		/// Seeding the chain with this holiday's own ID makes the reload fail, and the method
		/// return false, if the chosen base depends on this holiday directly or indirectly. An ID
		/// of 0 (unsaved) is not seeded.
		/// </summary>
		public bool SetzeBezug(BenutzerdefinierterFeiertag tag /* in */, int abstand /* in */)
		{
			Hashtable htRingverweisErkennung = new Hashtable();
			if (this.FeiertagID != 0)
				htRingverweisErkennung.Add(this.FeiertagID, this);
			try
			{
				// The base is reloaded from the database for its own year, so its stored reference
				// chain is resolved again instead of trusting the passed instance.
				tag = new BenutzerdefinierterFeiertag(user, tag.FeiertagID, tag.Datum.Year, null, htRingverweisErkennung);
			}
			catch
			{
				return false;
			}
			this.BasiertBeweglFeiertagID = 0;
			this.BasiertFeiertagID = tag.FeiertagID;
			this.Tage = abstand;
			this.Datum = tag.Datum.AddDays(abstand);
			// An offset that crosses the base's year is folded back into that year. Example: base
			// 20 Dec 2024 with abstand 15 gives 4 Jan 2025, which becomes 4 Jan 2024, and Tage
			// becomes −351.
			if (tag.Datum.Year != this.Datum.Year)
			{
				this.Datum = new DateTime(tag.Datum.Year, this.Datum.Month, this.Datum.Day);
				this.Tage = (this.Datum-tag.Datum).Days;
			}

			this.SetModified();
			return true;
		}

		/// <summary>
		/// Unlike the overload above, this one does no circular check and always succeeds; the same
		/// year folding applies to Feiertagsdatum.
		/// </summary>
		public bool SetzeBezug(BeweglicherFeiertag tag, int abstand)
		{
			this.BasiertBeweglFeiertagID = tag.ID;
			this.BasiertFeiertagID = 0;
			this.Tage = abstand;
			this.Datum = tag.Feiertagsdatum.AddDays(abstand);
			if (tag.Feiertagsdatum.Year != this.Datum.Year)
			{
				this.Datum = new DateTime(tag.Feiertagsdatum.Year, this.Datum.Month, this.Datum.Day);
				this.Tage = (this.Datum-tag.Feiertagsdatum).Days;
			}
			this.SetModified();
			return true;
		}
	}
}
