/*
 * Werkzeug keeps a tool resource spread over the RessourcenHeader, RessourcenDetailDatensatz,
 * Wartungsdaten and Werkzeug tables, with its picture in Werkzeug_Bild. The parameterless
 * constructor inserts all linked rows in one transaction and enters edit mode straight away, while
 * the number and ID constructors find an existing row and fill the fields through Load. Overridden
 * setters pass old and new values to a lazily created HistoryLogHelper, which Save writes after
 * the commit and Reject discards. A DataRowLocker on the header row guards editing, and the
 * decommission date is read and written only while HatDateStillgelegt is true.
 */
using PPS.Organisationseinheiten;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Logging;
using PPS.Stammdaten;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Logging;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;

namespace PPS.Ressourcen
{
	public class Werkzeug: AbstractDetaildatensatz, IRessourcenInterface, ILockableDatensatz, ITechnologiePositionInterface, IMeldung
	{
		private Benutzerverwaltung.User user;
		private DB_Connection dbConn;
		/// <summary>
		/// True only for a tool made by the parameterless constructor, until Save or Delete
		/// succeeds; Reject uses it to decide between deleting and just leaving edit mode.
		/// </summary>
		private bool isnew;
		private bool modified;
		private bool deleted;
		/// <summary>
		/// Lock and row-version helper keyed on the header row, so it can only be created once
		/// headerID is known.
		/// </summary>
		private DataRowLocker rowLocker;
		private int werkzeugID;
		private Wartung wartung;
		private int wartungID;
		private int headerID;
		private string serienNummer;
		private LaufnummerAlpha lfdnr;
		/// <summary>
		/// Loaded lazily by ImageData; bildGeladen marks whether it was read or assigned, and
		/// Savebild writes the picture only in that case.
		/// </summary>
		private byte[] imageData;
		private Werkbereich werkbereich;
		private bool bildGeladen;
		private HistoryLogHelper histLogHelper;
		/// <summary>
		/// DateTime.MinValue means no decommission date; Save stores that value as NULL.
		/// </summary>
		private DateTime stillgelegt = DateTime.MinValue;

		/// <summary>
		/// Creates the tool in the database at once: a running number is drawn, then header,
		/// detail, maintenance and tool rows are inserted. The header is updated to point back to
		/// the tool because that ID exists only after the Werkzeug insert. Any failure rolls back
		/// every insert and rethrows only the message as ApplicationException.
		/// </summary>
		public Werkzeug()
		{
            bildGeladen = false;
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			isnew = true;
			modified = true;
			this.werkbereich = Werkbereich.GetStandardwerkbereich();

			ressourcenStatus = Enumerations.RessourcenStatus.Frei;
			typ = new WindowsControlLibrary.Strukturen.Struktur(Benutzerverwaltung.User.Current, 2);
			untertyp = new WindowsControlLibrary.Strukturen.Struktur(Benutzerverwaltung.User.Current, 2);
			kostenobjekt = new Kostenobjekt();
			vorlaufBereitstellung = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(14));
			vorlaufBestellung = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(14));
            
