/*
 * Represents one row of the Kontakte table as an editable record and offers static queries that
 * load contacts for a project, a business partner or a contact person. The constructor inserts a
 * new record into the database at once to get its ID. Save later fills that row, and Reject or
 * Delete removes it again. An existing record is read by Laden through the ID constructor. The
 * isnew and modified flags track this lifecycle. The contact type is kept as text and turned back
 * into a KontaktartID by Kontaktartwandeln during each Save.
 */
using WindowsControlLibrary.Interfaces;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using GeschäftspartnerModul;
using PostbuchModul;
using ProjektModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace MarketingModul
{
	public class Kontakt : IDatensatz, IKontakt
	{
		Benutzerverwaltung.User user;
		DB_Connection dbConn;
		/// <summary>
		/// True from the construction of a new or copied record until its first successful Save.
		/// Reject uses it to decide whether the placeholder row must be deleted.
		/// </summary>
		bool isnew;
		bool modified;
		bool deleted;
		/// <summary>
		/// Switches Kontaktartwandeln to its lenient lookup, which falls back to type ID 1 instead
		/// of failing.
		/// </summary>
		bool istausbriefdokumente = false;
		int kontaktID;
		string beleg;
		string bemerkungen;
		string betreff;
		FenvitoDate date;
		/// <summary>
		/// Holds, as text, the KontaktartID that Kontaktartwandeln resolved from kontaktart. Save
		/// writes it right after calling that method.
		/// </summary>
		string zwischenspKontaktart;
		string kontaktart;
		string uhrzeit;
		string dauer;
		Benutzerverwaltung.User bearbeiter;
		int bearbeiterID;
		int projektID;
		int posteintragID;
		int ansprechID;
		private string ansprechName = "";
		TeilnehmerTyp teilnehmerTyp;
		int teilnehmerID;
		string firma;
		bool gesendet;
		string anhang;
		/// <summary>
		/// When true, Save also writes aBemerkungen. Otherwise the stored remark column is kept
		/// unless the record is new.
		/// </summary>
		public bool Bemerkungen_change;


		public FenvitoDate Date
		{
			get {return date;}
			set {date = value;}
		}

		public Kontakt() : this(Benutzerverwaltung.User.Current)
		{
		}


		/// <summary>
		/// Inserts a placeholder row straight away so the record has a KontaktID before any edit.
		/// The row starts with KontaktartID 1, no participant and no contact person, and Save later
		/// overwrites it. Date and Uhrzeit come from the database clock.
		/// </summary>
		public Kontakt(Benutzerverwaltung.User user)
		{
			this.user = Benutzerverwaltung.User.Current;
			
			dbConn = user.Datenbankverbindung;	

			Date = new FenvitoDate(dbConn.GetDateTime());
			uhrzeit = Date.Date.ToShortTimeString();
			dauer = "0";
			teilnehmerID = 0;
			teilnehmerTyp = TeilnehmerTyp.Kein;
			firma = "";

			isnew = true;
			modified = true;
			istausbriefdokumente = false;
			// Bearbeiter must be set before the insert, because its setter fills bearbeiterID,
			// which the insert writes.
			Bearbeiter = Benutzerverwaltung.User.Current;
			kontaktID = dbConn.InsertValues_ID("Kontakte", new Parameter("BearbeiterID",DB_Connection.NullsafeInt(this.bearbeiterID)),
				new Parameter("KontaktartID",(int)1),
				new Parameter("teilnehmerID",DB_Connection.NullsafeInt(teilnehmerID)),		// NULLSAFE: Firmenkontakt kann ohne FremdID da sein.
				new Parameter("eTeilnehmerTyp",teilnehmerTyp),
				new Parameter("ansprechID",null));
		}
		
		public Kontakt(Benutzerverwaltung.User user, int id)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			kontaktID=id;
			Laden();
		}

		/// <summary>
		/// Copies a contact into a new row. The in-memory fields come from the source object, while
		/// the columns written to the new row are read fresh from the source's stored row. The new
		/// row is stamped with the database's current date and time. Any failure rolls the
		/// transaction back and is rethrown as an ApplicationException that carries only the
		/// message.
		/// </summary>
		public Kontakt(Kontakt kontakt)
		{
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			this.isnew = true;
			this.modified = true;
			int newkontaktID = 0;

			try
			{
				dbConn.BeginTransaction();
				bemerkungen = kontakt.bemerkungen;
				beleg = kontakt.beleg;
				betreff = kontakt.betreff;
				this.kontaktart = kontakt.kontaktart;
				this.Date = kontakt.Date;
				this.Uhrzeit = kontakt.uhrzeit;
				this.teilnehmerID = kontakt.teilnehmerID;
				this.teilnehmerTyp = kontakt.teilnehmerTyp;
				this.ansprechID = kontakt.ansprechID;
				this.bearbeiterID = kontakt.bearbeiterID;
				this.firma = kontakt.firma;

				int KontaktartID = 0;
				string aBeleg = "";
				string aBetreff = "";
				string aBemerkungen = "";
				int AnsprechID = 0;
				string Dauer = "";
				int eTeilnehmerTyp = 0;
				int TeilnehmerID = 0;
				int ProjektID = 0;
				int PosteintragID = 0;
				string afirma = "";


				// Only the first row is used. If the source ID has no row, the default values set
				// above are inserted instead.
				IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("Select * from Kontakte where KontaktID =" + kontakt.kontaktID);
				while(dr.Read())
				{
					KontaktartID   = dr.GetNullsafeInt("KontaktartID");
					aBeleg = dr.GetString("aBeleg");
					aBetreff = dr.GetString("aBetreff");
					aBemerkungen = dr.GetString("aBemerkungen");
					AnsprechID = dr.GetNullsafeInt("AnsprechID");
					
					FenvitoDate Thetime2 = dr.GetFenvitoDate("timeDauer");
					// A stored duration is kept as text in the current culture's short time
					// format, the same form Laden produces.
					if(Thetime2 != null)	Dauer = Thetime2.Date.ToShortTimeString();

					eTeilnehmerTyp = dr.GetNullsafeInt("eTeilnehmerTyp");
					TeilnehmerID   = dr.GetNullsafeInt("TeilnehmerID");
					ProjektID   = dr.GetNullsafeInt("ProjektID");
					PosteintragID = dr.GetNullsafeInt("PosteintragID");
					afirma = dr.GetString("aFirma");
					ansprechName = dr.GetNullsafeString("aAnsprechpartner");
					break;
				}
				newkontaktID = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID
					("Kontakte",
					new Parameter("KontaktartID",DB_Connection.NullsafeInt(KontaktartID)),
					new Parameter("BearbeiterID",DB_Connection.NullsafeInt(this.bearbeiterID)),
					new Parameter("aBeleg",aBeleg),
					new Parameter("aBetreff",aBetreff),
					new Parameter("aBemerkungen",aBemerkungen),
	   				new Parameter("dateDatum",dbConn.GetDate()),
					new Parameter("teilnehmerID",DB_Connection.NullsafeInt(TeilnehmerID)),
					new Parameter("eTeilnehmerTyp",DB_Connection.NullsafeInt(eTeilnehmerTyp)),
					new Parameter("ansprechID",DB_Connection.NullsafeInt(AnsprechID)),
					new Parameter("projektID",DB_Connection.NullsafeInt(ProjektID)),
					new Parameter("posteintragID",DB_Connection.NullsafeInt(PosteintragID)),
					new Parameter("DateUhrzeit",dbConn.GetDateTime()),
					new Parameter("timeDauer",Dauer),
					new Parameter("aFirma",afirma),
					new Parameter("aAnsprechpartner",ansprechName)
					);
				// Only ID, Dauer and ProjektID are taken over from the stored row, besides
				// ansprechName, which the loop set directly. The other columns read here reach
				// this object only through a later Laden.
				this.kontaktID = newkontaktID;
				this.dauer = Dauer;
				this.projektID = ProjektID;
				dbConn.Commit();
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}


		public bool IsNew
		{
			get {return isnew;}
		}

		public bool Modified
		{
			get {return modified;}
			set {modified = value;}
		}

		public bool Deleted
		{
			get {return deleted;}
		}

		public int ID
		{
			get {return kontaktID;}
		}

		public string Beleg
		{
			get {return beleg;}
			set {beleg = value;}
		}

		public string Bemerkungen
		{
			get {return bemerkungen;}
			set {bemerkungen = value;}
		}

		public string Betreff
		{
			get {return betreff;}
			set {betreff = value;}
		}

		public int TeilnehmerID
		{
			get {return teilnehmerID;}
			set {teilnehmerID = value;}
		}

		public TeilnehmerTyp TeilnehmerTyp
		{
			get {return teilnehmerTyp;}
			set {teilnehmerTyp = value;}
		}

		public string Kontaktart
		{
			get {return kontaktart;}
			set {kontaktart = value;}
		}

		public int ProjektID
		{
			get {return projektID;}
			set {projektID = value;}
		}

		public int PosteintragID
		{
			get {return posteintragID;}
			set {posteintragID = value;}
		}

		/// <summary>
		/// Queries the first letter document linked to this contact on each read and returns 0 when
		/// there is none.
		/// </summary>
		public int BriefID
		{
			get
			{
				string s1 = dbConn.gettext("Select BriefdokumentID From Briefdokumente where kontaktID = " + ID + " limit 1");
				if(s1 == null) return 0;
				return int.Parse(s1);
			}
		}

		public string Uhrzeit
		{
			get {return uhrzeit;}
			set {uhrzeit = value;}
		}

		public string Dauer
		{
			get {return dauer;}
			set {dauer = value;}
		}

		/// <summary>
		/// Removes the contact and detaches its letter documents by clearing their KontaktID and
		/// bKontakte flag, both in one transaction. Any error rolls it back; constraint violations are
		/// rethrown as ApplicationException.
		/// </summary>
		public void Delete()
		{
			try
			{
			
				dbConn.BeginTransaction();

				dbConn.DeleteRow("Kontakte","KontaktID = " + ID);
				dbConn.UpdateValues("Briefdokumente", "KontaktID = " + ID,new Parameter ("KontaktID",DB_Connection.NullsafeInt(0)),new Parameter ("bKontakte",false));
				
				dbConn.Commit();
				// The flags change only after the commit, so a failed delete leaves the record
				// marked as it was before.
				deleted = true;
				modified = false;
			}
			catch(FenvitoConstraintException exc)
			{
				dbConn.Rollback();
				throw new ApplicationException(exc.Message);
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw;
			}	
		}

		/// <summary>
		/// Writes only the posteintragID column, outside any transaction, and leaves every other
		/// unsaved change in memory.
		/// </summary>
		public void SavePostbuchEintragID()
		{
			dbConn.UpdateValues("Kontakte", "KontaktID = " + kontaktID, new Parameter("posteintragID",DB_Connection.NullsafeInt(this.posteintragID)));
		}

		/// <summary>
		/// Updates the placeholder row with all fields and then with the resolved KontaktartID,
		/// both in one transaction. The two branches differ only in whether aBemerkungen is
		/// written. If anything fails before the commit, the finally block rolls back. A
		/// duplicate-key error is rethrown as a translated ApplicationException, and other errors
		/// pass through unchanged.
		/// </summary>
		public void Save()
		{
			bool savedone = false;
			try
			{	
				if(this.Bemerkungen_change == true || this.IsNew == true)
				{
					dbConn.BeginTransaction();
					dbConn.UpdateValues("Kontakte", "KontaktID = " + kontaktID,
						new Parameter("BearbeiterID",DB_Connection.NullsafeInt(this.bearbeiterID)),
						new Parameter("aBeleg",Beleg),
		   				new Parameter("aBetreff",Betreff),
						new Parameter("aBemerkungen",Bemerkungen),
						new Parameter("dateDatum",Date),
						new Parameter("teilnehmerID",DB_Connection.NullsafeInt(teilnehmerID)),		// NULLSAFE: Firmenkontakt kann ohne FremdID da sein.
						new Parameter("eTeilnehmerTyp",teilnehmerTyp),
						new Parameter("ansprechID",DB_Connection.NullsafeInt(ansprechID)),
						new Parameter("projektID",DB_Connection.NullsafeInt(projektID)),
						new Parameter("posteintragID",DB_Connection.NullsafeInt(posteintragID)),
						new Parameter("DateUhrzeit",Uhrzeit),
						new Parameter("timeDauer",Dauer),
						new Parameter("aFirma",Firma),
						new Parameter("bGesendet",Gesendet),
						new Parameter("aAnhang",this.anhang),
						new Parameter("aAnsprechpartner",this.ansprechName)
						);	
					// Must run after the main update and before the KontaktartID update, because
					// only this call sets ZwSpArtID. If it throws because the text matches no
					// type, the whole save is rolled back.
					Kontaktartwandeln();
					dbConn.UpdateValues("Kontakte" , "KontaktID=" + kontaktID , new Parameter("KontaktartID",ZwSpArtID));
				}
				else
				{
					dbConn.BeginTransaction();
					dbConn.UpdateValues("Kontakte", "KontaktID = " + kontaktID,
						new Parameter("BearbeiterID",DB_Connection.NullsafeInt(this.bearbeiterID)),
						new Parameter("aBeleg",Beleg),
		   				new Parameter("aBetreff",Betreff),
						new Parameter("dateDatum",Date),
						new Parameter("teilnehmerID",DB_Connection.NullsafeInt(teilnehmerID)),		// NULLSAFE: Firmenkontakt kann ohne FremdID da sein.
						new Parameter("eTeilnehmerTyp",teilnehmerTyp),
						new Parameter("ansprechID",DB_Connection.NullsafeInt(ansprechID)),
						new Parameter("projektID",DB_Connection.NullsafeInt(projektID)),
						new Parameter("posteintragID",DB_Connection.NullsafeInt(posteintragID)),
						new Parameter("DateUhrzeit",Uhrzeit),
						new Parameter("timeDauer",Dauer),
						new Parameter("aFirma",Firma),
						new Parameter("bGesendet",Gesendet),
						new Parameter("aAnhang",this.anhang),
						new Parameter("aAnsprechpartner",this.ansprechName)
						);	
					Kontaktartwandeln();
					dbConn.UpdateValues("Kontakte" , "KontaktID = " + kontaktID , new Parameter("KontaktartID",ZwSpArtID));
				}

				dbConn.Commit();
				// Cleared only after the commit, so a failed save leaves the record new and
				// modified, and Reject still deletes its row.
				isnew = false;
				modified = false;
				savedone = true;
			}
			catch(FenvitoDuplicateEntryException)
			{
				throw new ApplicationException(Sprachtools.Translate("KontaktID schon vergeben!?"));
			}
			finally
			{
				if(savedone == false)
				{
					dbConn.Rollback();
				}
			}
		}

		/// <summary>
		/// For a record that was never saved successfully, this deletes the placeholder row the
		/// constructor inserted. For a saved record it only clears the modified flag and does not
		/// reload any fields.
		/// </summary>
		public void Reject()
		{
			if(isnew)
				Delete();
			modified = false;
		}

		public void SetModified()
		{
			modified = true;
		}

		public void Laden()
		{
			try
			{				
				// The join with kontaktart supplies the contact type's text, so a row whose
				// KontaktartID has no kontaktart entry counts as not found.
				using(IDataReaderEx r = dbConn.getResultReaderEx("Select * from Kontakte k, kontaktart ka where KontaktID="+ kontaktID + " and ka.KontaktartID=k.KontaktartID"))
				{
					if(!r.Read())
						throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Kontakt wurde nicht gefunden!"));
					
					Beleg = r.GetString("aBeleg");
					Bemerkungen = r.GetString("aBemerkungen");
					Betreff = r.GetString("aBetreff");
					Date = r.GetFenvitoDate("dateDatum");
					Kontaktart = r.GetString("aKontaktart");
					bearbeiterID = r.GetNullsafeInt("BearbeiterID");
					projektID = r.GetNullsafeInt("ProjektID");
					posteintragID = r.GetNullsafeInt("PosteintragID");
					teilnehmerID = r.GetNullsafeInt("teilnehmerID");
					teilnehmerTyp = TeilnehmerTyp.GetByID(r.GetInt32("eTeilnehmerTyp"));

					ansprechID = r.GetNullsafeInt("AnsprechID");
					Firma = r.GetString("aFirma");
					Gesendet = r.GetBoolean("bGesendet");
					Anhang = r.GetString("aAnhang");
					this.AnsprechpartnerName = r.GetNullsafeString("aAnsprechpartner");

					FenvitoDate Thetime = r.GetFenvitoDate("DateUhrzeit");
					if(Thetime != null)	Uhrzeit = Thetime.Date.ToShortTimeString();
					FenvitoDate Thetime2 = r.GetFenvitoDate("timeDauer");
					if(Thetime2 != null)	Dauer = Thetime2.Date.ToShortTimeString();
				}
			}
			catch(Exception)
			{
				// Every failure, the not-found case included, comes out as the same translated
				// ApplicationException naming the KontaktID, so callers cannot tell the causes
				// apart.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Kontaktes #{0}\" aufgetreten!",kontaktID));			
			}
		}

		/// <summary>
		/// Turns the Kontaktart text into a KontaktartID and stores it in ZwSpArtID. For contacts
		/// created normally, an unknown text stops the save with a not-found error. For contacts
		/// flagged as coming from letter documents, it falls back to ID 1, the same type the
		/// constructor inserts.
		/// </summary>
		private void Kontaktartwandeln()
		{
			if (IstausBriefdokumente == false)
			{
				using(IDataReaderEx kat1 = dbConn.getResultReaderEx("Select k.kontaktID, a.kontaktartid, a.aKontaktart from Kontakte k , Kontaktart a where KontaktID=" + kontaktID  +" and a.aKontaktart =?",new Parameter("kontaktart",Kontaktart)))
				{
					if(!kat1.Read())
						throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Kontaktart bitte eingeben!"));
					ZwSpArtID = kat1.GetString("KontaktartID");
				}
			}
			else
			{
				using(IDataReaderEx kat1 = dbConn.getResultReaderEx("select KontaktartID from kontaktart where aKontaktArt=?",new Parameter("kontaktart",Kontaktart)))
				{
					if(!kat1.Read())
					{
						ZwSpArtID = "1";
					}
					else
					{
						ZwSpArtID = kat1.GetString("KontaktartID");
					}
				}
			}
		}

		public Benutzerverwaltung.User Bearbeiter {
			get
			{
				// Loads the user on the first read and caches it. Without a valid bearbeiterID it
				// returns null.
				if(bearbeiter == null && DatensatzToolkit.IsValidID(bearbeiterID))
					bearbeiter = new Benutzerverwaltung.User(Benutzerverwaltung.User.Current, bearbeiterID);
				return bearbeiter;
			}
			set
			{
				bearbeiter = value;
				// Keeps bearbeiterID in step with the cached user, because Save writes only the
				// ID.
				this.bearbeiterID = (DatensatzToolkit.GetNullSafeID(value));
			}
		}

		public string ZwSpArtID
		{
			get
			{
				return zwischenspKontaktart;
			}
			set
			{
				zwischenspKontaktart = value;
			}
		}

		public bool IstausBriefdokumente
		{
			get
			{
				return istausbriefdokumente;
			}
			set
			{
				istausbriefdokumente = value;
			}
		}
		
		public Geschäftspartner Geschäftspartner
		{
			get
			{
				// Only customer/prospect and supplier/manufacturer participants count as business
				// partners. The partner is loaded anew on every read.
				if(DatensatzToolkit.IsValidID(teilnehmerID))
				{
					if(teilnehmerTyp == TeilnehmerTyp.KundeInteressent ||teilnehmerTyp == TeilnehmerTyp.LieferantHersteller)
						return Geschäftspartner.GeschäftspartnerLaden(teilnehmerID);
				}
				return null;
			}
			set
			{
			}
		}

		
		public string AnsprechpartnerName
		{			
			get
			{
				return ansprechName;
			}
			set
			{
				ansprechName = value;
			}
		}


		public GeschäftspartnerModul.Ansprechpartner Ansprechpartner
		{
			get
			{
				// An ansprechID of 0 means there is no contact person. Otherwise a new
				// Ansprechpartner object is built from the ID on each read.
				if(ansprechID == 0)
					return null;
				return new GeschäftspartnerModul.Ansprechpartner(Benutzerverwaltung.User.Current,(ansprechID));
			}
			set
			{			
				if(value == null)
				{
					this.ansprechID = 0;
					return;
				}
				this.ansprechID = value.ID;
			}
		}

		/// <summary>
		/// Sets the contact person by ID alone, without loading an Ansprechpartner.
		/// </summary>
		public int AnspID
		{
			set
			{
				ansprechID = value;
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

		public bool Gesendet
		{
			get
			{
				return gesendet;
			}
			set
			{
				gesendet = value;
			}
		}

		public string Anhang
		{
			get
			{
				return anhang;
			}
			set
			{
				anhang = value;
			}
		}
		
		
		/// <summary>
		/// Picks a company's default contact person: first the first one marked for post that is
		/// not archived, then the first one that is not archived, and otherwise null. Example: with
		/// the entries archived, active, archived and none marked for post, the loop stops at index
		/// 1 and returns the active one.
		/// </summary>
		public static GeschäftspartnerModul.Ansprechpartner AnspVorauswahl(Geschäftspartner firma)
		{
			foreach(Ansprechpartner ansp in firma.Ansprechpartner) 
			{
				if(ansp.Post && ! ansp.Archiviert)
				{
					return ansp;
				}
			}
			if(firma.Ansprechpartner.Count>0)
			{
				int i=0;
				for(;i<firma.Ansprechpartner.Count;i++)
				{
					if(firma.Ansprechpartner[i].Archiviert==false)
						break;
					// Stops on the last index so that i never runs past the end. The check below
					// then tells an archived last entry apart from a usable one.
					if(i==firma.Ansprechpartner.Count-1)
						break;
				}
				if(i==firma.Ansprechpartner.Count-1 && firma.Ansprechpartner[i].Archiviert==true)
					return null;
				else
					return (Ansprechpartner)firma.Ansprechpartner[i];
			}
			return null;
		}

		/// <summary>
		/// The optional von and bis bounds add inclusive date filters and are skipped when null.
		/// Results are sorted by date ascending and, within a date, by time descending, because
		/// DESC applies only to DATEUHRZEIT. Each ID is then loaded with its own query through the
		/// loading constructor.
		/// </summary>
		public static IKontakt[] ProjektKontakte(Projekt projekt,FenvitoDate von,FenvitoDate bis)
		{
			string sqlVon = "";
			string sqlBis = "";
			if(von != null)
				sqlVon += " and k.dateDatum>=" + DbTools.ValueToDBValue(von.Date);
			if(bis != null)
				sqlBis += " and k.dateDatum<=" + DbTools.ValueToDBValue(bis.Date);
			IList s = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn_Raw(@"SELECT k.KontaktID
				 FROM Kontakte k
				 WHERE projektID=" + projekt.ID + sqlVon + sqlBis + " ORDER BY k.dateDatum,k.DATEUHRZEIT DESC");
			IKontakt[] result = new IKontakt[s.Count];
			int n=0;
			foreach(int Id in s)
			{
				result[n++] = new Kontakt(Benutzerverwaltung.User.Current,Id);
			}
			return result;
		}

		/// <summary>
		/// Turns the given mail entry's contacts whose participant is a customer or supplier into
		/// manual ones. It clears the contact person and participant IDs and keeps their names as
		/// plain text taken from the entry.
		/// </summary>
		public static void AufManuellSetzenNachPosteintrag(PostbucheintragInfo info)
		{
			Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE kontakte SET eTeilnehmerTyp=" + TeilnehmerTyp.Manuell.ID + ",ansprechid=NULL,"
				+ "aAnsprechpartner=?,teilnehmerid=NULL,afirma=? WHERE eTeilnehmerTyp IN ("
				+ TeilnehmerTyp.KundeInteressent.ID + "," + TeilnehmerTyp.LieferantHersteller.ID + ") AND posteintragid=" + info.ID,
				new Parameter("aAnsprechpartner",info.AnsprechpartnerName),
				new Parameter("afirma",info.FirmaName));
		}

		/// <summary>
		/// Only teilnehmerid is cleared. The participant type and the stored names stay as they
		/// are.
		/// </summary>
		public static void TeilnehmerIDlöschen(int kontaktID)
		{
			// Der Kunde wurde archiviert oder gelöscht. Also löschen wir Den teilnehmer aus diesem Kontakt.
			Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE kontakte SET teilnehmerid=NULL WHERE kontaktid=" + kontaktID);
		}

		/// <summary>
		/// Selects the contacts whose participant is this business partner as a customer or
		/// supplier. It uses the same optional inclusive date bounds and ordering as
		/// ProjektKontakte.
		/// </summary>
		public static Kontakt[] GeschäftspartnerKontakte(Geschäftspartner gp,FenvitoDate von,FenvitoDate bis)
		{
			string sqlVon = "";
			string sqlBis = "";
			if(von != null)
				sqlVon += " and k.dateDatum>=" + DbTools.ValueToDBValue(von.Date);
			if(bis != null)
				sqlBis += " and k.dateDatum<=" + DbTools.ValueToDBValue(bis.Date);
			IList s = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn_Raw(@"SELECT k.KontaktID
				 FROM Kontakte k
				 WHERE (eTeilnehmerTyp = " + TeilnehmerTyp.KundeInteressent.ID + " or eTeilnehmerTyp = " 
				 + TeilnehmerTyp.LieferantHersteller.ID + ") and TeilnehmerID=" + gp.ID + sqlVon + sqlBis + " ORDER BY k.dateDatum,k.DATEUHRZEIT DESC");
			Kontakt[] result = new Kontakt[s.Count];
			int n=0;
			foreach(int Id in s)
			{
				result[n++] = new Kontakt(Benutzerverwaltung.User.Current,Id);
			}
			return result;
		}

		/// <summary>
		/// Matches on ANSPRECHID alone, so the participant type plays no part here.
		/// </summary>
		public static Kontakt[] AnsprechpartnerKontakte(Ansprechpartner ansp,FenvitoDate von,FenvitoDate bis)
		{
			string sqlVon = "";
			string sqlBis = "";
			if(von != null)
				sqlVon += " and k.dateDatum>=" + DbTools.ValueToDBValue(von.Date);
			if(bis != null)
				sqlBis += " and k.dateDatum<=" + DbTools.ValueToDBValue(bis.Date);
			IList s = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn_Raw(@"SELECT k.KontaktID
				 FROM Kontakte k
				 WHERE k.ANSPRECHID = " + ansp.ID + sqlVon + sqlBis + " ORDER BY k.dateDatum,k.DATEUHRZEIT DESC");
			Kontakt[] result = new Kontakt[s.Count];
			int n=0;
			foreach(int Id in s)
			{
				result[n++] = new Kontakt(Benutzerverwaltung.User.Current,Id);
			}
			return result;
		}
	}
}
