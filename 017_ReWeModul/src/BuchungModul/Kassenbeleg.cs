using System;
using System.Data;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.LaufendeNummern;

namespace BuchungModul {
	/// <summary>
	/// Zusammenfassung für ReWeKasse.
	/// </summary>
	public class Kassenbeleg : IDatensatz, IDatabaseRow {
		//Verbindung zur DB
		DB_Connection dbConn;
		User user;
		int kassenblattID;
		int kassenbelegID;
		int buchungID;
		ZephirDate belegDatum;
		string belegNr1;
		string belegNr2;
		string buchungsText;
		int stSchl;
		Steuerschlüssel steuerschlüssel;
		int datev;
		bool datevAusgelagert;
		decimal anfangsbestand;
		decimal betragAusgabe;
		decimal betragEinnahme;
		decimal bestand;
		decimal steuerSatz;
		decimal steuer;
		int kst;
		int ktr;
		Kostenstelle kostenstelle;
		Kostenstelle kostenträger;
		int bearbeiterID;
		EinnahmeAusgabeTyp einnahmeAusgabeTyp;
		LaufendeNummer nummer;
		//Gegenkonto
		int kontoID;
		IKontoInterface konto;
		string gegenkontoNr;
		KontoArt kontoArt;
		//Gegenkonto
		
		bool isNew;
		bool modified;
		bool deleted;
		bool verbucht;
		
		/// <summary>
		///     Neues Objekt
		/// </summary>
		/// <param name="user">Der aktuelle Benutzer.</param>
		/// <param name="kassenblatt">Das aktuelle Kassenblatt.</param>
		public Kassenbeleg(User user, Kassenblatt kassenblatt) {
			this.user=user;
			isNew=true;
			dbConn = user.Datenbankverbindung;
			bearbeiterID = user.UserID;
			kassenblattID = kassenblatt.ID;	
			
			//Standardwerte
			DateBelegDatum=new ZephirDate(user.Datenbankverbindung.GetDate());
			// The running number is scoped to this sheet through the KassenblattID condition.
			nummer = new WindowsControlLibrary.LaufendeNummern.LaufendeNummer(dbConn, false, "Kassenbeleg", "Nummer", " KassenblattID= "+kassenblattID);
			//In Datenbank speichern
			kassenbelegID = dbConn.InsertValues_ID("Kassenbeleg",
				new Parameter("KassenblattID",kassenblattID),
				new Parameter("BearbeiterID",bearbeiterID),
				new Parameter("dateBelegDatum",DateBelegDatum),
				new Parameter("Nummer",nummer));
		}

		/// <summary>
		///     Lädt Kassenbeleg anhand der KassenbelegID in das Objekt.
		/// </summary>
		/// <param name="user">Der aktuelle Benutzer.</param>
		/// <param name="kassenbelegID">Der eindeutige Schlüssel.</param>
		public Kassenbeleg(User user, int kassenbelegID) {
			this.user=user;
			dbConn = user.Datenbankverbindung;
			this.kassenbelegID=kassenbelegID;
			Load();
		}

		/// <summary>
		///      abfragen des Objekt KassenbelegID
		/// </summary>
		public int ID {
			get { 
				return kassenbelegID;
			}
		}
		
		/// <summary>
		///      abfragen der Property Kassenbelegs
		/// </summary>
		public int KassenblattID {
			get { 
				return kassenblattID;
			}
		}
		
		/// <summary>
		///     definieren der Property Kassenbelegs
		/// </summary>
		/// 
		public int BuchungID {
			get { 
				return buchungID;
			}
			set {
				buchungID=value;
			}
		}
		/// <summary>
		///     definieren der Property Nummer aus abfragen der Eigenschaft
		/// </summary>
		public int Nummer {
			get { 
				// Throws if the stored number text is not an integer.
				return int.Parse(nummer.Nummer);
			}
			set {
				nummer.Nummer=value.ToString();
			}
		}
		public bool Verbucht {
			set {
				verbucht = value;
			}
			get {
				return verbucht;
			}
		}
        