            try
			{
				dbConn.BeginTransaction();
				angelegtAm = dbConn.GetDateTime();
				typ = new WindowsControlLibrary.Strukturen.Struktur(Benutzerverwaltung.User.Current, 2);
				// The number is drawn for the aNummer column of Ressourcenheader under the filter
				// TypID = 2, the same filter the number lookup constructor uses.
				lfdnr = new LaufnummerAlpha(NummerTyp.Werkzeug,"Ressourcenheader","aNummer","TypID = 2");
				nummer = lfdnr.Nummer;
				this.headerID = dbConn.InsertValues_ID("RessourcenHeader",new Parameter("dateAngelegtAm", this.AngelegtAm), new Parameter("aNummer", this.nummer), new Parameter("TypID", typ.StrukturID));
				this.detailDatensatzID = dbConn.InsertValues_ID("RessourcenDetailDatensatz");
				this.wartungID = dbConn.InsertValues_ID("Wartungsdaten");
				this.werkzeugID = dbConn.InsertValues_ID("Werkzeug", new Parameter("WartungID", this.wartungID), new Parameter("DetailID", this.detailDatensatzID), new Parameter("RessourcenHeaderID", this.headerID));

				dbConn.UpdateValues("RessourcenHeader","RessourcenHeaderID =" + this.headerID, new Parameter("RessourcenID", this.werkzeugID));
				
				// Created only after headerID has been set by the header insert, because the
				// locker is keyed on it.
				rowLocker = this.CreateDataRowLocker();
				
				// Takes the edit lock inside the open transaction; on success it reloads the
				// fields through Load from the rows just inserted. Its return value is not used
				// here.
				QueryEditmode();
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}

		}

		/// <summary>
		/// Wird für Detaildatensatz-Abfragen benötigt. 
		/// </summary>
		/// <param name="id"></param>
		public Werkzeug(int id)
		{
            bildGeladen = false;
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = user.Datenbankverbindung;
			this.werkzeugID = id;

			this.Load(id);
		}

		/// <summary>
		/// Wird für Stammdaten-Abfragen benötigt. 
		/// </summary>
		/// <param name="werkzeugNummer"></param>
		public Werkzeug(string werkzeugNummer)
		{
            bildGeladen = false;
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			// Backslashes and single quotes are doubled because the number is placed inside a quoted SQL literal;
			// null stays null and matches no tool.
			string nummerSql = werkzeugNummer == null ? null : werkzeugNummer.Replace("\\", "\\\\").Replace("'", "''");
			using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT WerkzeugID from Werkzeug a left join Ressourcenheader h on h.RessourcenHeaderID = a.ressourcenheaderId where aNummer = '" + nummerSql + "' and h.TypID =2"))
			{
				if (reader.Read() != true)
				{
					throw new ZephirRecordNotFoundException (Sprachtools.Translate("Das Werkzeug wurde nicht gefunden!"));
				}
				else
				{
					this.werkzeugID = reader.GetInt32("WerkzeugID");
				}
			}
			this.Load(werkzeugID);
		}


		/// <summary>
		/// Reads the single joined row of tool, detail and header for the ID. History is switched
		/// off while the fields are filled because setters used here, such as Nummer, report to it,
		/// and loading should not count as a change. The row locker is recreated afterwards for the
		/// loaded header.
		/// </summary>
		private void Load(int id)
		{
			kostenobjekt = new Kostenobjekt();
			using (IDataReaderEx reader = dbConn.getResultReaderEx("Select w.*,d.* ,h.*,h.RessourcenHeaderID as HeaderID, h.werkbereichID as werkbereichID  from Werkzeug w, Ressourcendetaildatensatz d,RessourcenHeader h where w.WerkzeugID="+id+" and w.detailID = d.RessourcendetailID and h.ressourcenHeaderID = w.RessourcenHeaderID"))
			{
                // aktuellste Daten laden
				if (reader.Read() != true) 
				{
					// Datensatz existiert nicht in DB
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Das Werkzeug wurde nicht gefunden!"));
				} 	
				else 
				{
					History.Enabled = false;
					this.headerID = reader.GetInt32("HeaderID");
					this.bezeichnung = reader.GetString("aBezeichnung");
					this.matchCode = reader.GetString("aMatchCode");
					this.Nummer = reader.GetString("aNummer");
					this.angelegtAm = reader.GetDateTime("dateAngelegtAm");
					this.letzteÄnderung = reader.GetZephirDate("dateLetzteAenderung");
					this.detailDatensatzID = reader.GetInt32("DetailID");
					this.BeschreibungRTF = reader.GetString("aBemerkung");
					this.BeschreibungHistoryRTF = reader.GetString("aBemerkungHistory");
					this.serienNummer = reader.GetString("aSeriennummer");
					this.ressourcenStatus = Enumerations.RessourcenStatus.GetByID(reader.GetInt32("eStatus"));
					this.Version = reader.GetInt32("Version");
					this.GültigVon = reader.GetZephirDate("dateGueltigVon");
					this.GültigBis = reader.GetZephirDate("dateGueltigBis");
					// GetNullsafeInt is used for the columns that may be NULL; the value 0 acts as
					// "none", as the lead-time checks below show.
					this.typID = reader.GetNullsafeInt("TypID");
					this.untertypID = reader.GetNullsafeInt("UntertypID");
					this.Kostenobjekt.KostenTSMasch = reader.GetDecimal("fpStueckKosten");
					this.Kostenobjekt.KostenFix = reader.GetDecimal("fpKostenFIX");
					this.Kostenobjekt.KostenTA = reader.GetDecimal("fpRuestkosten");
					this.wartungID = reader.GetNullsafeInt("WartungID");
					this.kstID = reader.GetNullsafeInt("KostenstelleID");
					this.ktrID = reader.GetNullsafeInt("KostentraegerID");
                    // The column is read only when the client version has it; NULL and the missing
                    // column both give DateTime.MinValue.
                    if (HatDateStillgelegt && !reader.IsDBNull("dateStillgelegt"))
                    {
                        this.stillgelegt = reader.GetDateTime("dateStillgelegt");
                    }
                    else
                    {
                        this.stillgelegt = DateTime.MinValue;
                    }
					this.werkbereich = Werkbereich.GetWerkbereich(reader.GetInt32("werkbereichID"));
					// A unit ID of 0 leaves the lead time as it was instead of building a
					// WertEinheit without a unit.
					if(reader.GetNullsafeInt("VORLAUFBEREITSTELLUNGZeitEID")!=0) VorlaufBereitstellung = new WertEinheit(reader.GetDecimal("fpVorlaufBereitstellungZeit"), EinheitenTabelle.GetEinheitByID(reader.GetNullsafeInt("VORLAUFBEREITSTELLUNGZeitEID")));
					if(reader.GetNullsafeInt("VORLAUFBESTELLUNGZeitEID")!=0) VorlaufBestellung = new WertEinheit(reader.GetDecimal("fpVorlaufBestellungZeit"), EinheitenTabelle.GetEinheitByID(reader.GetNullsafeInt("VORLAUFBESTELLUNGZeitEID")));
					History.Enabled = true;
				}
			}
			rowLocker = CreateRowVersionInfo();


		}

		/// <summary>
		/// Reads the blob by tool ID and marks the picture as loaded even if the result is empty,
		/// so the database is not read again.
		/// </summary>
		private void LoadBild()
		{
			this.imageData = dbConn.ReadBlob("Werkzeug_Bild", "blobBild", "WerkzeugID",this.ID);
            bildGeladen = true;
		}

        /// <summary>
        /// Builds SQL that lists the tool positions of a production order whose decommission date
        /// lies before NOW(), together with the header and the parent Arbeitsgang position. Without
        /// the date column, the condition werkzeugid = 0 takes its place, and positions with
        /// fapgeloeschtid set are left out.
        /// </summary>
        public static string GetSQLarchivierteRessourcen(int fertigungsauftragsID)
        {
            return 
                // Werkzeuge
                "SELECT rh.ressourcenheaderid, w.werkzeugid AS ressourcenid, rh.anummer, rh.abezeichnung, fap.apositionsnummer, rh.typid, ag.abezeichnung AS agbez, ag.aarbeitsgangnummer " +
                "FROM fertigungsauftragsposition fap " +
                "JOIN werkzeug w ON fap.etyp=" + PositionsTyp.Werkzeuge.ID +
                " AND w.werkzeugid = fap.komponentenid " +
                (Werkzeug.HatDateStillgelegt ? "AND w.datestillgelegt < NOW() " : "AND w.werkzeugid = 0 ") +
                "JOIN ressourcenheader rh on rh.ressourcenheaderid = w.ressourcenheaderid "+
                "JOIN fertigungsauftragsposition o "+
                "ON o.positionid = fap.oberpositionid "+
                "AND o.etyp=" + PositionsTyp.Arbeitsgang.ID +
                " JOIN arbeitsgang ag ON ag.arbeitsgangid = o.komponentenid "+
                "WHERE fap.fapgeloeschtid IS NULL " +
                "AND fap.auftragid=" + fertigungsauftragsID;
        }


        /// <summary>
        /// Checked again on every access against the current user's client version and a fixed
        /// threshold; Load, Save, GetStillgelegtDB and the archive SQL all depend on it.
        /// </summary>
        public static bool HatDateStillgelegt
        {
            get
            {
                return User.Current.ClientVersion > 2020700;
            }
        }

        #region IRessourcenInterface Member
        public bool IsHumanRessource { get { return false; } }

        public DateTime Stillgelegt
        {
            get { return stillgelegt;  }
            set { stillgelegt = value; }
        }

        /// <summary>
        /// Reads the value stored in the database and ignores the in-memory field; it returns
        /// MinValue when the column is absent, the row is missing or the value is NULL.
        /// </summary>
        public DateTime GetStillgelegtDB()
        {
            if (!HatDateStillgelegt)
            {
                return DateTime.MinValue;
            }
            using (IDataReaderEx reader = this.dbConn.getResultReaderEx("SELECT datestillgelegt FROM werkzeug WHERE werkzeugid=" + this.ID))
            {
                if (reader.Read() && !reader.IsDBNull("datestillgelegt"))
                {
                    return reader.GetDateTime("datestillgelegt");
                }
            }
            return DateTime.MinValue;
        }
    
        public Werkbereich Werkbereich
		{
			get{ return werkbereich; }
			// Logs the old and new Bezeichnung before assigning, so a null value throws a
			// NullReferenceException before the field changes.
			set 
			{ 
				History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(Werkbereich.Bezeichnung,value.Bezeichnung,"Werkbereich"));
				werkbereich = value; 
			}
		}

		public int SchichtModellSetID
		{
			// A tool has no shift model, so this is always 0.
			get{ return 0; }
		}

		public int RessourcenHeaderID
		{
			get{ return headerID; }
		}

		public StrukturTyp StrukturTyp
		{
			get{ return StrukturTyp.Werkzeug; }
		}

		public byte[] ImageData
		{
			get
			{ 
                if(!bildGeladen)LoadBild();
				return imageData; 
			}
			// Marks the picture as loaded, so the next Save writes it even if it was never read.
			set
			{
				imageData = value;
                bildGeladen = true;
			}
		}

		public int ID { get { return werkzeugID; } }
        
		public bool IsNew { get { return isnew; } }

		public bool Deleted {get {return deleted; } }

		public bool Modified {get {return modified; } }

		/// <summary>
		/// Cached after the first load; a wartungID of 0 gives null. Save reads Wartungsdaten.ID,
		/// so saving needs a maintenance record.
		/// </summary>
		public override Wartung Wartungsdaten
		{
			get {
				if (wartung!=null)
					return wartung;
				if (wartungID != 0)
					return (wartung = new Wartung(wartungID));
				return null;
			}
		}

		public string SerienNummer
		{
			get{ return serienNummer; }
			set
			{
				History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(serienNummer,value,"Seriennummer"));
				serienNummer = value;
			}
		}

		public HistoryLogHelper History
		{
			// Created on first use with the Werkzeug history table; Load switches it off and on
			// through this property.
			get 
			{ 
				if(this.histLogHelper == null)
				{
					this.histLogHelper = new HistoryLogHelper(this, HistoryTables.Werkzeug);
				}
				return this.histLogHelper;
			}
		}

		public override string Nummer
		{
			get { return base.Nummer; }
			set 
			{ 
				// Number changes go through AendereNummer instead of a plain AddEntry, unlike the
				// other logged fields.
				History.AendereNummer(base.Nummer, value);
				base.Nummer = value;
			}
		}

		public override string MatchCode
		{
			get { return base.MatchCode; }
			set 
				{ 
					History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.MatchCode,value,"Matchcode"));
					base.MatchCode = value;
				}
		}

		public override string Bezeichnung
		{
			get { return base.Bezeichnung;	}
			set 
				{
					History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.Bezeichnung,value,"Bezeichnung"));
					base.Bezeichnung = value;
				}
		}

		public override Struktur UnterTyp
		{
			get { return base.UnterTyp;	}
			set 
				{
					// Reads the Bezeichnung of the current and the new untertyp, so neither may be
					// null.
					History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.UnterTyp.Bezeichnung,value.Bezeichnung,"Untertyp"));
					base.UnterTyp = value;
				}
		}

		public override string BeschreibungRTF
		{
			get { return base.BeschreibungRTF; }
			set 
			{
				History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.BeschreibungRTF,value,"Bemerkungen"));
				base.BeschreibungRTF = value;
			}
		}

		public override string BeschreibungHistoryRTF
		{
			get { return base.BeschreibungHistoryRTF;	}
			set 
				{
					History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.BeschreibungHistoryRTF,value,"Historie-Bemerkungen"));
					base.BeschreibungHistoryRTF = value;
				}
		}

		public override FiBuModul.Kostenstelle KST
		{
			get 
			{ 
				return base.KST;
			}
			set
			{
				// Three cases are logged: removal and first assignment pass false as a second
				// argument, and a change between two Kostenstellen uses the single-argument
				// overload. Null to null logs nothing.
				if(this.kst != null && value == null)
				{
					History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry("","","Kostenstelle"),false);
				}
				else if(this.kst == null && value != null)
				{
					History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry("",value.Bezeichnung,"Kostenstelle"),false);
				}
				else if(this.kst != null && value != null)
				{
					History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(kst.Bezeichnung,value.Bezeichnung,"Kostenstelle"));
				}
				base.KST = value; 
			}
		}

		public override PPS.Enumerations.RessourcenStatus StatusRessource
		{
			get { return base.StatusRessource; }
			set 
				{	
					History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.StatusRessource.Bezeichnung,value.Bezeichnung,"Status"));
					base.StatusRessource = value;
				}
		}

		/// <summary>
		/// Writes the tool, detail and header rows, then the cached maintenance data, the row
		/// locker and the picture, all in one transaction. History is saved only after the commit.
		/// Duplicate keys become a "number already taken" message, ApplicationExceptions pass
		/// through, and other errors are wrapped; each path rolls back first.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				
				// Checked after BeginTransaction, so the ApplicationException catch below rolls
				// back the opened transaction.
				if(this.nummer == null || this.nummer == "") throw new ApplicationException(Sprachtools.Translate("Nummer darf nicht leer sein!"));
				ArrayList updateliste = new ArrayList();
				updateliste.Add(new Parameter("UnterTypID", this.UnterTyp.StrukturID));
				updateliste.Add(new Parameter("aBemerkung", BeschreibungRTF));
				updateliste.Add(new Parameter("aBemerkungHistory", BeschreibungHistoryRTF));
				updateliste.Add(new Parameter("aSeriennummer", this.serienNummer));
				updateliste.Add(new Parameter("WartungID", Wartungsdaten.ID));
				if(VorlaufBestellung != null)
				{
					updateliste.Add(new Parameter("VORLAUFBESTELLUNGZeitEID", VorlaufBestellung.AktEinheit));
					updateliste.Add(new Parameter("fpVorlaufBestellungZeit", DB_Connection.DecimalToDBDecimal(VorlaufBestellung.Wert)));
				}
				if(VorlaufBereitstellung != null)
				{
					updateliste.Add(new Parameter("VORLAUFBEREITSTELLUNGZeitEID", VorlaufBereitstellung.AktEinheit));
					updateliste.Add(new Parameter("fpVorlaufBereitstellungZeit", DB_Connection.DecimalToDBDecimal(VorlaufBereitstellung.Wert)));
				}
				updateliste.Add(new Parameter("Version", this.version));
                // The column is written only when the client version has it, and MinValue is
                // stored as NULL so that a cleared date is removed.
                if (HatDateStillgelegt)
                {
                    if (this.stillgelegt > DateTime.MinValue)
                    {
                        updateliste.Add(new Parameter("dateStillgelegt", this.stillgelegt));
                    }
                    else
                    {
                        updateliste.Add(new Parameter("dateStillgelegt", null));
                    }
                }

				// UpdateValues takes an array, so the variable-length list is copied into one.
				Parameter[] updateparam = new Parameter[updateliste.Count];
				updateliste.CopyTo(updateparam);
				this.dbConn.UpdateValues("Werkzeug", "WerkzeugID = " + this.werkzeugID, updateparam);

                dbConn.UpdateValues("RessourcenDetailDatensatz","RessourcenDetailID = " + this.detailDatensatzID
								, new Parameter("dateGueltigVon", GültigVon)
								,new Parameter("dateGueltigBis",GültigBis)
								,new Parameter("eStatus",ressourcenStatus)
								,new Parameter("KostenstelleID", kst)
								,new Parameter("KostentraegerID", ktr)
								,new Parameter("fpKostenFix", Kostenobjekt.KostenFix)
								,new Parameter("fpRuestkosten",Kostenobjekt.KostenTA)
								,new Parameter("fpStueckkosten",Kostenobjekt.KostenTSMasch)
								);

				this.dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + this.headerID
									,new Parameter("RessourcenID",this.ID)
									,new Parameter("aBezeichnung", this.bezeichnung)
									,new Parameter("amatchCode", this.matchCode)
									,new Parameter("aNummer",  this.Nummer)
									,new Parameter("eStatus", this.ressourcenStatus.ID)
									,new Parameter("TypID", this.Typ.StrukturID)
									,new Parameter("WerkbereichID", this.werkbereich.ID));
				// Only a maintenance object that was loaded or assigned is saved; otherwise the
				// Wartungsdaten row stays as it is.
				if (this.wartung!=null)
					this.wartung.Save();
				rowLocker.Modify();
				this.Savebild();
				dbConn.Commit();
				
				// Historie speichern!
				this.History.Save();
				isnew = false;
				modified = false;
			}
			catch(ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Das Werkzeug ist bereits vergeben!\nBitte wählen Sie eine andere Nummer aus!"));
			}
			catch(ApplicationException appError)
			{
				dbConn.Rollback();
				throw appError;
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw new ApplicationException (Sprachtools.Translate ("Fehler beim Speichern des Werkzeuges! {0}", e.Message));
			}
		}
        
		/// <summary>
		/// Skipping an unread picture keeps the stored blob from being overwritten by an empty
		/// imageData.
		/// </summary>
		private void Savebild()
		{
			if(bildGeladen) 
				this.dbConn.WriteBlob("Werkzeug_Bild", "blobBild", "WerkzeugID",this.ID,this.imageData);
		}

		/// <summary>
		/// QueryEditmode runs before the try, so a lock held by another user surfaces as its own
		/// ApplicationException. A constraint violation means the tool is still referenced and
		/// becomes a readable message. History is deleted only after the commit.
		/// </summary>
		public void Delete()
		{
			QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				// The Werkzeug row is deleted before the detail, maintenance and header rows it
				// references.
				dbConn.DeleteRow("Werkzeug", "WerkzeugID=" + this.ID);
				dbConn.nonquery("DELETE FROM RessourcenDetailDatensatz WHERE RessourcenDetailID=@id", new Parameter("id", this.detailDatensatzID));
				dbConn.nonquery("DELETE FROM Werkzeug_Bild WHERE WerkzeugID=@id", new Parameter("id", this.ID));
				dbConn.DeleteRow("Wartungsdaten", "WartungID=" + this.wartungID);
				dbConn.DeleteRow("RessourcenHeader", "RessourcenHeaderID=" + this.headerID);
				dbConn.Commit();
				this.deleted = true;
				isnew = false;
				modified = false;
				// Historie löschen
				this.History.Delete();
			}
			catch (ZephirConstraintException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate ("Das Werkzeug kann nicht gelöscht werden da es noch verwendet wird oder wurde."));
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}	
		}

		/// <summary>
		/// Re-reads the three cost values from the detail row into the existing Kostenobjekt and
		/// returns that same instance, so unsaved cost edits on it are overwritten. A missing row
		/// throws.
		/// </summary>
		public Kostenobjekt GetNeueKostenAusStamm()
		{
			if (dbConn==null)
				dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			string sqlStatement = "select * from Ressourcendetaildatensatz where RESSOURCENDETAILID = " +this.detailDatensatzID;
			using (IDataReaderEx reader = dbConn.getResultReaderEx(sqlStatement))
			{
				if(!reader.Read()) 
				{
					throw new ApplicationException (Sprachtools.Translate ("Daten konnten nicht erneut abgerufen werden!"));
				} 	

				kostenobjekt.KostenTA = reader.GetDecimal("fpRuestkosten");
				kostenobjekt.KostenTSMasch = reader.GetDecimal("fpStueckkosten");
				kostenobjekt.KostenFix = reader.GetDecimal("fpKostenFIX");

			}
			return kostenobjekt;
		}
		public void SetModified() { modified = true;}

		/// <summary>
		/// A new tool already has database rows from its constructor, so rejecting it deletes them.
		/// An existing tool only leaves edit mode and drops pending history; its fields are not
		/// reloaded.
		/// </summary>
		public void Reject()
		{
			if(isnew)
			{
				Delete();
				return;
			}
			this.LeaveEditmode();
			modified = false;
			this.History.Reject();
		}

		/// <summary>
		/// Builds the same header-row locker as CreateDataRowLocker; Load uses this one, and the
		/// new-tool constructor uses the other.
		/// </summary>
		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(User.Current,"RessourcenHeader","RessourcenHeaderID",this.headerID);
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(Benutzerverwaltung.User.Current,"RessourcenHeader","RessourcenHeaderID",this.headerID);
		}

		/// <summary>
		/// On a granted lock, the tool is reloaded so editing starts from the current database
		/// state; false means the locker did not grant edit mode. A lock held by someone else
		/// becomes an ApplicationException naming that user.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if(rowLocker.QueryEditmode())
				{
					Load(this.ID);
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException ex)
			{
				throw new ApplicationException (Sprachtools.Translate ("Das Werkzeug kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}

		public void LeaveEditmode()
		{
			rowLocker.LeaveEditmode();
		}

		public bool Editiermodus{get{return rowLocker.Editiermodus;}}

		#endregion

		#region IMeldung
		/// <summary>
		/// The explicit IMeldung view returns the cached field without lazy loading, unlike the
		/// public Wartungsdaten. Setting it replaces the instance that Save will save.
		/// </summary>
		Wartung IMeldung.Wartungsdaten
		{
			get { return this.wartung;  }
			set	{ this.wartung = value;  }
		}
		#endregion
	}
}
