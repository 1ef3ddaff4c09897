/*
 * Represents one tool resource whose data spans the RessourcenHeader, RessourcenDetailDatensatz,
 * Wartungsdaten, Werkzeug and Werkzeug_Bild tables, and changes them together inside transactions.
 * The parameterless constructor inserts a complete set of rows at once and enters edit mode, while
 * the other two constructors find an existing tool and fill the fields through Load. Changes made
 * through the overridden properties record old and new values in a lazily created
 * HistoryLogHelper, and Save writes all tables in one transaction before History.Save runs. A
 * DataRowLocker on the header row controls edit mode, and Reject either deletes a tool that was
 * never saved or releases the lock and discards the recorded history.
 */
using PPS.Organisationseinheiten;
using DatabaseLibrary.Base;
using DatabaseLibrary;
using System;
using System.Collections;
using System.Data;
using PPS.Enumerations;
using PPS.Ressourcen;
using PPS.Planung.Technologien.Logging;
using PPS.Stammdaten;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;

namespace PPS.Ressourcen
{
	public class Werkzeuge : AbstractDetaildatensatz, IRessourcenInterface  , ILockableDatensatz, ITechnologiePositionInterface, IMeldung
	{
		#region Klassenvariablen
		private User user;
		private DB_Connection dbConn;
		/// <summary>
		/// isnew is true only after the parameterless constructor and stays so until Save or Delete
		/// succeeds; modified is cleared by a successful Save, Delete or Reject, and deleted is set
		/// only by Delete.
		/// </summary>
		private bool isnew, modified, deleted;
		private int werkzeugID;
		/// <summary>
		/// Cached maintenance object, built from wartungID on first access to Wartungsdaten or
		/// assigned through IMeldung; a wartungID of 0 means the tool has none.
		/// </summary>
		private Wartung wartung;
		private int wartungID;
		private int headerID;
		private string serienNummer;
		private LaufnummerAlpha lfdnr = null;
		/// <summary>
		/// Lock for the RessourcenHeader row with headerID; every Load replaces it with a new
		/// instance for the same row.
		/// </summary>
		private DataRowLocker rowLocker;
		private byte [] imageData;
		private Organisationseinheiten.Werkbereich werkbereich;
		/// <summary>
		/// Stays false until the image has been read or assigned; until then ImageData triggers a
		/// read and Savebild writes nothing.
		/// </summary>
		private bool bildGeladen=false;
		private HistoryLogHelper histLogHelper;
        #endregion Klassenvariablen

		/// <summary>
		/// Creates a new tool in the database immediately, so the instance has valid IDs before
		/// anything is saved.
		/// </summary>
		public Werkzeuge() :base() 
		{
			user=User.Current ;
			dbConn = user.Datenbankverbindung;
			// Both flags start true so that Reject removes the rows inserted below unless Save has
			// run in between.
			isnew=true;
            modified = true;
			werkbereich = Werkbereich.GetStandardwerkbereich() ;
			vorlaufBereitstellung = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0.0m,WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(14));
			vorlaufBestellung = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0.0m,WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(14));
			ressourcenStatus=Enumerations.RessourcenStatus.Frei;
			typ = new Struktur(User.Current,(int)StrukturTyp.Werkzeug);
			untertyp = new Struktur(User.Current,(int)StrukturTyp.Werkzeug);
			kostenobjekt = new Kostenobjekt();