        /// <summary>
        ///     Gibt das gespeicherte Konto als Kontoobjekt zurück, oder setzt das Gegenkonto in den datenbankfeldern.
        /// </summary>
        /// <value>Das Konto als FiBuModul.Base.IKontoInterface.</value>
        public IKontoInterface Konto {
			get {
				// The account object is built lazily and only when both ID and account kind are
				// known; the kind comes from eGegenkontoTyp on load.
				if (konto==null && DatensatzToolkit.IsValidID(kontoID) && kontoArt!=null) {
					konto = KontoFactory.CreateKonto(kontoID, kontoArt);
				}
				return konto;
			}
			set {
				konto = value;
				if (konto!=null) {
					kontoID=konto.ID;
					// The stored contra account text is the account kind's label plus a space and
					// the account number.
					gegenkontoNr=konto.KontoArt.Bezeichnung+" "+konto.KontoNr;
					kontoArt=konto.KontoArt;
				} else {
					kontoID=0;
					gegenkontoNr="";
					kontoArt=null;
				}
			}
		}
		
		/// <summary>
		///     Eigenschaft für Buchungstext abfragen und setzen  
		/// </summary>
		public string BuchungsText {
			get { 
				return buchungsText;
			}
			set {
				buchungsText=value;
			}
		}
		/// <summary>
		///     Eigenschaft für den Buchungsdatum abfragen und setzen  
		/// </summary>
		public ZephirDate DateBelegDatum {
			get { 
				return belegDatum;
			}
			set {
				belegDatum=value;
			}
		}
		
		
		/// <summary>
		///      abfragen des Objekt Anfangsbestand
		/// </summary>
		private decimal Anfangsbestand {
			get { 
				return anfangsbestand;
			}
		}
		
		/// <summary>
		///     definieren der Property Betrag
		/// </summary>
		public decimal BetragEinnahme {
			get { 
				return betragEinnahme;
			}
			set {
				betragEinnahme = value;
			}
		}
		/// <summary>
		///     definieren der Property Betrag
		/// </summary>
		public decimal BetragAusgabe {
			get { 
				return betragAusgabe;
			}
			set {
				betragAusgabe = value;
			}
		}
		
		/// <summary>
		///      abfragen des Objekt Bestand
		/// </summary>
		public decimal Bestand {
			get { 
				return bestand;
			}
		}
		 
		/// <summary>
		///     abfragen und setzen der Eigenschaft Einnahme-oder Ausgabe .
		///     bei Einnahme ist die BetragEinnahme > 0   
		///     bei Ausgabe ist die BetragEinnahme = 0   
		/// </summary>
		public EinnahmeAusgabeTyp EinnahmeAusgabeTyp {
			
			get { 
				// The type is derived from the amounts on every read: only a positive income makes
				// it income, so an entry with both amounts zero counts as expense.
				if (betragEinnahme>0) {
					einnahmeAusgabeTyp = EinnahmeAusgabeTyp.Einnahme;
				}
				else {
					einnahmeAusgabeTyp = EinnahmeAusgabeTyp.Ausgabe;
				}
				return einnahmeAusgabeTyp;
			}
		}		
		
		/// <summary>
		///     definieren der Property Belegnummer1
		/// </summary>
		public string BelegNr1 {
			get { 
				return belegNr1;
			}
			set {
				belegNr1 = value;
			}
		}
		//BelegNr2 ist  Zusatzinfo für Belegnr1
		public string BelegNr2 {
			get { 
				return belegNr2;
			}
			set {
				belegNr2 = value;
			}
		}
		
		/// <summary>
		///     definieren der Property Steuerschlüsselid 
		/// </summary>
		public int StSchl {
			get { 
				return stSchl;
			}
			set {
				stSchl = value;
				// Setting the ID loads the matching tax key object, and the Steuerschlüssel setter
				// writes the ID back; an invalid ID clears both.
				if (DatensatzToolkit.IsValidID(stSchl)) {
					Steuerschlüssel = new Steuerschlüssel(User.Current, stSchl);
				} else {
					Steuerschlüssel = null;
				}
			}
		}

