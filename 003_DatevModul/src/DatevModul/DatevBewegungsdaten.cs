/*
 * Holds one row of the datevbewegungsdaten table in memory, loads it by ID, writes it back by
 * insert or update, deletes it and marks exported rows. The parameterless constructor starts a new
 * record with empty strings, zeros and the database date, while the ID constructor attaches a row
 * locker and loads the row. Save turns datum into the integer dateDatum column inside a
 * transaction. The static checks PflichtFelderPrüfen and FelderLängenPrüfen stand apart from Save
 * and test required fields and field lengths. Editing goes through QueryEditmode, which takes the
 * row lock and reloads the row, and Reject or LeaveEditmode releases that lock.
 */
using System;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;
using DatabaseLibrary;
using DatevSchema = Datev.DatevSchema;

namespace DatevModul
{
	public class DatevBewegungsdaten : ILockableDatensatz
	{
		private int id;
		private string	umsatzKZ;
		private decimal	umsatz;
		private int		buchungsschlüssel;
		/// <summary>
		/// datedatumvon and datedatumbis are written by Save as set, but Load does not read them
		/// back, so a loaded object holds 0 in both.
		/// </summary>
		private int		datedatumvon;
		private int		datedatumbis;
		/// <summary>
		/// Integer form of datum as stored in the dateDatum column; Save recomputes it from datum
		/// on every call, and Load turns it back, with 0 meaning no date.
		/// </summary>
		private int		datedatum;
		private long	gegenkonto;
		private string	belegFeld1;
		private string	belegFeld2;
		private ZephirDate datum;
		private long	konto;
		/// <summary>
		/// Kontosoll lives in memory only: Save sends no column for it and Load does not set it.
		/// </summary>
		private int		kontosoll;
		private string	kost1;
		private string	kost2;
		private decimal	kostMenge;
		private decimal	skonto;
		private string	buchungstext;
		private string	sollhabenkennzeichen;
		private int		buchungID;
		private int		buchungVorgangID;
		private int		belegID;
		private int		stapelkennzeichen;
		private int		splitbuchung;
		private string	euLand;
		private string	ustIDNr;
		private decimal	euSteuersatz;
		private string	währungsKZUmsatz;
		private decimal	basisWährungsBetrag;
		private string	währungsKZBasiswährung;
		private decimal	währungsKurs;
		private DatevSchema typ;
		private bool ausgelagert;


		// infrastructure
		private User user;
		private DB_Connection dbConn;
		