			try
			{

				// All inserts and the locking share one transaction, so a failure leaves no header
				// without its tool row.
				dbConn.BeginTransaction();
				angelegtAm=dbConn.GetDateTime();
				typ = new Struktur(User.Current,(int)StrukturTyp.Werkzeug);
				// The next number is taken from the aNummer values of headers whose TypID is the
				// tool type, so tools are numbered separately from other resource types.
				lfdnr = new LaufnummerAlpha(NummerTyp.Werkzeug,"Ressourcenheader","aNummer", "TypID = " +  (int)StrukturTyp.Werkzeug);
				nummer=lfdnr.Nummer;

                // The header, detail and maintenance rows are inserted first because the Werkzeug
                // row stores their IDs; the header only gets the tool ID afterwards through the
                // update below.
                headerID = dbConn.InsertValues_ID("RessourcenHeader", new Parameter("dateAngelegtAm", AngelegtAm),
						new Parameter("aNummer", nummer),
						new Parameter("TypID", typ.StrukturID));

                detailDatensatzID = dbConn.InsertValues_ID("RessourcenDetailDatensatz");

				wartungID = dbConn.InsertValues_ID("Wartungsdaten");
                werkzeugID = dbConn.InsertValues_ID("Werkzeug", new Parameter("WartungID", wartungID),
						new Parameter("DetailID", detailDatensatzID),
						new Parameter("RessourcenHeaderID",headerID));

					
                dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID =" + headerID,
						new Parameter("RessourcenID",werkzeugID));