		/// <summary>
		///     abfragen und setzen  der Property Steuerschlüssel 
		/// </summary>
		public Steuerschlüssel Steuerschlüssel {
			get { 
				// Loaded lazily because Load fills only the ID.
				if (steuerschlüssel==null && DatensatzToolkit.IsValidID(stSchl)) {
					steuerschlüssel = new Steuerschlüssel(user,stSchl);  
				}
				return steuerschlüssel;
			}
			set {
				steuerschlüssel = value;
				if (steuerschlüssel!=null) {
					stSchl = steuerschlüssel.ID;
				} else {
					stSchl = 0;
				}
			}
		}
		
		/// <summary>
		///     definieren der Property DATEV 
		/// </summary>
		public int DATEV {
			get { 
				return datev;
			}
			set {
				datev = value;
			}
		}

		/// <summary>
		///     definieren der Property DATEV ausgelagert
		/// </summary>
		public bool DatevAusgelagert {
			get { 
				return datevAusgelagert;
			}
			set { 
				datevAusgelagert = value;
			}
		}

		/// <summary>
		///     definieren der Property Steuerbetrag 
		/// </summary>
		public decimal Steuer {
			get { 
				return steuer;
			}
			set {
				steuer=value;
			}
		}
		
		/// <summary>
		///     definieren der Property Kostenstelle 
		/// </summary>
		public Kostenstelle Kostenstelle {
			get { 
				// Loaded lazily from the stored ID; the setter keeps the ID and object in step,
				// with 0 meaning none.
				if (kostenstelle==null && DatensatzToolkit.IsValidID(kst)) {
					kostenstelle = new Kostenstelle(user,kst);
				}
				return kostenstelle;
			}
			set {
				kostenstelle = value;
				if (kostenstelle!=null) {
					kst = kostenstelle.ID;
				} else {
					kst = 0;
				}
			}
		}
		
		/// <summary>
		///     definieren der Property Kostenträger 
		/// </summary>
		public Kostenstelle Kostenträger {
			get { 
				if (kostenträger==null && DatensatzToolkit.IsValidID(ktr)) {
					kostenträger = new Kostenstelle(user,ktr);
				}
				return kostenträger;
			}
			set {
				kostenträger = value;
				if (kostenträger!=null) {
					ktr = kostenträger.ID;
				} else {
					ktr = 0;
				}
			}
		}

		/// <summary>
		///      abfragen des Property BearbeiterID aus 
		/// </summary>
		public User Bearbeiter {
			get {
				// A new user object is built on each read.
				if (DatensatzToolkit.IsValidID(bearbeiterID)) {
					return new User(user,bearbeiterID);
				}
				return null;
			}
		}
		
		/// <summary>
		///     holt die Daten aus der Datenbank und lädt sie in das Objekt Kassenbeleg.
		/// </summary>
		private void Load()  {
			//Aktuellen Datensatz lesen
			using (IDataReaderEx rs = dbConn.getResultReaderEx("select * from Kassenbeleg where KassenbelegID=" + ID)) {
				// Every column is read from the single row with this ID; no row means the entry
				// does not exist and an exception is raised.
				if (rs.Read()) {
					 nummer=new LaufendeNummer(rs["Nummer"].ToString());
					kassenblattID=rs.GetNullsafeInt("KassenblattID");
					buchungsText=rs.GetString("aBuchungstext");
					belegDatum=rs.GetZephirDate("dateBelegDatum");
					belegNr1=rs.GetString("aBelegNr1");
					belegNr2=rs.GetString("aBelegNr2");
					gegenkontoNr=rs.GetString("aGegenkontoNr");
					stSchl=rs.GetNullsafeInt("SteuerschluesselID");
					datev=rs.GetInt32("DatevSteuerschluessel");
					datevAusgelagert=rs.GetBoolean("bDatevAusgelagert");
					kst=rs.GetNullsafeInt("KostenstelleID");
					ktr=rs.GetNullsafeInt("KostentraegerID");
					betragEinnahme=rs.GetDecimal("fpEinnahmen");
					betragAusgabe=rs.GetDecimal("fpAusgaben");
					kontoID=rs.GetNullsafeInt("gegenkontoID");
					// The account kind is looked up from the stored type value, so Konto can be
					// rebuilt later.
					kontoArt=KontoArt.GetByID(rs.GetInt32("eGegenkontoTyp"));
					steuer=rs.GetDecimal("fpSteuerBetrag");
					bearbeiterID=rs.GetNullsafeInt("BearbeiterID");
					buchungID=rs.GetNullsafeInt("BuchungID");
					verbucht = rs.GetBoolean("bVerbucht");
					bestand = rs.GetDecimal("fpBestand");
					steuerSatz = rs.GetDecimal("fpSteuerSatz");
					rs.Close();	
				} else {
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Kein Kassenbeleg gefunden!"));
				}
			} //Ende lese aus Tabelle Kassenbeleg
		}
		