		private bool isNew;
		private bool isModified;
		private bool isDeleted;
		/// <summary>
		/// Row lock for this record; only the ID constructor creates it, so it stays null for a new
		/// record, which LeaveEditmode allows for.
		/// </summary>
		private WindowsControlLibrary.DataRowLocker rowVersionInfo;


		
		public int ID
		{
			get { return id; }
		}
		public string Umsatzkennzeichen
		{
			get { return umsatzKZ; }
			set{ umsatzKZ = value; }
		}
		public decimal Umsatz
		{
			get{ return umsatz; }
			set{ umsatz = value; }
		}
		public int Buchungsschlüssel
		{
			get {return buchungsschlüssel;}
			set {buchungsschlüssel = value;}	
		}
		public long Gegenkonto
		{
			get {return gegenkonto;}
			set{gegenkonto = value;}
		}
		public string Belegfeld1
		{
			get{ return belegFeld1; }
			// The setter runs the value through FeldPrüfen, so a value with any character outside
			// the allowed set is stored as an empty string rather than shortened.
			set{ belegFeld1 = FeldPrüfen(value); }
		}
		public string Belegfeld2
		{
			get { return belegFeld2; }
			set{ belegFeld2 = FeldPrüfen(value); }				
		}
		public ZephirDate Datum
		{
			get{return datum;}
			set{datum = value;}
		}
		public int Datedatumbis
		{
			get { return datedatumbis; }
			set{ datedatumbis = value; }			
		}
		public int Datedatumvon
		{
			get { return datedatumvon; }
			set	{ datedatumvon = value; }	
		}
		public int Datedatum
		{
			get { return datedatum; }
			set { datedatum = value; }
		}
		public long Konto
		{
			get { return konto; }
			set	{ konto = value; }
		}
		public int Kontosoll
		{
			get	{ return kontosoll;	}
			set	{ kontosoll = value; }
		}
		public string KOST1
		{
			get	{ return kost1;	}
			set	{ kost1 = value; }
		}
		public string KOST2
		{
			get	{ return kost2;	}
			set
			{ kost2 = value; }
		}
		public decimal KOSTMenge
		{
			get
			{ return kostMenge;	}
			set
			{ kostMenge = value; }
		}
		public decimal Skonto
		{
			get	{ return skonto; }
			set	{ skonto = value; }
		}
		public string Buchungstext
		{
			get	{ return buchungstext; }
			set	{ buchungstext = value; }
		}
		public string Sollhabenkennzeichen
		{
			get	{ return sollhabenkennzeichen; }
			set	{ sollhabenkennzeichen = value; }
		}
		public int BuchungID
		{
			get	{ return buchungID; }
			set	{ buchungID = value; }
		}
		public int BuchungVorgangID	
		{
			get { return buchungVorgangID; }
			set	{ buchungVorgangID = value; }
		}
		public int BelegID
		{
			get	{ return belegID; }
			set	{ belegID = value; }
		}
		public int Stapelkennzeichen
		{
			get	{ return stapelkennzeichen; }
			set	{ stapelkennzeichen = value; }
		}
		public int Splitbuchung
		{
			get	{ return splitbuchung; }
			set	{ splitbuchung = value; }
		}
		public string EULand
		{
			get	{ return euLand; }
			set	{ euLand = value; }
		}
		public string UStIDNummer
		{
			get	{ return ustIDNr; }
			set	{ ustIDNr = value; }
		}
		public decimal EuSteuersatz
		{
			get	{ return euSteuersatz; }
			set	{ euSteuersatz = value; }
		}
		public string WährungsKZUmsatz
		{
			get	{ return währungsKZUmsatz; }
			set	{ währungsKZUmsatz = value; }
		}
		public decimal Basiswährungsbetrag
		{
			get	{ return basisWährungsBetrag; }
			set	{ basisWährungsBetrag = value; }
		}
		public string WährungsKZBasiswährung
		{
			get	{ return währungsKZBasiswährung; }
			set	{ währungsKZBasiswährung = value; }
		}
		public decimal Währungskurs
		{
			get	{ return währungsKurs; }
			set	{ währungsKurs = value; }
		}
		public DatevSchema Typ
		{
			get { return typ; }
			set { typ = value; }
		}
		public bool Ausgelagert
		{
			get { return ausgelagert; }
			set { ausgelagert = value; }
		}
			
		public bool IsNew
		{get{return isNew;}}
		public bool IsDeleted
		{get{return isDeleted;}}
		public bool Modified 
		{get{return isModified;}} 

		/// <summary>
		/// Constructor neueBewegung
		/// </summary>
		public DatevBewegungsdaten ()
		{
			// The current user's connection is taken once here and serves every later Save, Load
			// and Delete on this object.
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			
			umsatzKZ = "";
			umsatz = 0;
			buchungsschlüssel = 0;
			gegenkonto = 0;
			belegFeld1 = "";
			belegFeld2 = "";
			// A new record starts with the date read through the database connection, not the
			// local clock.
			datum = new ZephirDate(dbConn.GetDate());
			konto = 0;
			kontosoll = 0;
			kost1 = "";
			kost2 = "";
			kostMenge = 0;
			skonto = 0;
			buchungstext = "";
			euLand = "";
			ustIDNr = "";
			euSteuersatz = 0;
			währungsKZUmsatz = "";
			basisWährungsBetrag = 0;
			währungsKZBasiswährung = "";
			währungsKurs = 0;
			sollhabenkennzeichen = "";
			belegID = 0;
			buchungID = 0;
			buchungVorgangID = 0;
			stapelkennzeichen = 0;
			splitbuchung = 0;
			typ = DatevSchema.Bewegungsdaten;
			ausgelagert = false;	
			// isNew makes Save insert; isModified starts true because nothing is stored yet; ID
			// stays 0 until the insert returns a key.
			isNew = true;
			isModified = true;
		}