				// The lock needs headerID, so it is created after the inserts; QueryEditmode then
				// calls Load(ID), which reads the rows just inserted within this transaction.
				rowLocker=CreateDataRowLocker();
				QueryEditmode();
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				// Only the message of the original exception is carried into the
				// ApplicationException.
				throw new ApplicationException(ex.Message );
			}
		}


		/// <summary>
		/// Loads an existing tool by WerkzeugID without entering edit mode, so isnew stays false;
		/// Load throws ZephirRecordNotFoundException when no row matches.
		/// </summary>
		public Werkzeuge(int id):base() 
		{
			user=User.Current ;
			dbConn = user.Datenbankverbindung;
			werkzeugID=id;
			Load(id);
		}
		/// <summary>
		/// The join with the header and the TypID filter make numbers of other resource types never
		/// match; only the first matching row is used.
		/// </summary>
		public Werkzeuge(string werkzeugNummer) : base()
		{
			user=User.Current ;
			dbConn = user.Datenbankverbindung;
			// Backslashes and single quotes are doubled because the number is placed directly into the SQL text; a
			// null number is searched as an empty string.
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT WerkzeugID from Werkzeug a left join Ressourcenheader h on h.RessourcenHeaderID = a.ressourcenheaderId where aNummer = '" + (werkzeugNummer ?? "").Replace("\\", "\\\\").Replace("'", "''") + "' and h.TypID =" +  (int)StrukturTyp.Werkzeug  ))
			{
				if (!rd.Read()) throw new ZephirRecordNotFoundException(Sprachtools.Translate("Das Werkzeug wurde nicht gefunden!"));
				werkzeugID=rd.GetInt32("WerkzeugID");
			}
			Load(werkzeugID);
		}

		/// <summary>
		/// Reads one joined row of Werkzeug, detail and header and overwrites the fields from it;
		/// QueryEditmode calls it again after locking so edits start from the stored values.
		/// </summary>
		private void Load(int id)
		{
			kostenobjekt = new Kostenobjekt();
			// The alias HeaderID is read instead of RessourcenHeaderID because both w.* and h.*
			// contain a column of that name.
			using (IDataReaderEx rd1 = dbConn.getResultReaderEx("Select w.*,d.* ,h.*,h.RessourcenHeaderID as HeaderID, h.werkbereichID as werkbereichID  from Werkzeug w,"+
				" Ressourcendetaildatensatz d,RessourcenHeader h where w."+
				"WerkzeugID="+ id + 
				" and w.detailID = d.RessourcendetailID and h.ressourcenHeaderID = w.RessourcenHeaderID"))
			{
				if (!rd1.Read()) throw new ZephirRecordNotFoundException(Sprachtools.Translate("Das Werkzeug wurde nicht gefunden!"));
				// History is switched off here so that the Nummer and Bemerkung setters used below
				// run while it is disabled.
				History.Enabled =false ;

				headerID = rd1.GetInt32("HeaderID");
				bezeichnung =rd1.GetString("aBezeichnung");
				matchCode =rd1.GetString("aMatchCode");
				Nummer=rd1.GetString("aNummer");
				angelegtAm=rd1.GetDateTime("dateAngelegtAm");
				letzteÄnderung=rd1.GetZephirDate("dateLetzteAenderung");
				detailDatensatzID=rd1.GetInt32("DetailID");
				Bemerkung= rd1.GetString("aBemerkung");
				bemerkungHistory=rd1.GetString("aBemerkungHistory");
				serienNummer=rd1.GetString("aSeriennummer");
				ressourcenStatus = RessourcenStatus.GetByID(rd1.GetInt32("eStatus"));
				Version = rd1.GetInt32("Version");
				GültigVon = rd1.GetZephirDate("dateGueltigVon");
				GültigBis= rd1.GetZephirDate("dateGueltigBis");
				typID = rd1.GetNullsafeInt("TypID");
				untertypID = rd1.GetNullsafeInt("UntertypID");
				Kostenobjekt.KostenTSMasch = rd1.GetDecimal("fpStueckKosten");
				Kostenobjekt.KostenFix = rd1.GetDecimal("fpKostenFIX");
				Kostenobjekt.KostenTA =rd1.GetDecimal("fpRuestkosten");

				wartungID=rd1.GetNullsafeInt("WartungID");
				kstID=rd1.GetNullsafeInt("KostenstelleID");
				ktrID=rd1.GetNullsafeInt("KostentraegerID");
				werkbereich = new Organisationseinheiten.Werkbereich (rd1.GetInt32("werkbereichID"));

				// A lead time is replaced only when its unit ID is non-zero; otherwise the field
				// keeps its current value, such as the zero defaults set by the parameterless
				// constructor.
				if (rd1.GetNullsafeInt("VORLAUFBEREITSTELLUNGZeitEID")!=0)
				{
					VorlaufBereitstellung = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(
						rd1.GetDecimal("fpVorlaufBereitstellungZeit"),EinheitenTabelle.GetEinheitByID(rd1.GetNullsafeInt("VORLAUFBEREITSTELLUNGZeitEID")));
				}
				if (rd1.GetNullsafeInt("VORLAUFBESTELLUNGZeitEID")!=0)
				{
					VorlaufBestellung = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(
						rd1.GetDecimal("fpVorlaufBestellungZeit"),EinheitenTabelle.GetEinheitByID(rd1.GetNullsafeInt("VORLAUFBESTELLUNGZeitEID")));
				}

				History.Enabled =true ;
			}
			// Created after the reader is disposed, using the headerID just read.
			rowLocker = CreateRowVersionInfo();

		}

		/// <summary>
		/// Sets bildGeladen even when the blob is null, so a tool without an image is not queried
		/// again on each access.
		/// </summary>
		private void LoadBild()
		{
			byte [] data = dbConn.ReadBlob("Werkzeug_Bild", "blobBild","WerkzeugID",ID);
			bildGeladen=true;
			if (data==null)
			{
				imageData = null;
				return;
			}
			imageData=data;
		}

		#region Ressourceninterface-Members
		public bool IsHumanRessource{get {return false;}}
		/// <summary>
		/// The setter records the Bezeichnung of the old and new area before assigning.
		/// </summary>
		public Organisationseinheiten.Werkbereich Werkbereich {get {return werkbereich;}
			set 
			{
				History.AddEntry(new HistoryCheckEntry(Werkbereich.Bezeichnung,value.Bezeichnung,"Werkbereich"));
				werkbereich=value;
			}
		}
		public int SchichtModellSetID {get {return 0;}}
		public int RessourcenHeaderID{get {return headerID;}}
		public StrukturTyp StrukturTyp {get {return StrukturTyp.Werkzeug;}}
		#endregion


		/// <summary>
		/// The setter marks the image as loaded, so the next Save writes the assigned data,
		/// including null.
		/// </summary>
		public byte [] ImageData
		{
			get 
			{
				if (!bildGeladen) LoadBild();
				return imageData;
			}
			set 
			{
				imageData = value;
				bildGeladen = true;
			}
		}
		public int ID {get {return werkzeugID;}}
		public bool IsNew {get {return isnew;}	}
		public bool Deleted{get {return deleted;}}
		public bool Modified {get {return modified;}}
		/// <summary>
		/// With a non-zero wartungID the first access builds the Wartung and caches it; with 0
		/// every access returns null.
		/// </summary>
		public override Wartung Wartungsdaten 
		{
			get 
			{
				if (wartung!=null) return wartung;
				if (wartungID!=0) return wartung = new Wartung(wartungID);                   
				return null;
			}
		}
		public string SerienNummer
		{
			get 
			{
				return serienNummer;
			}
			set 
			{
				History.AddEntry(new HistoryCheckEntry(serienNummer,value,"Seriennummer"));
				serienNummer=value;
			}
		}

		public HistoryLogHelper History
		{
			get 
			{	if (histLogHelper==null) 
					histLogHelper = new HistoryLogHelper(this,HistoryTables.Werkzeug);
				return histLogHelper;
			}
		}
		
		#region Updateverhalten setzen
		/// <summary>
		/// A number change is recorded through AendereNummer rather than a general
		/// HistoryCheckEntry.
		/// </summary>
		public override string Nummer
		{
			get {return base.Nummer;}
			set 
			{
				History.AendereNummer(base.Nummer,value);
				base.Nummer = value;
			}
		}
		public override string MatchCode
		{
			get {return base.MatchCode;}
			set 
			{
				History.AddEntry(new HistoryCheckEntry(base.MatchCode,value,"Matchcode"));
				base.MatchCode = value;
			}

		}
		public override string Bezeichnung
		{
			get {return base.Bezeichnung;}
			set 
			{
				History.AddEntry(new HistoryCheckEntry(base.Bezeichnung,value,"Bezeichnung"));
				base.Bezeichnung = value;
			}

		}
		public override Struktur UnterTyp
		{
			get {return base.UnterTyp;}
			set 
			{
				History.AddEntry(new HistoryCheckEntry(base.UnterTyp.Bezeichnung,value.Bezeichnung,"Untertyp"));
				base.UnterTyp = value;
			}

		}
		public override string Bemerkung
		{
			get {return base.Bemerkung;}
			set 
			{
				History.AddEntry(new HistoryCheckEntry(base.Bemerkung,value,"Bemerkungen"));
				base.Bemerkung = value;
			}

		}
		public override string BemerkungHistory
		{
			get {return base.BemerkungHistory;}
			set 
			{
				History.AddEntry(new HistoryCheckEntry(base.BemerkungHistory,value,"Historie-Bemerkungen"));
				base.BemerkungHistory = value;
			}

		}

		/// <summary>
		/// Three cases are logged: removing or setting a cost centre passes false as the second
		/// argument with an empty string for the missing side, a change between two cost centres
		/// logs both names, and null to null logs nothing.
		/// </summary>
		public override FiBuModul.Kostenstelle KST
		{
			get {return base.KST;}
			set 
			{
				if (kst!= null && value == null) History.AddEntry(new HistoryCheckEntry("","","Kostenstelle"),false);
				else if (kst == null && value != null) History.AddEntry(new HistoryCheckEntry("",value.Bezeichnung,"Kostenstelle"),false);
				else if (kst != null && value != null) History.AddEntry(new HistoryCheckEntry(kst.Bezeichnung,value.Bezeichnung,"Kostenstelle"));
				base.KST = value;
			}

		}

		public override RessourcenStatus StatusRessource
		{
			get {return base.StatusRessource;}
			set 
			{
				History.AddEntry(new HistoryCheckEntry(base.StatusRessource.Bezeichnung,value.Bezeichnung,"Status"));
				base.StatusRessource = value;
			}

		}

		#endregion
		/// <summary>
		/// Writes Werkzeug, detail and header, then the maintenance data, lock and image, all in
		/// one transaction; the flags are reset only after the commit and History.Save have
		/// succeeded.
		/// </summary>
		public void Save()
		{			
			try
			{                
				dbConn.BeginTransaction();
				// The check runs inside the try, so its ApplicationException rolls back the
				// transaction opened just before.
				if (nummer==null || nummer=="") throw new  ApplicationException(Sprachtools.Translate("Nummer darf nicht leer sein!"));

				// Parameters are collected in a list because the lead-time pairs are optional,
				// then copied into an array for UpdateValues.
				ArrayList parameter = new ArrayList();

				#region Parameter, die in jedem Fall gesetzt werden

				parameter.Add(new Parameter("UnterTypID",UnterTyp.StrukturID));
				parameter.Add(new Parameter("aBemerkung",Bemerkung));
				parameter.Add(new Parameter("aBemerkungHistory",bemerkungHistory));
				parameter.Add(new Parameter("aSeriennummer",serienNummer));
				// Reading Wartungsdaten here also caches the maintenance object whenever wartungID
				// is non-zero.
				parameter.Add(new Parameter("WartungID",Wartungsdaten.ID));
				// A lead time that is null leaves its columns unchanged in the database.
				if (VorlaufBestellung!=null)
				{
					parameter.Add(new Parameter("VORLAUFBESTELLUNGZeitEID",VorlaufBestellung.AktEinheit));
					parameter.Add(new Parameter("fpVorlaufBestellungZeit",DB_Connection.DecimalToDBDecimal(VorlaufBestellung.Wert)));
				}
				if (VorlaufBereitstellung!=null)
				{
					parameter.Add(new Parameter("VORLAUFBEREITSTELLUNGZeitEID",VorlaufBereitstellung.AktEinheit));
					parameter.Add(new Parameter("fpVorlaufBereitstellungZeit",DB_Connection.DecimalToDBDecimal(VorlaufBereitstellung.Wert)));
				}
				parameter.Add(new Parameter("Version",version));
                #endregion

				Parameter[] paras= new Parameter[parameter.Count];
				parameter.CopyTo(paras);
				dbConn.UpdateValues("Werkzeug",
					"WerkzeugID = " + werkzeugID ,paras);

				dbConn.UpdateValues("RessourcenDetailDatensatz", "RessourcenDetailID = " + detailDatensatzID,
                    new Parameter("dateGueltigVon", GültigVon),
                    new Parameter("dateGueltigBis", GültigBis),
					new Parameter("eStatus",ressourcenStatus),
					new Parameter("KostenstelleID",kst),
					new Parameter("KostentraegerID",ktr),
					new Parameter("fpKostenFix",this.Kostenobjekt.KostenFix),
					new Parameter("fpRuestkosten",this.Kostenobjekt.KostenTA),
					new Parameter("fpStueckkosten", this.Kostenobjekt.KostenTSMasch));

				// The number is written to the header, which is where the by-number constructor
				// searches for it.
				dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + headerID,
					new Parameter("RessourcenID",ID),
					new Parameter("aBezeichnung",bezeichnung),
					new Parameter("amatchCode",matchCode),
					new Parameter("aNummer",Nummer),
					new Parameter("eStatus",ressourcenStatus.ID),
					new Parameter("TypID",Typ.StrukturID),
					new Parameter("WerkbereichID",werkbereich.ID));
				


				// Because Wartungsdaten was read above, wartung is set here whenever the tool has
				// maintenance data, so that data is saved as well.
				if (wartung!=null) wartung.Save();
                rowLocker.Modify(); 
				// Savebild writes nothing unless the image was read or assigned, so an image never
				// touched keeps its stored content.
				Savebild();
				dbConn.Commit();
				// History is saved only after the commit, so a rolled-back save records no
				// history.
				History.Save();
				isnew=false;
				modified = false;
			}
			catch (ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Das Werkzeug ist bereits vergeben!\nBitte wählen Sie eine andere Nummer aus!"));
			}
			catch (ApplicationException ex) 
			{
				dbConn.Rollback(); 
				throw ex;
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern des Werkzeuges! {0}", ex.Message));
			}
		}
		
		private void Savebild()
		{
			if (bildGeladen) 
			{
				
				dbConn.WriteBlob("Werkzeug_Bild", "blobBild","WerkzeugID",ID,imageData);
			}
		}

		/// <summary>
		/// QueryEditmode runs before the transaction, so a tool locked by another user raises an
		/// ApplicationException and nothing is deleted; on success it also reloads the fields.
		/// </summary>
		public void Delete()
		{
			QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				// Rows are deleted child first, then the header; the detail row and image row are
				// removed as well.
				dbConn.nonquery("DELETE FROM Werkzeug_Bild WHERE WerkzeugID=@id", new Parameter("id", ID));
				dbConn.DeleteRow("Werkzeug","WerkzeugID=" + ID);
				dbConn.DeleteRow("Wartungsdaten","WartungID="+wartungID);
				dbConn.nonquery("DELETE FROM RessourcenDetailDatensatz WHERE RessourcenDetailID=@id", new Parameter("id", detailDatensatzID));
				dbConn.DeleteRow("RessourcenHeader","RessourcenHeaderID="+headerID);
				dbConn.Commit();
				// The flags and History.Delete are updated only after the commit has succeeded.
				deleted=true;
				isnew=false;
				modified = false;
				History.Delete();
			}
			catch (ZephirConstraintException) 
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Das Werkzeug kann nicht gelöscht werden da es noch verwendet wird!"));
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message );
			}
		}



		/// <summary>
		/// Rereads the three cost columns of the detail row into the existing Kostenobjekt,
		/// replacing unsaved cost changes, and returns that same instance.
		/// </summary>
		public Kostenobjekt GetNeueKostenAusStamm()
		{
			if (dbConn == null) 
				dbConn=User.Current.Datenbankverbindung;

			string sql = "select * from Ressourcendetaildatensatz where RESSOURCENDETAILID = " + detailDatensatzID;

			using (IDataReaderEx rd = dbConn.getResultReaderEx(sql))
			{
				if (!rd.Read()) throw new ApplicationException(Sprachtools.Translate("Daten konnten nicht erneut abgerufen werden!"));

				kostenobjekt.KostenTA=rd.GetDecimal("fpRuestkosten");
				kostenobjekt.KostenTSMasch=rd.GetDecimal("fpStueckkosten");
				kostenobjekt.KostenFix=rd.GetDecimal("fpKostenFIX");
			}
			return kostenobjekt;
		}


		#region ILockableDatensatz-Members

		public void SetModified()
		{
			modified = true;
		}

		/// <summary>
		/// A new tool is removed by Delete, which also removes the rows inserted by the
		/// constructor; otherwise the lock is released and history discarded, but the fields are
		/// not reloaded.
		/// </summary>
		public void Reject()
		{
			if (isnew)
			{
				Delete();
				return;
			}
			LeaveEditmode();
			modified=false;
			History.Reject();
		}

		/// <summary>
		/// Builds a locker for the header row; headerID must be set before calling.
		/// </summary>
		private WindowsControlLibrary.DataRowLocker CreateRowVersionInfo()
		{
			return new WindowsControlLibrary.DataRowLocker(User.Current,"RessourcenHeader","RessourcenHeaderID",headerID);
		}

		private WindowsControlLibrary.DataRowLocker CreateDataRowLocker()
		{
			return new WindowsControlLibrary.DataRowLocker(User.Current,"RessourcenHeader","RessourcenHeaderID",headerID);
		}

		/// <summary>
		/// Returns true and reloads the fields when the lock is obtained, false when rowLocker
		/// refuses without an exception; an EditmodeFailedException becomes a message naming the
		/// user who holds the lock.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (rowLocker.QueryEditmode()) 
				{
					Load(ID);
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException ex)
			{
                throw new ApplicationException(Sprachtools.Translate("Das Werkzeug kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird",ex.User.VollName));
			}
		}
		public void LeaveEditmode()
		{
			rowLocker.LeaveEditmode(); 
		}
		/// <summary>
		/// Reflects the current rowLocker, which each Load replaces.
		/// </summary>
		public bool Editiermodus {get {return rowLocker.Editiermodus;}} 
		#endregion

		#region IMeldung Member
		
		/// <summary>
		/// Returns the field without loading it, so it is null until Wartungsdaten or this setter
		/// has filled it; an assigned object is what Save then writes as WartungID and saves.
		/// </summary>
		Wartung IMeldung.Wartungsdaten
		{
			get
			{
				return wartung;
			}
			set
			{
				wartung = value;
			}
		}
		#endregion
	}
}