		/// <summary>
		///     updatet den Datensatz in der Datenbank.
		/// </summary>
		public void Save() {
			// An entry is either income or expense; both set at once, or either negative, is
			// refused before anything is written.
			if (this.BetragEinnahme!=0 && this.BetragAusgabe!=0) {
				throw new ZephirIllegalOperationException(Sprachtools.Translate("BetragEinnahme und BetragAusgabe dürfen nicht gleichzeitig gesetzt sein."));
			}
			if (this.BetragEinnahme < 0 || this.BetragAusgabe < 0) {
				throw new ZephirIllegalOperationException(Sprachtools.Translate("BetragEinnahme und BetragAusgabe dürfen nicht negativ sein."));
			}

			try {
				dbConn.UpdateValues("Kassenbeleg",
					"KassenbelegID = " + ID,
					new Parameter("KassenblattID",kassenblattID),
					new Parameter("Nummer",Nummer),
					new Parameter("dateBelegDatum",belegDatum),
					new Parameter("fpEinnahmen",betragEinnahme),
					new Parameter("fpAusgaben",betragAusgabe),
					new Parameter("aBuchungstext",buchungsText),
					new Parameter("aBelegNr1",belegNr1),
					new Parameter("aBelegNr2",belegNr2),
					new Parameter("GegenkontoID",kontoID),
					new Parameter("aGegenkontoNr",gegenkontoNr),
					new Parameter("eGegenkontoTyp", kontoArt),
					new Parameter("KostenstelleID", Kostenstelle),
					new Parameter("SteuerschluesselID",stSchl),
					new Parameter("fpSteuerSatz",steuerSatz),
					new Parameter("fpSteuerBetrag",steuer),
					new Parameter("bDatevAusgelagert",datevAusgelagert),
					new Parameter("DatevSteuerschluessel",datev),
					new Parameter("KostentraegerID",DB_Connection.NullsafeInt(ktr)),
					new Parameter("BearbeiterID",user.UserID),
					new Parameter("fpBestand",bestand),
					new Parameter("bVerbucht",Verbucht),
					new Parameter("BuchungID", DB_Connection.NullsafeInt(buchungID))
					);
				isNew = false;
				modified = false; 
			} catch(ZephirDuplicateEntryException) {
				throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
			} catch(Exception ex) {
				throw ex;
			} 
		}

		public bool IsNew {
			get { 
				return isNew;
			}
		}

		public void SetModified() {
			modified=true;
		}

		public bool Modified {
			get { 
				return modified;
			}
		}

		public bool Deleted {
			get { 
				return deleted;
			}
		}
		
		public void Reject() {
			if (isNew) {
				Delete();
				modified=false;
			} else {
				modified=false;
			}
		}
		
