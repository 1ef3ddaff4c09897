/*
 * Represents one row of the kontakte table and keeps it in step with the database, together with
 * its links to mail log entries (posteintraege) and letter documents (briefdokumente). Two
 * constructors insert a row at once: a blank one, or a copy of an existing contact's stored row. A
 * new Kontakt therefore already has an ID, and Reject must delete that row. The ID constructor
 * reads a row through Laden, callers change properties, and Save resolves the contact type text
 * through Kontaktartwandeln before updating the row in a transaction. The static methods list
 * contacts by contact person, business partner or project, and edit link columns directly in the
 * database.
 */
using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Postbuch;

namespace WaWi.Geschäftspartner.MarketingModul
{
	public class Kontakt : IDatensatz, IDatabaseRow, WindowsControlLibrary.Interfaces.IKontakt
	{
		public ZephirDate Date
		{
			get
			{
				return this.date;
			}
			set
			{
				this.date = value;
			}
		}

		public WindowsControlLibrary.TeilnehmerTyp TeilnehmerTyp
		{
			get
			{
				return this.teilnehmerTyp;
			}
			set
			{
				this.teilnehmerTyp = value;
			}
		}

		/// <summary>
		/// Loads a fresh Geschäftspartner on every read, and only when teilnehmerID is valid and
		/// the participant type is KundeInteressent or LieferantHersteller; any other type, such as
		/// Kein or Manuell, yields null.
		/// </summary>
		public Geschäftspartner Geschäftspartner
		{
			get
			{
				if (DatensatzToolkit.IsValidID(this.teilnehmerID))
				{
					if (this.teilnehmerTyp == WindowsControlLibrary.TeilnehmerTyp.KundeInteressent || this.teilnehmerTyp == WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller)
					{
						return Geschäftspartner.GeschäftspartnerLaden(this.teilnehmerID);
					}
				}
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Builds a new Ansprechpartner on each read when ansprechID is non-zero; assigning null
		/// stores 0, which later reads turn back into null.
		/// </summary>
		public WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner Ansprechpartner
		{
			get
			{
				if (this.ansprechID != 0)
				{
					return new WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner(User.Current, this.ansprechID);
				}
				return null;
			}
			set
			{
				this.ansprechID = ((value != null) ? value.ID : 0);
			}
		}

		/// <summary>
		/// Loads the editor once from bearbeiterID and caches it; the setter keeps the cached
		/// object and bearbeiterID in step, so assign through this property rather than the fields.
		/// </summary>
		public User Bearbeiter
		{
			get
			{
				if (this.bearbeiter == null && DatensatzToolkit.IsValidID(this.bearbeiterID))
				{
					this.bearbeiter = new User(User.Current, this.bearbeiterID);
				}
				return this.bearbeiter;
			}
			set
			{
				this.bearbeiter = value;
				this.bearbeiterID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		public bool Deleted
		{
			get
			{
				return this.deleted;
			}
		}

		public bool Gesendet
		{
			get
			{
				return this.gesendet;
			}
			set
			{
				this.gesendet = value;
			}
		}

		public bool IsNew
		{
			get
			{
				return this.isnew;
			}
		}

		public bool IstausBriefdokumente
		{
			get
			{
				return this.istausbriefdokumente;
			}
			set
			{
				this.istausbriefdokumente = value;
			}
		}

		public bool Modified
		{
			get
			{
				return this.modified;
			}
			set
			{
				this.modified = value;
			}
		}

		/// <summary>
		/// Write-only shortcut that sets ansprechID without needing an Ansprechpartner object.
		/// </summary>
		public int AnspID
		{
			set
			{
				this.ansprechID = value;
			}
		}

		/// <summary>
		/// Queries the database on each read for the first letter document whose KontaktID is this
		/// contact; returns 0 when none is linked.
		/// </summary>
		public int BriefID
		{
			get
			{
				string text = this.dbConn.gettext("SELECT BriefdokumentID FROM briefdokumente WHERE KontaktID=" + this.ID.ToString() + " LIMIT 1", Array.Empty<Parameter>());
				if (text == null)
				{
					return 0;
				}
				return int.Parse(text);
			}
		}

		public int ID
		{
			get
			{
				return this.kontaktID;
			}
		}

		public int KontaktartID
		{
			get
			{
				return this.kontaktartID;
			}
			set
			{
				this.kontaktartID = value;
			}
		}

		public int PosteintragID
		{
			get
			{
				return this.posteintragID;
			}
			set
			{
				this.posteintragID = value;
			}
		}

		public int ProjektID
		{
			get
			{
				return this.projektID;
			}
			set
			{
				this.projektID = value;
			}
		}

		public int TeilnehmerID
		{
			get
			{
				return this.teilnehmerID;
			}
			set
			{
				this.teilnehmerID = value;
			}
		}

		public int ZJsonID
		{
			get
			{
				return this.zjsonID;
			}
			set
			{
				this.zjsonID = value;
			}
		}

		public string Anhang
		{
			get
			{
				return this.anhang;
			}
			set
			{
				this.anhang = value;
			}
		}

		public string AnsprechpartnerName
		{
			get
			{
				return this.ansprechName;
			}
			set
			{
				this.ansprechName = value;
			}
		}

		public string Beleg
		{
			get
			{
				return this.beleg;
			}
			set
			{
				this.beleg = value;
			}
		}

		public string Bemerkungen
		{
			get
			{
				return this.bemerkungen;
			}
			set
			{
				this.bemerkungen = value;
			}
		}

		public string Betreff
		{
			get
			{
				return this.betreff;
			}
			set
			{
				this.betreff = value;
			}
		}

		public string Dauer
		{
			get
			{
				return this.dauer;
			}
			set
			{
				this.dauer = value;
			}
		}

		public string Firma
		{
			get
			{
				return this.firma;
			}
			set
			{
				this.firma = value;
			}
		}

		public string Kontaktart
		{
			get
			{
				return this.kontaktart;
			}
			set
			{
				this.kontaktart = value;
			}
		}

		/// <summary>
		/// The display string is built from tsUhrzeit on first read and cached in strUhrzeit;
		/// ToShortTimeString follows the current culture. The setter parses the value after
		/// DbTools.SafeTimeString and clears the cache, so the next read rebuilds the string.
		/// </summary>
		public string Uhrzeit
		{
			get
			{
				if (this.strUhrzeit != null)
				{
					return this.strUhrzeit;
				}
				return this.strUhrzeit = new DateTime(this.tsUhrzeit.Ticks).ToShortTimeString();
			}
			set
			{
				this.tsUhrzeit = TimeSpan.Parse(DbTools.SafeTimeString(value));
				this.strUhrzeit = null;
			}
		}

		/// <summary>
		/// Holds the KontaktartID, as text, that Kontaktartwandeln resolved; Save writes it as the
		/// KontaktartID column.
		/// </summary>
		public string ZwSpArtID
		{
			get
			{
				return this.zwischenspKontaktart;
			}
			set
			{
				this.zwischenspKontaktart = value;
			}
		}

		/// <summary>
		/// Uses the current user, so it inserts a blank row exactly like the User constructor.
		/// </summary>
		public Kontakt() : this(User.Current)
		{
		}

		/// <summary>
		/// Inserts a row right away so the object has a KontaktID before any Save. The row starts
		/// with KontaktartID 1, no contact person, and empty remarks and receipt. Its editor is
		/// User.Current, whatever User is passed. Because IsNew is true, Reject deletes this row if
		/// the caller abandons it.
		/// </summary>
		public Kontakt(User User)
		{
			this.user = User;
			this.dbConn = this.user.Datenbankverbindung;
			// Date and time come from the connection's GetDateTime; the time of day is also kept
			// in tsUhrzeit so that Uhrzeit shows it.
			this.date = new ZephirDate(this.dbConn.GetDateTime());
			Kontakt kontakt = this;
			DateTime value = this.Date.Date;
			kontakt.tsUhrzeit = value.TimeOfDay;
			this.dauer = "00:00";
			this.teilnehmerID = 0;
			this.teilnehmerTyp = WindowsControlLibrary.TeilnehmerTyp.Kein;
			this.firma = "";
			this.isnew = true;
			this.modified = true;
			this.istausbriefdokumente = false;
			this.Bearbeiter = User.Current;
			this.kontaktID = this.dbConn.InsertValues_ID("Kontakte", new Parameter[]
			{
				new Parameter("BearbeiterID", DB_Connection.NullsafeInt(this.bearbeiterID)),
				new Parameter("KontaktartID", 1),
				new Parameter("teilnehmerID", DB_Connection.NullsafeInt(this.teilnehmerID)),
				new Parameter("eTeilnehmerTyp", this.teilnehmerTyp),
				new Parameter("ansprechID", null),
				new Parameter("aBemerkungen", ""),
				new Parameter("aBeleg", "")
			});
		}

		/// <summary>
		/// Copies a contact into a new row inside one transaction.
		/// </summary>
		public Kontakt(Kontakt Kontakt)
		{
			this.user = User.Current;
			this.dbConn = User.Current.Datenbankverbindung;
			this.isnew = true;
			this.modified = true;
			int posteintraegeID = 0;
			try
			{
				this.dbConn.BeginTransaction();
				// The object's own fields come from the source object in memory, including any
				// unsaved changes.
				this.bemerkungen = Kontakt.bemerkungen;
				this.beleg = Kontakt.beleg;
				this.betreff = Kontakt.betreff;
				this.kontaktart = Kontakt.kontaktart;
				this.Date = Kontakt.Date;
				this.Uhrzeit = Kontakt.Uhrzeit;
				this.teilnehmerID = Kontakt.teilnehmerID;
				this.teilnehmerTyp = Kontakt.teilnehmerTyp;
				this.ansprechID = Kontakt.ansprechID;
				this.bearbeiterID = Kontakt.bearbeiterID;
				this.firma = Kontakt.firma;
				int kontaktartNeu = 0;
				string beleg = "";
				string betreff = "";
				string bemerkungen = "";
				int ansprechid = 0;
				string dauer = "00:00";
				int teilnehmerTyp = 0;
				int kundeid = 0;
				int projektid = 0;
				string firma = "";
				// The inserted row, by contrast, takes its column values from the source's stored
				// row, read by its KontaktID; only the first row is read.
				using (DataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx("Select * from Kontakte where KontaktID =" + Kontakt.kontaktID.ToString(), Array.Empty<Parameter>()))
				{
					while (dataReaderEx.Read())
					{
						kontaktartNeu = dataReaderEx.GetNullsafeInt("KontaktartID");
						beleg = dataReaderEx.GetString("aBeleg");
						betreff = dataReaderEx.GetString("aBetreff");
						bemerkungen = dataReaderEx.GetString("aBemerkungen");
						ansprechid = dataReaderEx.GetNullsafeInt("AnsprechID");
						if (dataReaderEx.GetZephirDate("timeDauer") != null)
						{
							dauer = Kontakt.ShortTime(dataReaderEx.GetZephirDate("timeDauer"));
						}
						teilnehmerTyp = dataReaderEx.GetNullsafeInt("eTeilnehmerTyp");
						kundeid = dataReaderEx.GetNullsafeInt("TeilnehmerID");
						projektid = dataReaderEx.GetNullsafeInt("ProjektID");
						firma = dataReaderEx.GetString("aFirma");
						// The stored contact person name is used both for this object and for the
						// inserted row.
						this.ansprechName = dataReaderEx.GetNullsafeString("aAnsprechpartner");
						break;
					}
				}
				// The new row gets the current date and time from the connection, not the
				// source's. bGesendet and aAnhang are not copied into it. The object's Date and
				// Uhrzeit still hold the source's values, and a later Save writes those.
				posteintraegeID = User.Current.Datenbankverbindung.InsertValues_ID("Kontakte", new Parameter[]
				{
					new Parameter("KontaktartID", DB_Connection.NullsafeInt(kontaktartNeu)),
					new Parameter("BearbeiterID", DB_Connection.NullsafeInt(this.bearbeiterID)),
					new Parameter("aBeleg", beleg),
					new Parameter("aBetreff", betreff),
					new Parameter("aBemerkungen", bemerkungen),
					new Parameter("dateDatum", this.dbConn.GetDate()),
					new Parameter("teilnehmerID", DB_Connection.NullsafeInt(kundeid)),
					new Parameter("eTeilnehmerTyp", DB_Connection.NullsafeInt(teilnehmerTyp)),
					new Parameter("ansprechID", DB_Connection.NullsafeInt(ansprechid)),
					new Parameter("projektID", DB_Connection.NullsafeInt(projektid)),
					new Parameter("DateUhrzeit", this.dbConn.GetDateTime()),
					new Parameter("timeDauer", dauer),
					new Parameter("aFirma", firma),
					new Parameter("aAnsprechpartner", this.ansprechName)
				});
				// Only after the insert does the object take the new ID, together with the stored
				// duration and project.
				this.kontaktID = posteintraegeID;
				this.dauer = dauer;
				this.projektID = projektid;
				this.dbConn.Commit();
			}
			catch (Exception ex)
			{
				// Any failure rolls back and rethrows as ApplicationException carrying only the
				// message, so the original exception type is lost.
				this.dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Loads an existing contact; IsNew stays false, so Reject will not delete its row.
		/// </summary>
		public Kontakt(User User, int ID)
		{
			this.user = User;
			this.dbConn = this.user.Datenbankverbindung;
			this.kontaktID = ID;
			this.Laden();
		}

		/// <summary>
		/// Links from mail log entries and letter documents are set to 0 before the row is deleted,
		/// all in one transaction. Any error rolls the transaction back.
		/// </summary>
		public void Delete()
		{
			try
			{
				this.dbConn.BeginTransaction();
				this.dbConn.UpdateValues("posteintraege", "KontaktID=" + this.ID.ToString(), new Parameter[]
				{
					new Parameter("KontaktID", DB_Connection.NullsafeInt(0))
				});
				this.dbConn.UpdateValues("briefdokumente", "KontaktID=" + this.ID.ToString(), new Parameter[]
				{
					new Parameter("KontaktID", DB_Connection.NullsafeInt(0)),
					new Parameter("bKontakte", false)
				});
				this.dbConn.DeleteRow("kontakte", "KontaktID=" + this.ID.ToString());
				this.dbConn.Commit();
				// The flags are set only after Commit succeeds, so a failed delete leaves Deleted
				// false.
				this.deleted = true;
				this.modified = false;
			}
			catch (ZephirConstraintException ex)
			{
				// Constraint violations surface as ApplicationException with the same message; any
				// other exception is rethrown unchanged after the rollback.
				this.dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
			catch (Exception)
			{
				this.dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Resolves the Kontaktart text to a KontaktartID and stores it in ZwSpArtID for Save.
		/// Contacts from letter documents need an exact name match and fall back to ID "1" when
		/// none exists. All others also match LIKE patterns that ZJson.SubSearchString builds for
		/// the user's language and for German, and an unknown type throws
		/// ZephirRecordNotFoundException. When several rows match, the first row read is used.
		/// </summary>
		private void Kontaktartwandeln()
		{
			if (this.IstausBriefdokumente)
			{
				using (IDataReaderEx dbreader = this.dbConn.getResultReaderEx("SELECT KontaktartID FROM kontaktart WHERE aKontaktArt=?", new Parameter[]
				{
					new Parameter("kontaktart", this.Kontaktart)
				}))
				{
					this.ZwSpArtID = (dbreader.Read() ? dbreader.GetString("KontaktartID") : "1");
				}
				return;
			}
			using (IDataReaderEx dbreader2 = this.dbConn.getResultReaderEx("SELECT a.KontaktartID,a.aKontaktart FROM kontaktart a WHERE  a.aKontaktart=? OR a.aKontaktart LIKE ? OR a.aKontaktart LIKE ?", new Parameter[]
			{
				new Parameter("Kontaktart", this.Kontaktart),
				new Parameter("Kontaktart", ZJson.SubSearchString(User.Current.ISO639_2B, this.Kontaktart)),
				new Parameter("Kontaktart", ZJson.SubSearchString(ISOcode.GER, this.Kontaktart))
			}))
			{
				if (!dbreader2.Read())
				{
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Kontaktart bitte eingeben!", Array.Empty<string>()));
				}
				this.ZwSpArtID = dbreader2.GetString("KontaktartID");
			}
		}

		/// <summary>
		/// Reads the row joined to its kontaktart and to any linked mail log entry. The inner join
		/// means a row whose KontaktartID has no kontaktart entry is reported as not found. If
		/// several mail log entries point to the contact, only the first row is read.
		/// </summary>
		public void Laden()
		{
			try
			{
				using (IDataReaderEx dbreader = this.dbConn.getResultReaderEx("SELECT k.*,ka.aKontaktart,p.PosteintragID FROM kontakte k JOIN kontaktart ka ON ka.KontaktartID=k.KontaktartID LEFT JOIN posteintraege p ON p.KontaktID=k.KontaktID WHERE k.KontaktID=" + this.kontaktID.ToString(), Array.Empty<Parameter>()))
				{
					if (!dbreader.Read())
					{
						throw new ZephirRecordNotFoundException(Sprachtools.Translate("Kontakt wurde nicht gefunden!", Array.Empty<string>()));
					}
					this.Beleg = dbreader.GetString("aBeleg");
					this.Bemerkungen = dbreader.GetString("aBemerkungen");
					this.Betreff = dbreader.GetString("aBetreff");
					this.Date = dbreader.GetZephirDate("dateDatum");
					// The type name is stored as ZJson text; this picks the string for the user's
					// language, which is also the text Kontaktartwandeln later searches for.
					this.Kontaktart = new ZJson(this.user.ISO639_2B, dbreader.GetString("aKontaktart")).GetString();
					this.kontaktartID = dbreader.GetInt32("KontaktartID");
					this.bearbeiterID = dbreader.GetNullsafeInt("BearbeiterID");
					this.projektID = dbreader.GetNullsafeInt("ProjektID");
					this.posteintragID = dbreader.GetNullsafeInt("PosteintragID");
					this.teilnehmerID = dbreader.GetNullsafeInt("teilnehmerID");
					this.teilnehmerTyp = WindowsControlLibrary.TeilnehmerTyp.GetByID(dbreader.GetInt32("eTeilnehmerTyp"));
					this.ansprechID = dbreader.GetNullsafeInt("AnsprechID");
					this.Firma = dbreader.GetString("aFirma");
					this.Gesendet = dbreader.GetBoolean("bGesendet");
					this.Anhang = dbreader.GetString("aAnhang");
					this.AnsprechpartnerName = dbreader.GetNullsafeString("aAnsprechpartner");
					// Uhrzeit and dauer are set only when their columns are non-null; otherwise
					// they keep their previous values, which for a freshly constructed object
					// means tsUhrzeit is zero and dauer is null.
					if (dbreader.GetZephirDate("DateUhrzeit") != null)
					{
						DateTime dateTime = dbreader.GetDateTime("DateUhrzeit");
						this.Uhrzeit = dateTime.ToShortTimeString();
					}
					if (dbreader.GetZephirDate("timeDauer") != null)
					{
						this.dauer = Kontakt.ShortTime(dbreader.GetDateTime("timeDauer").TimeOfDay);
					}
				}
			}
			catch (Exception)
			{
				// Every failure, including the not-found case, is replaced by one translated
				// ApplicationException naming the contact ID, so the cause is not passed on.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Kontaktes #{0}\" aufgetreten!", new object[] { this.kontaktID }));
			}
		}

		/// <summary>
		/// Deletes the row that a creating constructor inserted, as long as Save has not yet
		/// cleared IsNew; for loaded contacts it only clears Modified.
		/// </summary>
		public void Reject()
		{
			if (this.isnew)
			{
				this.Delete();
			}
			this.modified = false;
		}

		/// <summary>
		/// Updates the contact's row in one transaction. flag records a successful commit, so the
		/// finally block rolls back on every other path, including an unknown contact type and a
		/// duplicate entry.
		/// </summary>
		public void Save()
		{
			bool flag = false;
			try
			{
				this.dbConn.BeginTransaction();
				// The remarks column is written only for new contacts or when a caller has set
				// Bemerkungen_change. That flag is not cleared here, so it stays in force for
				// later saves. This branch also links the mail log entry PosteintragID back to
				// this contact.
				if (this.Bemerkungen_change || this.IsNew)
				{
					ParameterArray parameterArray = new ParameterArray(new Parameter[]
					{
						new Parameter("BearbeiterID", DB_Connection.NullsafeInt(this.bearbeiterID)),
						new Parameter("aBeleg", this.Beleg),
						new Parameter("aBetreff", this.Betreff),
						new Parameter("aBemerkungen", this.Bemerkungen),
						new Parameter("dateDatum", this.Date),
						new Parameter("TeilnehmerID", DB_Connection.NullsafeInt(this.teilnehmerID)),
						new Parameter("eTeilnehmerTyp", this.teilnehmerTyp),
						new Parameter("AnsprechID", DB_Connection.NullsafeInt(this.ansprechID)),
						new Parameter("ProjektID", DB_Connection.NullsafeInt(this.projektID)),
						new Parameter("DateUhrzeit", this.Uhrzeit),
						new Parameter("timeDauer", this.dauer),
						new Parameter("aFirma", this.Firma),
						new Parameter("bGesendet", this.Gesendet),
						new Parameter("aAnhang", this.anhang),
						new Parameter("aAnsprechpartner", this.ansprechName)
					});
					// Resolving the type inside the transaction means an unknown Kontaktart aborts
					// the whole save.
					this.Kontaktartwandeln();
					parameterArray.Add(new Parameter("KontaktartID", this.zwischenspKontaktart));
					this.dbConn.UpdateValues("kontakte", "KontaktID=" + this.kontaktID.ToString(), (Parameter[])parameterArray);
					this.dbConn.UpdateValues("posteintraege", "PosteintragID=" + this.posteintragID.ToString(), new Parameter[]
					{
						new Parameter("KONTAKTID", DB_Connection.NullsafeInt(this.kontaktID))
					});
				}
				else
				{
					ParameterArray parameterArray2 = new ParameterArray(new Parameter[]
					{
						new Parameter("BearbeiterID", DB_Connection.NullsafeInt(this.bearbeiterID)),
						new Parameter("aBeleg", this.Beleg),
						new Parameter("aBetreff", this.Betreff),
						new Parameter("dateDatum", this.Date),
						new Parameter("teilnehmerID", DB_Connection.NullsafeInt(this.teilnehmerID)),
						new Parameter("eTeilnehmerTyp", this.teilnehmerTyp),
						new Parameter("ansprechID", DB_Connection.NullsafeInt(this.ansprechID)),
						new Parameter("projektID", DB_Connection.NullsafeInt(this.projektID)),
						new Parameter("DateUhrzeit", this.Uhrzeit),
						new Parameter("timeDauer", this.dauer),
						new Parameter("aFirma", this.Firma),
						new Parameter("bGesendet", this.Gesendet),
						new Parameter("aAnhang", this.anhang),
						new Parameter("aAnsprechpartner", this.ansprechName)
					});
					this.Kontaktartwandeln();
					parameterArray2.Add(new Parameter("KontaktartID", this.zwischenspKontaktart));
					this.dbConn.UpdateValues("kontakte", "KontaktID=" + this.kontaktID.ToString(), (Parameter[])parameterArray2);
				}
				this.dbConn.Commit();
				// Once IsNew is false, Reject no longer deletes the row.
				this.isnew = false;
				this.modified = false;
				flag = true;
			}
			catch (ZephirDuplicateEntryException)
			{
				// The rollback for this case happens in the finally block, because flag is still
				// false.
				throw new ApplicationException(Sprachtools.Translate("KontaktID schon vergeben!?", Array.Empty<string>()));
			}
			finally
			{
				if (!flag)
				{
					this.dbConn.Rollback();
				}
			}
		}

		/// <summary>
		/// Writes the link from mail log entry PosteintragID to this contact outside any
		/// transaction, passing kontaktID as it is rather than through NullsafeInt.
		/// </summary>
		public void SavePostbuchEintragID()
		{
			this.dbConn.UpdateValues("posteintraege", "PosteintragID=" + this.posteintragID.ToString(), new Parameter[]
			{
				new Parameter("KONTAKTID", this.kontaktID)
			});
		}

		public void SetModified()
		{
			this.modified = true;
		}

		/// <summary>
		/// Lists the contacts of one contact person. Von and Bis are optional inclusive bounds on
		/// dateDatum. Rows are ordered by date ascending and, within a date, by time descending,
		/// since DESC applies only to DATEUHRZEIT. Each ID is loaded through the ID constructor,
		/// one query per contact, and the column values must be boxed ints for the cast.
		/// </summary>
		public static Kontakt[] AnsprechpartnerKontakte(WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner Ansp, ZephirDate Von, ZephirDate Bis)
		{
			string text = "SELECT KontaktID FROM kontakte WHERE AnsprechID=" + Ansp.ID.ToString();
			if (Von != null)
			{
				text = text + " AND dateDatum >=" + DbTools.ValueToDBValue(Von.Date);
			}
			if (Bis != null)
			{
				text = text + " AND dateDatum <=" + DbTools.ValueToDBValue(Bis.Date);
			}
			text += " ORDER BY dateDatum,DATEUHRZEIT DESC";
			IList list = User.Current.Datenbankverbindung.getSingleColumn_Raw(text, Array.Empty<Parameter>());
			Kontakt[] array = new Kontakt[list.Count];
			int num = 0;
			foreach (object obj in list)
			{
				int id = (int)obj;
				array[num++] = new Kontakt(User.Current, id);
			}
			return array;
		}

		/// <summary>
		/// Picks a default contact person: the first that is flagged Post and not archived, else
		/// the first that is not archived, else null, which is also the result for an empty list.
		/// Example: with A archived, B not archived and without Post, and C archived with Post, the
		/// first loop finds nothing and the second returns B.
		/// </summary>
		public static WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner AnspVorauswahl(Geschäftspartner Firma)
		{
			foreach (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ansprechpartner in Firma.Ansprechpartner)
			{
				if (ansprechpartner.Post && !ansprechpartner.Archiviert)
				{
					return ansprechpartner;
				}
			}
			if (Firma.Ansprechpartner.Count > 0)
			{
				int i;
				for (i = 0; i < Firma.Ansprechpartner.Count; i++)
				{
					if (!Firma.Ansprechpartner[i].Archiviert)
					{
						return Firma.Ansprechpartner[i];
					}
					if (i == Firma.Ansprechpartner.Count - 1)
					{
						break;
					}
				}
				// When every entry is archived the loop stops at the last index, so this returns
				// null.
				if (i == Firma.Ansprechpartner.Count - 1 && Firma.Ansprechpartner[i].Archiviert)
				{
					return null;
				}
				return Firma.Ansprechpartner[i];
			}
			return null;
		}

		/// <summary>
		/// For the contact linked to mail log entry Info.ID, a participant of type KundeInteressent
		/// or LieferantHersteller is switched to Manuell. Its contact person and participant IDs
		/// are cleared, and the names from Info are kept as free text. Contacts of other types are
		/// left unchanged.
		/// </summary>
		public static void AufManuellSetzenNachPosteintrag(PostbucheintragInfo Info)
		{
			User.Current.Datenbankverbindung.nonquery(string.Concat(new string[]
			{
				"UPDATE kontakte SET eTeilnehmerTyp=",
				WindowsControlLibrary.TeilnehmerTyp.Manuell.ID.ToString(),
				",AnsprechID=NULL,aAnsprechpartner=?",
				",Teilnehmerid=NULL,aFirma=?",
				" WHERE eTeilnehmerTyp IN(",
				WindowsControlLibrary.TeilnehmerTyp.KundeInteressent.ID.ToString(),
				",",
				WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller.ID.ToString(),
				") AND KONTAKTID ='",
				Kontakt.FuncKontaktID(Info.ID).ToString(),
				"';"
			}), new Parameter[]
			{
				new Parameter("aAnsprechpartner", Info.AnsprechpartnerName),
				new Parameter("aFirma", Info.FirmaName)
			});
		}

		/// <summary>
		/// Returns the KONTAKTID stored on the given mail log entry, parsed from the scalar's text.
		/// </summary>
		public static int FuncKontaktID(int PosteintragIDLokal)
		{
			string cmd = "SELECT KONTAKTID FROM posteintraege WHERE PosteintragID ='" + PosteintragIDLokal.ToString() + "';";
			return int.Parse(User.Current.Datenbankverbindung.getScalar(cmd, Array.Empty<Parameter>()).ToString());
		}

		/// <summary>
		/// Returns the ID of a mail log entry that links to the contact, or 0 when the query
		/// returns null; the query runs twice, once for the null check and once for the value.
		/// </summary>
		public static int FuncPosteintragID(int KontaktIDLokal)
		{
			string cmd = "SELECT PosteintragID FROM posteintraege WHERE KONTAKTID =" + KontaktIDLokal.ToString() + " ORDER BY KONTAKTID DESC LIMIT 1;";
			int result = 0;
			if (User.Current.Datenbankverbindung.getScalar(cmd, Array.Empty<Parameter>()) != null)
			{
				result = int.Parse(User.Current.Datenbankverbindung.getScalar(cmd, Array.Empty<Parameter>()).ToString());
			}
			return result;
		}

		/// <summary>
		/// Works like AnsprechpartnerKontakte but selects contacts whose participant is the given
		/// business partner. Only the KundeInteressent and LieferantHersteller types count, so a
		/// Manuell contact with the same TeilnehmerID is not listed.
		/// </summary>
		public static Kontakt[] GeschäftspartnerKontakte(Geschäftspartner GP, ZephirDate Von, ZephirDate Bis)
		{
			string text = "SELECT KontaktID FROM kontakte k WHERE (eTeilnehmerTyp=" + WindowsControlLibrary.TeilnehmerTyp.KundeInteressent.ID.ToString() + " OR eTeilnehmerTyp=" + WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller.ID.ToString() + ") AND TeilnehmerID=" + GP.ID.ToString();
			if (Von != null)
			{
				text = text + " AND k.dateDatum>=" + DbTools.ValueToDBValue(Von.Date);
			}
			if (Bis != null)
			{
				text = text + " AND k.dateDatum<=" + DbTools.ValueToDBValue(Bis.Date);
			}
			text += " ORDER BY k.dateDatum,k.DATEUHRZEIT DESC";
			IList list = User.Current.Datenbankverbindung.getSingleColumn_Raw(text, Array.Empty<Parameter>());
			Kontakt[] array = new Kontakt[list.Count];
			int num = 0;
			foreach (object obj in list)
			{
				int id = (int)obj;
				array[num++] = new Kontakt(User.Current, id);
			}
			return array;
		}

		/// <summary>
		/// Uses the same date filter and ordering, selecting by ProjektID and returning the
		/// contacts through the IKontakt interface.
		/// </summary>
		public static WindowsControlLibrary.Interfaces.IKontakt[] ProjektKontakte(ProjektModul.Projekt Projekt, ZephirDate Von, ZephirDate Bis)
		{
			string text = "SELECT KontaktID FROM kontakte k WHERE ProjektID=" + Projekt.ID.ToString();
			if (Von != null)
			{
				text = text + " AND k.dateDatum>=" + DbTools.ValueToDBValue(Von.Date);
			}
			if (Bis != null)
			{
				text = text + " AND k.dateDatum<=" + DbTools.ValueToDBValue(Bis.Date);
			}
			text += " ORDER BY k.dateDatum,k.DATEUHRZEIT DESC";
			IList list = User.Current.Datenbankverbindung.getSingleColumn_Raw(text, Array.Empty<Parameter>());
			WindowsControlLibrary.Interfaces.IKontakt[] array = new WindowsControlLibrary.Interfaces.IKontakt[list.Count];
			int num = 0;
			foreach (object obj in list)
			{
				int id = (int)obj;
				array[num++] = new Kontakt(User.Current, id);
			}
			return array;
		}

		/// <summary>
		/// Formats the time of day of a date as hours and minutes; null gives "00:00".
		/// </summary>
		public static string ShortTime(ZephirDate Zdt)
		{
			if (Zdt != null)
			{
				DateTime date = Zdt.Date;
				return Kontakt.ShortTime(new TimeSpan(date.TimeOfDay.Ticks));
			}
			return "00:00";
		}

		/// <summary>
		/// Prefixes a zero and takes the text before the last colon. Example: 01:30:00 becomes
		/// "001:30:00", the last colon is at index 6, and Substring(1, 5) gives "01:30". 14:05:00
		/// gives "14:05" the same way.
		/// </summary>
		public static string ShortTime(TimeSpan TS)
		{
			string text = "0" + TS.ToString();
			int num = text.LastIndexOf(':');
			return text.Substring(num - 5, num - 1);
		}

		/// <summary>
		/// Clears only the participant ID column of a stored contact; eTeilnehmerTyp and any
		/// Kontakt objects already loaded are not touched.
		/// </summary>
		public static void TeilnehmerIDlöschen(int KontaktID)
		{
			User.Current.Datenbankverbindung.nonquery("UPDATE kontakte SET Teilnehmerid=NULL WHERE KontaktID=" + KontaktID.ToString(), Array.Empty<Parameter>());
		}

		/// <summary>
		/// Cache for the Bearbeiter property, filled lazily from bearbeiterID.
		/// </summary>
		private User bearbeiter;

		/// <summary>
		/// The user whose database connection this contact uses.
		/// </summary>
		private User user;

		private DB_Connection dbConn;

		private ZephirDate date;

		/// <summary>
		/// Time of day behind Uhrzeit; strUhrzeit caches its string form.
		/// </summary>
		private TimeSpan tsUhrzeit;

		/// <summary>
		/// Set by callers when the remarks changed; Save reads it but never resets it.
		/// </summary>
		public bool Bemerkungen_change;

		private bool deleted;

		private bool gesendet;

		/// <summary>
		/// True while a row inserted by a constructor has not yet been saved.
		/// </summary>
		private bool isnew;

		private bool istausbriefdokumente;

		private bool modified;

		private int ansprechID;

		private int bearbeiterID;

		private int kontaktID;

		/// <summary>
		/// Stays -1 until Laden reads the stored ID.
		/// </summary>
		private int kontaktartID = -1;

		private int posteintragID;

		private int projektID;

		private int teilnehmerID;

		/// <summary>
		/// Defaults to -1; in this class only the ZJsonID property reads or writes it.
		/// </summary>
		private int zjsonID = -1;

		private string anhang;

		private string ansprechName = "";

		private string beleg;

		private string bemerkungen;

		private string betreff;

		/// <summary>
		/// Duration as "hh:mm" text; blank contacts start with "00:00".
		/// </summary>
		private string dauer;

		private string firma;

		private string kontaktart;

		private string strUhrzeit;

		private string zwischenspKontaktart;

		private WindowsControlLibrary.TeilnehmerTyp teilnehmerTyp;
	}
}