		/// <summary>
		/// Constructor DatevBewegungsdaten
		/// </summary>
		/// <param name="id"></param>
		public DatevBewegungsdaten(int id)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			
			this.id = id;
			// The locker needs the ID, so it is created before Load; Load throws an
			// ApplicationException if no row has this ID.
			rowVersionInfo = CreateDataRowLocker();
			Load();		
		}
				
	
		/// <summary>
		/// Speichern einer Datevbewegung
		/// </summary>
		public void Save()
		{
			try
			{
				this.dbConn.BeginTransaction();
				
				// dateDatum is always derived from datum here, replacing whatever Datedatum was
				// set to; a null datum throws inside the try and ends in the rollback below.
				datedatum = ZephirDate.ZephirDateToInt((ZephirDate)datum.Date);
			
				// Each Parameter name is a column of datevbewegungsdaten, and the same list serves
				// both the insert and the update.
				Parameter[] pars =	{  new Parameter("bAusgelagert", ausgelagert),
									   new Parameter("eDatenTyp", typ),
									   new Parameter("aUmsatzKennzeichen", umsatzKZ),
									   new Parameter("fpUmsatz", umsatz),
									   new Parameter("Buchungsschluessel",buchungsschlüssel),
									   new Parameter("Gegenkonto", gegenkonto),
									   new Parameter("aBelegfeld1", belegFeld1),
									   new Parameter("aBelegfeld2", belegFeld2),
									   new Parameter("dateDatum", datedatum),
									   new Parameter("dateDatumVon", datedatumvon),
									   new Parameter("dateDatumBis", datedatumbis),
									   new Parameter("Konto", konto),
									   new Parameter("KOST1", kost1),
									   new Parameter("KOST2", kost2),
									   new Parameter("fpKOSTMenge", kostMenge),
									   new Parameter("fpSkonto", skonto),
									   new Parameter("aBuchungstext", buchungstext),
									   new Parameter("aEULand", euLand),
									   new Parameter("aUStIdentifikationsNr",ustIDNr),
									   new Parameter("fpEUSteuersatz", euSteuersatz),
									   new Parameter("aWaehrungsKZUmsatz", währungsKZUmsatz),
									   new Parameter("fpBasiswaehrungsBetrag",basisWährungsBetrag),
									   new Parameter("aWaehrungsKZBasiswaehrung", währungsKZBasiswährung),
									   new Parameter("fpWaehrungskurs",währungsKurs),
									   new Parameter("sollhabenkennzeichen",sollhabenkennzeichen),
									   new Parameter("belegID",belegID),
									   new Parameter("buchungID", buchungID),
									   new Parameter("BuchungVorgangID",buchungVorgangID),
									   new Parameter("eStapelKennzeichen",stapelkennzeichen),
									   new Parameter("eSplitbuchung",splitbuchung)
								};
				
				
				if(this.isNew)
				{
					// The insert returns the new key, which later updates, loads and deletes use
					// in their WHERE clause.
					this.id = dbConn.InsertValues_ID("DatevBewegungsdaten", pars);
				}
				else
				{					
					dbConn.UpdateValues("datevbewegungsdaten", "DatevBewegungsdatenID="+this.id, pars);
				}
				
				this.dbConn.Commit();
				
				// The flags are cleared only after the commit, so after a failure isNew stays true
				// and the next Save inserts again.
				this.isNew = false;
				this.isModified = false;
			}
			catch(Exception ex)
			{
				// Any failure rolls the transaction back and is rethrown as an
				// ApplicationException carrying only the original message.
				this.dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		///  Datevbewegungsdaten aus einem Array werden speziel nach Typ in die Tabellen geschrieben, bzw. die Tabellen Buchung,
		///  Buchungsvorgang auf ausgelagert gesetzt.
		/// </summary>
		/// <param name="BewegungsdatenIDs">Die IDs der Buchung, des Buchungsvorgang bzw. des Wareneingangs und deren Bestimmung durch eine 0,1 oder 2</param>
		/// <param name="DatevBewegungsdatenIDs">Die IDs aus der Tabelle DatevBewegungsdaten, die ausgelagert werden sollen</param>
		public void Save_Ausgelagert(int[,] BewegungsdatenIDs, int[] DatevBewegungsdatenIDs)
		{
			// Uses only the connection, not this object's fields; each update stands alone, and
			// unlike Save no transaction is opened around them.
			try
			{
				// i indexes both arrays, so BewegungsdatenIDs needs at least as many rows as
				// DatevBewegungsdatenIDs has entries; column 0 holds the source record ID and
				// column 1 selects its table.
				for(int i=0; i<DatevBewegungsdatenIDs.Length; i++)
				{
					Parameter[] pars =	{new Parameter("bAusgelagert", true)
					};
				
					dbConn.UpdateValues("datevbewegungsdaten", "DatevBewegungsdatenID="+DatevBewegungsdatenIDs[i], pars);
				
					// Example: a row {17, 1} marks Buchung 17 as exported; a selector other than
					// 0, 1 or 2 marks only the Datev row.
					if(BewegungsdatenIDs[i,1]==0) //Einkauf
						dbConn.UpdateValues("Einkaufbeleg","BelegID ="+BewegungsdatenIDs[i,0], new Parameter("bDatevAusgelagert", true));
				
					if(BewegungsdatenIDs[i,1]==1)
						dbConn.UpdateValues("Buchung","BuchungID ="+BewegungsdatenIDs[i,0], new Parameter("bDatevAusgelagert", true));
				
					if(BewegungsdatenIDs[i,1]==2)
						dbConn.UpdateValues("buchungsvorgang","BuchungVorgangID ="+BewegungsdatenIDs[i,0], new Parameter("bDatevAusgelagert", true));
					
				}
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);		
			}
		}

		/// <summary>
		/// Laden einer DatevBewegung
		/// </summary>
		private void Load()
		{
			// The int ID is concatenated into the query text and must match exactly one row.
			string qry = "SELECT * FROM datevbewegungsdaten WHERE DatevBewegungsdatenID="+this.id;
			
			using (IDataReaderEx rdr = this.dbConn.getResultReaderEx(qry))
			{
				if (rdr.Read() == false)
				{
					throw new ApplicationException(Sprachtools.Translate("Die gewünschten Datevbewegungsdaten konnten nicht gefunden werden."));
				}		
				
				umsatzKZ = rdr.GetString("aUmsatzKennzeichen");
				umsatz = rdr.GetDecimal("fpUmsatz");
				buchungsschlüssel = rdr.GetInt32("Buchungsschluessel");
				gegenkonto = rdr.GetInt64("Gegenkonto");
				belegFeld1 = rdr.GetString("aBelegfeld1");
				belegFeld2 = rdr.GetString("aBelegfeld2");
				datedatum = rdr.GetInt32("dateDatum");
				// A stored 0 means no date and yields a null datum, which PflichtFelderPrüfen
				// rejects and Save cannot convert.
				if(datedatum == 0)
				{
					datum = null;
				}
				else
				{
					// The helper's array is used as year, month and day for the DateTime
					// constructor.
					int[] para=ZephirDate.IntToZephirDateParameter(datedatum);
					datum = new ZephirDate( new DateTime(para[0],para[1],para[2]) );
				}
				konto = rdr.GetInt64("Konto");
				kost1 = rdr.GetString("KOST1");
				kost2 = rdr.GetString("KOST2");
				kostMenge = rdr.GetDecimal("fpKOSTMenge");
				skonto = rdr.GetDecimal("fpSkonto");
				buchungstext = rdr.GetString("aBuchungstext");
				euLand = rdr.GetString("aEULand");
				ustIDNr = rdr.GetString("aUStIdentifikationsNr");
				euSteuersatz = rdr.GetDecimal("fpEUSteuersatz");
				währungsKZUmsatz = rdr.GetString("aWaehrungsKZUmsatz");
				basisWährungsBetrag = rdr.GetDecimal("fpBasiswaehrungsBetrag");
				währungsKZBasiswährung = rdr.GetString("aWaehrungsKZBasiswaehrung");
				währungsKurs = rdr.GetDecimal("fpWaehrungskurs");
				// eDatenTyp holds the schema ID and is mapped back to the schema object through
				// DatevSchema.GetByID.
				typ = DatevSchema.GetByID(rdr.GetInt32("eDatenTyp"));
				ausgelagert = rdr.GetBoolean("bAusgelagert");
				sollhabenkennzeichen = rdr.GetString("sollhabenkennzeichen");
				belegID = rdr.GetInt32("belegID");
				buchungID = rdr.GetInt32("buchungID");
				buchungVorgangID = rdr.GetInt32("BuchungVorgangID");
				stapelkennzeichen = rdr.GetInt32("eStapelKennzeichen");
				splitbuchung = rdr.GetInt32("eSplitbuchung");

			}
		}
			
		public void Delete()
		{
			try
			{
				// Delete goes through the row lock first; a lock failure keeps its own message, a
				// failed delete is reported with the message that the data are still in use.
				this.QueryEditmode();
				dbConn.DeleteRow("datevbewegungsdaten", "DatevBewegungsdatenID="+id);
				// The flags change only after DeleteRow succeeds; the field values stay in the
				// object.
				this.isDeleted = true;
				this.isModified = false;
			}
			catch(ApplicationException)
			{
				throw;
			}
			catch(Exception ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Diese Datevbewegungsdaten können nicht gelöscht werden, da sie noch verwendet werden."), ex);
			}
		}

		/// <summary>
		/// Clears the modified flag and releases the lock without reloading, so edited values stay
		/// in memory until the row is loaded again.
		/// </summary>
		public void Reject()
		{
			isModified = false;
			LeaveEditmode();
		}
		public void SetModified()
		{
			isModified = true;
		}

		/// <summary>
		/// True only when Konto and Gegenkonto are positive, a date is present, Umsatz is nonzero
		/// (negative amounts pass) and the sales currency code is not the empty string.
		/// </summary>
		public static bool PflichtFelderPrüfen(DatevBewegungsdaten bewegung)
		{
		if(bewegung.Konto > 0 && bewegung.gegenkonto > 0 && bewegung.datum != null && bewegung.umsatz != 0 && bewegung.währungsKZUmsatz != "")
			return true;
		else return false;
		
		}

		/// <summary>
		/// Collects one line per field that exceeds its length and returns an empty string when all
		/// fit; a non-empty result ends with a note that long content is cut and a question whether
		/// to save anyway.
		/// </summary>
		public static string FelderLängenPrüfen(DatevBewegungsdaten bewegung)
		{
			string message ="";
			
			// Decimals are formatted with two places and commas removed before counting, so under
			// a culture with a comma separator 1234.5 becomes 123450, six characters; a minus sign
			// counts as a character too.
			if(bewegung.umsatz.ToString("F2").Replace(",","").Length>13)
				message += "\nDer Betrag ist zu groß (max. 13 - stellig).";
			if (bewegung.buchungsschlüssel.ToString().Length>2)
				message += "\nDer Buchungsschlüssel ist zu lang (max. 2 - stellig).";
			if (bewegung.konto.ToString().Length>9)
				message += "\nDie Kontonummer ist zu lang (max. 9 - stellig).";
			// Gegenkonto reports the same message text as Konto, so the user cannot tell which of
			// the two is too long.
			if (bewegung.gegenkonto.ToString().Length>9)
				message += "\nDie Kontonummer ist zu lang (max. 9 - stellig).";
			if (bewegung.belegFeld1.Length>12)
				message += "\nDie Rechnungsnummer ist zu lang (max. 12 - stellig).";
			if (bewegung.belegFeld2.Length>12)
				message += "\nDas Belegfeld2 ist zu lang (max. 12 - stellig).";
			if (bewegung.KOST1.Length>8)
				message += "\nDie Kostenstelle-Nr. ist zu lang (max. 8 - stellig).";
			if (bewegung.KOST2.Length>8)
				message += "\nDie Kostenträger-Nr. ist zu lang (max. 8 - stellig).";
				if(bewegung.kostMenge.ToString("F2").Replace(",","").Length>12)
				message += "\nDer KOST-Mengebetrag ist zu groß (max. 12 - stellig).";
			if(bewegung.skonto.ToString("F2").Replace(",","").Length>11)
				message += "\nDer Skontobetrag ist zu groß (max. 11 - stellig).";
			if (bewegung.buchungstext.Length>60)
				message += "\nDer Buchungstext ist zu lang (max. 60 - stellig).";
			if (bewegung.euLand.Length>2)
				message += "\nDas Länderkürzel ist zu lang (max. 2 - stellig).";
			if(bewegung.euSteuersatz.ToString("F2").Replace(",","").Length>5)
				message += "\nDer Steuersatzbetrag ist zu groß (max. 5 - stellig).";
			if (bewegung.ustIDNr.Length>13)
				message += "\nDie USt-Identifikationsnummer ist zu lang (max. 13 - stellig).";
			if (bewegung.WährungsKZBasiswährung.Length>3)
				message += "\nDie Währungs-KZ Basiswährung ist zu lang (max. 3 - stellig).";
			if (bewegung.WährungsKZUmsatz.Length>3)
				message += "\nDie Währungs-KZ Umsatz ist zu lang (max. 3 - stellig).";
			// The rate is counted with six decimals: 1.2345 gives 1234500, seven characters, under
			// a comma culture.
			if(bewegung.Währungskurs.ToString("F6").Replace(",","").Length>11)
				message += "\nDer Währungskurs ist zu groß (max. 11 - stellig).";
			if(bewegung.basisWährungsBetrag.ToString("F2").Replace(",","").Length>12)
				message += "\nDer Basiswährungsbetrag ist zu groß (max. 12 - stellig).";
			if(message!="")
				message += "\n\nEin zu großer Inhalt wird auf Feldlänge gekürzt;\nNumerische Felder werden links abgeschnitten, alphanumerische Felder werden rechts abgesschnitten.\n\nWollen Sie trotzdem speichern?";
			return message;
		}

		/// <summary>
		/// Prüfen der Felder auf Sonderzeichen die in Datev nicht erlaubt sind
		/// </summary>
		/// <param name="str">FeldString der geprüft werden soll</param>
		/// <returns>Gibt den bereinigten String zurück oder leeren String bei Fehler</returns>
		private string FeldPrüfen(string str)
		{
			// Returns the input unchanged when every character is an ASCII letter, a digit or one
			// of the listed special characters, and an empty string at the first other character;
			// an empty input comes back as is.
			for(int i=0; i<str.Length; i++)
			{
				if(str[i]>=97 && str[i]<=122) //Kleinbuchstaben
					continue;

				if(str[i]>=65 && str[i]<=90) //Grossbuchstaben
					continue;

				if(str[i]>=48 && str[i]<=57) //Zahlen 
					continue;

				if(str[i]==36 || str[i]==37 || str[i]==38 || str[i]==42 || str[i]==38 || str[i]==42 || str[i]==43 || str[i]==45 || str[i]==47) //Sonderzeichen
					continue;

				// One character outside the set discards the whole value; for example, a text
				// containing ü becomes empty.
				return "";
				
			}
			return str;
		}
		#region ILockableDatensatz Members

		/// <summary>
		/// When the locker grants edit mode, the row is reloaded so the object shows the latest
		/// stored values, replacing any unsaved changes in memory; a lock held by another user
		/// becomes an ApplicationException naming that user.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				// aktualisieren, falls gleichzeitig noch wer anderer an dem Datensatz arbeiten will
				if (rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				else
					return false;
			}
			catch (WindowsControlLibrary.EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Diese Datevbewegungsdaten können nicht bearbeitet werden da sie bereits von {0} bearbeitet werden.", ex.User.VollName));
			}
		}

		public bool Editiermodus
		{
			get
			{
				// Reads the locker state; the locker exists only on objects built from an ID.
				return rowVersionInfo.Editiermodus;
			}
		}

		public void LeaveEditmode()
		{
			if (rowVersionInfo!=null) 
				rowVersionInfo.LeaveEditmode();
		}
		private WindowsControlLibrary.DataRowLocker CreateDataRowLocker()
		{
			// Locks by table name, key column and the current ID on behalf of the current user.
			return new WindowsControlLibrary.DataRowLocker(user, "DatevBewegungsdaten", "DatevBewegungsdatenID", this.id) ; 			
		}
		#endregion

	}
}