		public void Delete() {
			// A second Delete on the same object is refused rather than renumbering the sheet
			// twice.
			if (Deleted) {
				throw new System.ApplicationException(Sprachtools.Translate("Der Eintrag ist bereits gelöscht!"));
			}
			// The row is removed before renumbering, so the gap left by this number is closed by
			// the following entries.
			dbConn.nonquery("delete from Kassenbeleg where KassenbelegID= " + ID);
			NummernAktualisieren();
			deleted=true;		

		}

		/// <summary>
		///     Prüft einen übergebenen Steuerschlüssel
		///     Wenn ein Konto ausgewählt wird, welches einen Steuerschlüssel hat, kann nach diesem Steuerschlüssel  
		///     gefragt werden.
		/// </summary>
		/// <param name="Gegenkonto">Das Gegenkonto.</param>
		/// <returns>Die ID des Steuerschlüssels</returns>
		public int SteuerschlüsselPrüfen(IKontoInterface Gegenkonto) {
			if (Gegenkonto==null) {
				this.StSchl=0;
				return StSchl;
			}
			// The field is set directly, so kontoID, gegenkontoNr and kontoArt are not updated
			// here as the Konto setter would.
			konto = Gegenkonto;
			// Only general ledger accounts carry a tax key; any other kind clears it.
			if (Konto.KontoArt==KontoArt.Sachkonto) {
				//Prüfen ob es Steuerschlüssel zum Konto gibt
				dbConn =user.Datenbankverbindung; 
				using (IDataReaderEx rs = dbConn.getResultReaderEx("select * from Steuerschluessel left join sachkonto on stSchl = steuerschluesselID where sachkonto.Nummer = @KontoNr",
					new Parameter("KontoNr", Konto.KontoNr))) {
					if ( rs.Read() ) {
						//Wenn ein Steuerschlüssel zur Nummer vorhanden ist dann folgende Zeillen
						this.StSchl=rs.GetNullsafeInt("steuerschluesselID");
					} else {
						// A general ledger account without a matching tax key row makes this an
						// error rather than leaving the key unset.
						throw new System.ApplicationException(Sprachtools.Translate("Steuerschlüssel existiert nicht!"));
					}
				}
			} else {
				// wenn es kein Steuerschlüssel zur Nummer gibt dann  
				this.StSchl=0; 
			}
			return StSchl;	
		}

		/// <summary>
		///     Berechnet Steuerbetrag
		/// </summary>
		/// <param name="betrag">Der Brutto-Betrag</param>
		/// <param name="stSchl">Der Steuerschlüssel.</param>
		/// <returns>Der Steuerbetrag.</returns>
		public decimal SteuerBerechnen(decimal betrag, Steuerschlüssel stSchl) {
			// A zero amount or no tax key clears both tax amount and rate, so a stale rate from an
			// earlier call is not saved.
			if (betrag==0.00m || stSchl==null) {
				this.steuer = 0; 
				this.steuerSatz = 0;
			} else if (stSchl.Steuersatz!=0) {
				// Tax is taken out of a gross amount: gross minus gross/(100+rate)*100, rounded to
				// two places. Example: gross 119.00 at rate 19 gives 119.00 - 100.00 = 19.00;
				// gross 10.00 at 7 gives 10.00 - 9.3458 = 0.65.
				this.steuer = Math.Round(betrag - betrag/(100.00m+stSchl.Steuersatz)*100.00m,2);
				this.steuerSatz = stSchl.Steuersatz;
			} else { 
				//Steuer ist 0
				this.steuer = 0;
				this.steuerSatz =0;
			}
			return steuer;
		}
	
		/// <summary>
		///     Berechnet Bestand 
		/// </summary>
		public void Bestandausrechnen() {
	
			//lese wie viele Kassenbelege noch da sind
			int anzahlbelege = int.Parse(dbConn.gettext("select count(*) from Kassenbeleg where KassenblattID = " + kassenblattID));

			{//lese wie viel der Anfangsbestand ist
				string sqlstring="SELECT fpAnfangsbestand from  Kassenblatt  where KassenblattID = " + kassenblattID;
				using (IDataReaderEx rs = dbConn.getResultReaderEx(sqlstring)) {
					if ( rs.Read() ) {
						anfangsbestand = rs.GetDecimal("fpAnfangsbestand");
						rs.Close();
					} else {	
						throw new System.ApplicationException(Sprachtools.Translate("Kein Kassenblatt gefunden!"));
					}
				} //Ende lese aus Tabelle Kassenblatt
			}
			if (Nummer==1 && anzahlbelege<=1) {
				// Number 1 is the first entry on the sheet, so its balance starts from the sheet's
				// opening balance instead of a previous entry's fpBestand.
				bestand = anfangsbestand + betragEinnahme - betragAusgabe;
			} else if (Nummer>=1 && anzahlbelege>1) {
				// Walks from this entry to the last one by number and rewrites each stored
				// fpBestand as the previous balance plus income minus expense, so later balances
				// follow a changed amount. Example: previous 100.00, income 20.00, expense 0 gives
				// 120.00, which then feeds the next number.
				decimal eigenerBestand = 0;
				for (int i=Nummer;i<=anzahlbelege;i++) {
					//lese Bestand des vorherigen Kassenbelegs
					bestand = i==1 ? anfangsbestand : decimal.Parse(dbConn.gettext("select fpBestand from Kassenbeleg where KassenblattID = " + kassenblattID +" and Nummer = "+ (i-1)));
					decimal einnahme = betragEinnahme;
					decimal ausgabe = betragAusgabe;
					//lese Betrag Einnahme und Betrag Ausgabe aus dem den aktuellen Kassenbeleg
					string sqlstring="SELECT fpEinnahmen, fpAusgaben from Kassenbeleg  where KassenblattID = " + kassenblattID +" and Nummer = "+i;
					using (IDataReaderEx rs = dbConn.getResultReaderEx(sqlstring)) {
						if ( rs.Read() ) {
							// Later entries use their stored amounts; this entry keeps its own.
							if (i!=Nummer) {
								einnahme= rs.GetDecimal("fpEinnahmen");
								ausgabe= rs.GetDecimal("fpAusgaben");
							}
							rs.Close();
						} else {	
							throw new System.ApplicationException(Sprachtools.Translate("Keine Kassenblatt gefunden!"));
						}
					}
					bestand = bestand + einnahme - ausgabe;
					if (i==Nummer) {
						eigenerBestand = bestand;
					}
					dbConn.UpdateValues("Kassenbeleg","KassenblattID = " + kassenblattID + " and Nummer = " + i,new Parameter("fpBestand",bestand));
				}
				bestand = eigenerBestand;
			}else { //der letzte bzw einzigste Beleg, kein Update nodig
				// Reached when Nummer is above 1 but the sheet holds at most one entry; only this
				// object's balance is set, nothing is written back.
				string sqlstring="SELECT fpBestand from Kassenbeleg  where KassenblattID = " + kassenblattID + " and Nummer = "+(Nummer-1);
				using (IDataReaderEx rs = dbConn.getResultReaderEx(sqlstring)) {
					if ( rs.Read() ) {
						bestand= rs.GetDecimal("fpBestand");
						rs.Close();
					} else {	
						throw new System.ApplicationException(Sprachtools.Translate("Keine Kassenblatt gefunden!"));
					}
				}
				bestand = bestand + betragEinnahme - betragAusgabe;}
		}
		
		/// <summary>
		///     Aktualisiert alle Nummern im Kassenblatt, bei einem Löschen.
		/// </summary>
		private void NummernAktualisieren() {
			int neueNummer=Nummer;
			// After a delete, every later entry on the sheet is renumbered in order so the numbers
			// stay without gaps; each gets the count of entries below the running number plus one.
			System.Collections.IList results = User.Current.Datenbankverbindung.getSingleColumn("select KassenbelegID from Kassenbeleg where KassenblattID = "+kassenblattID + " and Nummer >"+Nummer+" order by Nummer");
			// The IDs are read as strings and put straight into the update condition.
			foreach (string id in results) {
				User.Current.Datenbankverbindung.UpdateValues("Kassenbeleg","KassenbelegID = "+id,
					new Parameter("Nummer",User.Current.Datenbankverbindung.gettext("select count(*)+1 from Kassenbeleg where KassenblattID = "+kassenblattID+" and  Nummer < "+neueNummer))
					);
				neueNummer++;
			} 
		}

		/// <summary>
		///     Aktualisiert alle Nummern im Kassenblatt, bei einem Verschieben.
		/// </summary>
		/// <param name="zielEintrag">Der Kassenbeleg, an dessen Position verschoben werden soll.</param>
		public void NummernAktualisieren(Kassenbeleg zielEintrag) {
			int myOldNummer=this.Nummer;
			int targetOldNummer=zielEintrag.Nummer;
			int newOwnNummer=0;
			System.Collections.IList belegIDs=new System.Collections.ArrayList();
			// Moving down: entries between the old and the target position move up by one, then
			// this entry takes the target number.
			if (myOldNummer<targetOldNummer) {
				newOwnNummer=this.Nummer;
				belegIDs = User.Current.Datenbankverbindung.getSingleColumn("select KassenbelegID from Kassenbeleg where KassenblattID = " + kassenblattID + " and Nummer >" + myOldNummer + " and Nummer <= "+targetOldNummer+" order by Nummer");
				foreach (string id in belegIDs) {
					User.Current.Datenbankverbindung.UpdateValues("Kassenbeleg","KassenbelegID = "+id,
						new Parameter("Nummer",newOwnNummer)
						);
					newOwnNummer++;
				}
				newOwnNummer=targetOldNummer+1;
				belegIDs = User.Current.Datenbankverbindung.getSingleColumn("select KassenbelegID from Kassenbeleg where KassenblattID = "+kassenblattID+ " and Nummer >="+targetOldNummer+" order by Nummer");
				foreach (string id in belegIDs) {
					User.Current.Datenbankverbindung.UpdateValues("Kassenbeleg","KassenbelegID = "+id,
						new Parameter("Nummer",newOwnNummer)
						);
					newOwnNummer++;
				}
				// The target number is read from the target object, which still holds the value
				// from before the renumbering above.
				this.Nummer=zielEintrag.Nummer;
				User.Current.Datenbankverbindung.UpdateValues("Kassenbeleg","KassenbelegID = "+ID,
					new Parameter("Nummer",this.Nummer)
					);				
			} else {
				// Moving up: entries from the target up to just below the old position move down
				// by one, then this entry takes the target number.
				newOwnNummer = targetOldNummer+1;
				belegIDs = User.Current.Datenbankverbindung.getSingleColumn("select KassenbelegID from Kassenbeleg where KassenblattID = " + kassenblattID + " and Nummer >=" + targetOldNummer + " and Nummer < "+myOldNummer+" order by Nummer");
				foreach (string id in belegIDs) {
					User.Current.Datenbankverbindung.UpdateValues("Kassenbeleg","KassenbelegID = "+id,
						new Parameter("Nummer",newOwnNummer)
						);
					newOwnNummer++;
				}
				this.Nummer=zielEintrag.Nummer;
				User.Current.Datenbankverbindung.UpdateValues("Kassenbeleg","KassenbelegID = "+ID,
					new Parameter("Nummer",this.Nummer)
					);		
			}
		}

		/// <summary>
		///     Erstellt eine Liste mit allen Kassenblatt-IDs.
		/// </summary>
		/// <param name="user">Der User.</param>
		/// <returns>Eine Liste mit allen Kassenblatt-IDs.</returns>
		public static System.Collections.IList AlleOffenenKassenblätterIDs(User user) 
		{
			// Only sheets with bVerbucht = 0 opened by this user are returned.
			System.Collections.IList ids = user.Datenbankverbindung.getSingleColumn("select KassenblattID from Kassenblatt where bVerbucht = 0 and GeoeffnetBearbeiterID = " + user.UserID);
			return ids;
		}
	}
}
