/*
 * Represents one row of the Buchungsperiode table and drives the accounting period lifecycle.
 * Constructors either load an existing row through Load (by status, ID or month and year) or
 * insert a first current period together with its following period. PeriodeAbschliessen and
 * VorlJahresAbschluss move statuses along: the old previous period loses its status, the current
 * one is locked as previous period, the following one becomes current, and SetFolgePeriode inserts
 * a new following period. The statically cached current and following periods are reset to null
 * after each such change, so the static getters reload them. The counting properties query the
 * database on every read.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace FiBuModul
{
	public class BuchungPeriode : DatabaseLibrary.Base.IDatensatz, IDatabaseRow
	{
		/// <summary>
		/// Taken from the user's Datenbankverbindung in every constructor; every query and save of
		/// this instance goes through it.
		/// </summary>
		private DB_Connection dbConn;
		private User user;

        /// <summary>
        /// Caches shared by all instances and filled lazily by the static getters; ErstePeriode,
        /// PeriodeAbschliessen and VorlJahresAbschluss set both back to null.
        /// </summary>
        private static BuchungPeriode staticAktPeriode;
        private static BuchungPeriode staticFolgePeriode;

        private int periodeID;
        private int periodeNr;
        private int monat;
        private int jahr;
        private int quartal;
        private int jahrID;
        private string bezeichnung;
        private BPStatus periodeStatus;
        private Jahresabschluss jahresabschluss;
        private bool gesperrt;
        private ZephirDate datumPeriodenAbschluss;
        private BuchungsArt buchungsArt;
        /// <summary>
        /// -1 is the in-memory "no value"; Save passes both fields through
        /// DB_Connection.NullsafeInt, and EndeUser returns null while endeBearbeiterID is -1.
        /// </summary>
        private int ltzBuchungID = -1; // Wegen FK Constrains null
        private int endeBearbeiterID = -1;  // Wegen FK Constrains null
		

		/// <summary>
		/// No constructor sets isNew; it changes only through the IsNew setter, and Reject deletes
		/// the row only when it is true.
		/// </summary>
		private bool isNew, modified;

		//Laden der letzten Periode von der DB
		public BuchungPeriode(User user, bool aktuell)
		{
			this.user=user;
			dbConn=user.Datenbankverbindung;

			string query;
			// true loads the row with eStatus 1, false the row with eStatus 2; Load throws if no
			// row matches.
			if (aktuell)
				query="select * from Buchungsperiode where eStatus = 1";
			else
				query="select * from Buchungsperiode where eStatus = 2";

			this.Load(query);
		}

		public BuchungPeriode(User user, BPStatus status)
		{
			this.user=user;
			dbConn=user.Datenbankverbindung;

			this.Load("select * from Buchungsperiode where eStatus = "+status.ID);
		}

		public BuchungPeriode(User user, int periodeID)
		{
			this.user=user;
			dbConn=user.Datenbankverbindung;

			string query="select * from Buchungsperiode where periodeID="+periodeID;
			this.Load(query);
		}

		public BuchungPeriode(User user, int monat, int jahr)
		{
			this.user=user;
			dbConn=user.Datenbankverbindung;
			
			string query;
			// Takes month before year, while the four-argument constructor takes year before
			// month.
			query=" select * from Buchungsperiode where monat ="+monat+" and Jahr ="+jahr;
			
			this.Load(query);
		}
				
		//Neue Periode für die erste Buchung
		public BuchungPeriode(User user, int jahr1, int monat1, int jahrID)
		{
			this.user=user;
			dbConn=user.Datenbankverbindung;

			this.periodeNr=1;
			this.jahr=jahr1;
			this.monat=monat1;
			this.ErstePeriode(jahr1, monat1, jahrID);
		}
		
		//Laden der Periode von der DB
		public void Load(string query)
		{
			// Only the first row of the result is read; further matching rows are ignored, and an
			// empty result raises a translated ApplicationException.
			using (IDataReaderEx rd = dbConn.getResultReaderEx(query))
			{
				if (!rd.Read())
				{
					throw new ApplicationException (Sprachtools.Translate("Die Buchungsperiode wurde nicht gefunden!"));
				}
				periodeID = rd.GetInt32("periodeID");
				periodeNr = rd.GetInt32("Nummer");
				jahr = rd.GetInt32("Jahr");
				jahrID = rd.GetNullsafeInt("JahrID");
				monat = rd.GetInt32("monat");
				quartal = rd.GetInt32("quartal");
				// Assigned through the Bezeichnung property rather than the field; the effect is
				// the same.
				Bezeichnung = rd.GetString("aBezeichnung");
				periodeStatus = BPStatus.GetByID(rd.GetInt32("eStatus"));
				jahresabschluss = Jahresabschluss.GetByID(rd.GetInt32("eJahresabschluss"));
				gesperrt = rd.GetBoolean("bGesperrt");
				datumPeriodenAbschluss = rd.GetZephirDate("dateAbschluss");
				ltzBuchungID = rd.GetNullsafeInt("LtzBuchungID");
				endeBearbeiterID = rd.GetNullsafeInt("EndeBearbeiterID");
			}
		}

		#region IDatabaseRows Member
		public int ID
		{
			get {return periodeID;}
		}
		public bool IsNew
		{
			get {return isNew;}
			set {isNew = value;}
		}
		public bool Modified
		{
			get {return modified;}
			set {modified = value;}
		}		
		#endregion

		public User EndeUser
		{
			get
			{
				// Builds a new User object on every read from the current user and the stored ID.
				if (EndeBearbeiterID != -1)
					return new User(user, EndeBearbeiterID);
				else
					return null;
            }
		}

		public int Monat
		{
			get {return monat;}
		}

		public int Jahr
		{
			get {return jahr;}
		}
		
		public int Quartal
		{
			get 
			{
				// Recomputes the quarter from monat on each read and stores it; for a monat
				// outside 1..12 the value loaded from the quartal column is returned. Example:
				// monat 8 gives 3.
				if (monat >= 1 && monat <= 3)
					this.quartal =1;
				if (monat >= 4 && monat <= 6)
					this.quartal =2;
				if (monat >= 7 && monat <= 9)
					this.quartal =3;
				if (monat >= 10 && monat <= 12)
					this.quartal =4;
				return this.quartal;
			}
		}

		public int PeriodeNr
		{
			get {return periodeNr;}
			set {periodeNr = value;}
		}

		public BuchungsArt BuchungsArt
		{
			get
			{
				// Derived afresh on every read, so a value given to the setter is overwritten at
				// the next get. Example: locked, status Kein, Jahresabschluss Vorläufig gives
				// nurUmbuchung; the same period unlocked also gives nurUmbuchung.
				if (Gesperrt)
				{
					// Bei der aktuellen Periode muss der Jahresabschluss ausgeführt werden
					if (PeriodeStatus == BPStatus.Aktuell || PeriodeStatus == BPStatus.Folgeperiode)
						buchungsArt = BuchungsArt.JahresabschlussErforderlich;
					// Bei abgeschlossenen Perioden darf sowieso nichts mehr verbucht werden
					else if (Jahresabschluss == Jahresabschluss.Endgültig)
						buchungsArt = BuchungsArt.keineBuchung;
					// Bei vorläufigem Jahresabschluss sind nur noch Umbuchungen möglich
					else if (Jahresabschluss == Jahresabschluss.Vorläufig)
						buchungsArt = BuchungsArt.nurUmbuchung;
					// Ein anderer kann die Buchung nur endgültig abschliessen (egal welchen Jahresabschluss er auswählt).
					else
						buchungsArt = BuchungsArt.alleBuchungen;
				}
				else
				{
					// Bei der aktuellen Periode ist sowieso alles erlaubt
					if (PeriodeStatus == BPStatus.Aktuell || PeriodeStatus == BPStatus.Folgeperiode)
						buchungsArt = BuchungsArt.alleBuchungen;
					// Bei abgeschlossenen Perioden darf sowieso nichts mehr verbucht werden
					else if (Jahresabschluss == Jahresabschluss.Endgültig)
						buchungsArt= BuchungsArt.keineBuchung;
					// Bei vorläufigem Jahresabschluss sind nur noch Umbuchungen möglich
					else if (Jahresabschluss == Jahresabschluss.Vorläufig)
						buchungsArt = BuchungsArt.nurUmbuchung;
					// Bei offenen historischen Perioden sind alle Buchungen möglich
					else
						buchungsArt = BuchungsArt.alleBuchungen;
				}
				return buchungsArt;
			}
			set {buchungsArt = value;}
		}

		public int SitzungenAll
		{
			get 
			{
				int result=0;
			
				if (dbConn != null)
				{
					// Counts active sessions of this period; the count comes back as text and is
					// parsed with int.Parse.
					result=int.Parse(dbConn.gettext("select count(sitzungID) from sitzung where  bAktiv = 1 and periodeID="+periodeID));
				}
				return result;
			}
		}

		public int SitzungenUsr
		{
			get 
			{
				int result=0;
			
				if (dbConn != null)
				{
					// Same count, but without sessions whose AnfangbearbeiterID is the current
					// user's ID.
					result=int.Parse(dbConn.gettext("select count(sitzungID) from sitzung where  bAktiv = 1 and periodeID="+periodeID+" and AnfangbearbeiterID<>"+user.ID));
				}
				return result;
			}
		}

		public int Kassenblätter
		{
			get 
			{
				int result = 0;
				
				if (dbConn != null)
				{
					// Counts cash sheets in this period that are still open or have unposted
					// receipts. A null result is treated as
					// 0.
					string sql = dbConn.gettext("select count(distinct(kb.KassenblattID)) from kassenblatt kb"
						+ " join kassenbeleg e"
						+ "  on kb.KassenblattID = e.KassenblattID "
						+ " where (e.bVerbucht = 0 or kb.bAbgeschlossen = 0) and periodeID="+periodeID);
					if( sql!=null)result = int.Parse(sql);
				}
				return result;
			}
		}

		public int KassenblätterUser
		{
			get 
			{
				int result=0;
				// Stays null when there is no connection, and a null result is treated as 0 below.
				string sql = null;
				if (dbConn != null)
				{
					sql= dbConn.gettext("select count(distinct(kb.KassenblattID)) from kassenblatt kb"
						+ " join kassenbeleg e"
						+ "  on kb.KassenblattID = e.KassenblattID "
						+ " where (e.bVerbucht = 0 or kb.bAbgeschlossen = 0 ) and periodeID="+periodeID
						+ " and GeoeffnetBearbeiterID<>"+user.ID );
				}
				if (sql!=null)
					result = int.Parse(sql);
				return result;
			}
		}

		public int BelegeAll
		{
			get 
			{
				int result = 0;

				// Selects receipts by the month and year of dateAusgang, taken from this period's
				// Monat and Jahr, not by periodeID.
				string sql = "select count(*) from einkaufbeleg "
					+ " where bVerbucht = 0 "
					+ " and bGebucht = 1 "
					+ " and ( BelegTyp=" + 1610612741
					+ " or BelegTyp="+ 1073741831
					+ " or BelegTyp="+ 536870917
					+ " or BelegTyp="+ 7 + ")"
					+ " and MONTH(dateAusgang)=" + Monat
					+ " and YEAR(dateAusgang)=" + Jahr;
				// Nur wenn bei fibuparameter.NullBelegeVerbuchen = false , dann muss 
				// Wert und Steuer <> 0 sein
				if (!FiBuParameter.GetFibuParameter(User.Current).NullBelegeVerbuchen)
				{
					// The fibu parameters are read for User.Current, not for this instance's user.
					sql = sql + " and fpGesamtwert+fpSteuerBetrag <> 0";
				}

				if (dbConn != null)
				{
					result = int.Parse(dbConn.gettext(sql));
				}
				return result;
			}
		}

		public int BelegeUsr
		{
			get 
			{
				int result=0;

				// Excludes receipts by comparing BearbeiterID with user.PersID, whereas the
				// session counts compare with user.ID.
				string sql = "select count(*) from einkaufbeleg "
					+ " where bVerbucht = 0 "
					+ " and bGebucht = 1 "
					+ " and BearbeiterID<>" + user.PersID
					+ " and ( BelegTyp=" + 1610612741
					+ " or BelegTyp="+ 1073741831
					+ " or BelegTyp="+ 536870917
					+ " or BelegTyp="+ 7 + ")"
					+ " and MONTH(dateAusgang)=" + Monat
					+ " and YEAR(dateAusgang)=" + Jahr;
				// Nur wenn bei fibuparameter.NullBelegeVerbuchen = false , dann muss 
				// Wert und Steuer <> 0 sein
				if (!FiBuParameter.GetFibuParameter(User.Current).NullBelegeVerbuchen)
				{
					sql = sql + " and fpGesamtwert+fpSteuerBetrag <> 0";
				}

				if (dbConn != null)
				{
					result=int.Parse(dbConn.gettext(sql));
				}
				return result;
			}
		}

		public bool PeriodeBebucht
		{
			get 
			{
				// True as soon as any booking exists in a session of this period; the query
				// returns null when there is none.
				string result=dbConn.gettext("select BuchungID from buchung bu, sitzung si where "
					+ " si.SitzungID = bu.SitzungId and si.periodeID="+periodeID);
				if (result == null)
				{
					return false;
				}
				else return true;
			}
		}

		public IList EntsperrtePerioden
		{
			get 
			{
				IList result=new ArrayList();
				// Lists every unlocked period that has neither status 1 nor 2, independent of this
				// instance; the IDs arrive as strings and are parsed to int.
				IList ids = dbConn.getSingleColumn("select periodeID from buchungsperiode where bGesperrt = 0 and eStatus <> 1 and eStatus <> 2");
				foreach (string id in ids)
				{
					result.Add(int.Parse(id));
				}
				return result;
			}
		}

		public int LtzBuchungID
		{
			get {return ltzBuchungID;}
		}

		public int JahrID
		{
			get {return jahrID;}
		}
		
		public int EndeBearbeiterID
		{
			get {return endeBearbeiterID;}
		}

		public string Bezeichnung
		{
			get {return bezeichnung;}
			set {bezeichnung = value;}
		}

		public BPStatus PeriodeStatus
		{
			get {return periodeStatus;}
		}

		public Jahresabschluss Jahresabschluss
		{
			get {return jahresabschluss;}
		}

		public bool Gesperrt
		{
			get {return gesperrt;}
			set {gesperrt = value;}
		}

		public ZephirDate DatumPeriodenAbschluss
		{
			get {return datumPeriodenAbschluss;}
		}

		/// <summary>
		/// Highest booking ID in this period's sessions, or -1 without bookings; stored as
		/// ltzBuchungID when a period is closed.
		/// </summary>
		private int MaxBuchungID
		{
			get
			{
				string result = dbConn.gettext("SELECT MAX(BuchungID) FROM buchung bu, sitzung si WHERE "
					+ "si.SitzungID=bu.SitzungID AND si.PeriodeID="+periodeID);
				if (result == null) return -1;
				else return int.Parse(result);
			}
		}

		public void SetModified()
		{
			modified = true;
		}

		public void Reject()
		{
			// modified is cleared before Delete so the flag is already false if Delete throws.
			if (isNew)
			{
				// Neuer Datensatz muss gelöscht werden
				modified = false;
				Delete();
			}
			modified = false;
		}

		public void Save()
		{

			// Writes every column except eJahresabschluss, so a Save never changes the closing
			// state; that column is changed only by the bulk updates in VorlJahresAbschluss and
			// JahresAbschluss.
			dbConn.UpdateValues("Buchungsperiode", "periodeID="+periodeID,
				new Parameter("aBezeichnung",Bezeichnung),
				new Parameter("Nummer",periodeNr),
				new Parameter("Jahr",jahr),
				new Parameter("JahrID",JahrID),
				new Parameter("Monat",monat),
				new Parameter("Quartal",Quartal),
				new Parameter("eStatus",PeriodeStatus),
				new Parameter("bGesperrt",Gesperrt),
				new Parameter("EndeBearbeiterID",DB_Connection.NullsafeInt(EndeBearbeiterID)),
				new Parameter("LtzBuchungID",DB_Connection.NullsafeInt(LtzBuchungID)),
				new Parameter("dateAbschluss",DatumPeriodenAbschluss)
				);
		}

		public void Delete()
		{
			try
			{
				// A ZephirConstraintException means the period is still referenced and is turned
				// into a translated ApplicationException.
				dbConn.nonquery("Delete from buchungsperiode where periodeID="+periodeID);
			}
			catch (DatabaseLibrary.Base.ZephirConstraintException e)
			{
				throw new ApplicationException (Sprachtools.Translate("Die Buchungsperiode kann nicht gelöscht werden da sie bereits verwendet wird."), e);
			}
		}

		// die erste Buchungsperiode, als aktuell und offen
		private void ErstePeriode(int jahr1, int monat1, int jahrID)
		{
			this.monat = monat1;
			this.jahr = jahr1;
			this.periodeStatus= BPStatus.Aktuell;
			// Zero-pads months below 10, so monat 3 gives a label starting with "03/" followed by
			// the year.
			if (monat<10)
				this.Bezeichnung="0"+monat+"/"+jahr;
			else
				this.Bezeichnung=monat+"/"+jahr;
			this.periodeStatus = BPStatus.Aktuell;
			this.PeriodeNr = 1;
			// Stores the new row's ID in periodeID; eJahresabschluss is not given and keeps the
			// table's default.
			periodeID=dbConn.InsertValues_ID("Buchungsperiode",
				new Parameter("JahrID",jahrID),
				new Parameter("Nummer",this.PeriodeNr),
				new Parameter("Jahr",this.jahr),
				new Parameter("Monat",this.monat),
				new Parameter("Quartal",this.Quartal),
				new Parameter("aBezeichnung",Bezeichnung),
				new Parameter("eStatus",PeriodeStatus),
				new Parameter("bGesperrt",false)
				);
			// Folgeperiode erstellen
			this.SetFolgePeriode();
            // Cleared so the static getters load the newly inserted periods instead of older
            // cached ones.
            staticAktPeriode = null;
            staticFolgePeriode = null;
		}

		public void SetFolgePeriode()
		{
			// Does nothing unless this instance's in-memory status is Aktuell.
			if (PeriodeStatus == BPStatus.Aktuell)
			{
				bool habilitNeeded;
				int nr, monat, jahr, quartal;
				FiBuParameter fibu = FiBuParameter.GetFibuParameter(user);

				// Rolls over the year. Example: monat 12 of year Y gives monat 1 of year Y+1;
				// monat 5 gives monat 6 of the same year.
				monat = this.monat == 12 ? 1 : this.monat + 1;
				jahr = this.monat == 12 ? this.jahr + 1 : this.jahr;
				// If the first day of the following month lies after DateEndeJahr and this period
				// is unlocked, numbering restarts at 1; otherwise it continues with periodeNr+1.
				// Example: with the year ending in month 12, closing month 12 gives a following
				// period locked by habilitNeeded.
				nr = (fibu.DateEndeJahr < new DateTime(jahr, monat, 1)) && !Gesperrt ? 1 : periodeNr+1;
				habilitNeeded = fibu.DateEndeJahr < new DateTime(jahr, monat, 1);	// Nur in diesem Fall wird eine in jedem Fall neue Periode benötigt
				
				if (monat >= 1 && monat <= 3)
					quartal =1;
				else if (monat >= 4 && monat <= 6)
					quartal =2;
				else if (monat >= 7 && monat <= 9)
					quartal =3;
				else
					quartal =4;

				// The label is written into this instance's Bezeichnung, so until reloaded this
				// object holds the following period's label, and a later Save here would store it.
				if (monat<10)
					this.Bezeichnung="0"+monat+"/"+jahr;
				else
					this.Bezeichnung=monat+"/"+jahr;
				
				// Uses the JahrID from the fibu parameters, not this instance's jahrID.
				int folgePeriodeID=dbConn.InsertValues_ID("Buchungsperiode",
					new Parameter("JahrID",fibu.JahrID),
					new Parameter("Nummer",nr),
					new Parameter("Jahr",jahr),
					new Parameter("Monat",monat),
					new Parameter("Quartal",quartal),
					new Parameter("aBezeichnung",Bezeichnung),
					new Parameter("eStatus",BPStatus.Folgeperiode.ID),
					new Parameter("bGesperrt",habilitNeeded)
					);

				// Seeds the following period's monatsabschluss with each chart account that has a
				// Buchungsvorgang, copying its yearly debit and credit totals; GROUP BY keeps one
				// row per account when several Buchungsvorgang rows match.
				dbConn.nonquery("INSERT INTO monatsabschluss (SachKontoID, PeriodeID, fpUmsatzSollJahr, fpUmsatzHabenJahr) "
					+ "SELECT s.SachKontoID, " + folgePeriodeID + ", s.fpUmsatzSollJahr, s.fpUmsatzHabenJahr FROM Sachkonto s, Buchungsvorgang bv "
					+ "WHERE s.SKRNummer=" + fibu.SKR.ID + " AND bv.Konto=s.Nummer GROUP BY s.SachKontoID");
			}
		}

		public void PeriodeEntsperren()
		{
			// Returns silently both for unlocked periods and for the two states below, which must
			// stay locked.
			if (!Gesperrt)
				return;
			
			// JahresabschlussErforderlich covers a locked current or following period, and
			// keineBuchung a finally closed one.
			if ((this.BuchungsArt == BuchungsArt.JahresabschlussErforderlich ||
					this.BuchungsArt == BuchungsArt.keineBuchung))
				return;
			
			gesperrt = false;
			Save();		
		}

		public void PeriodeAbschliessen()
		{
			try
			{
				// Everything up to Commit runs in one transaction, so a failure anywhere rolls
				// back every status change.
				dbConn.BeginTransaction();

				// Totals and balances are loaded before any account closing below.
				SachKonto.SummenSaldenLaden();

				//PeriodenAbschluss
				if (PeriodeStatus == BPStatus.Aktuell)
				{
					SachKonto.PeriodenAbschluss(user, this);
					PersonKonto.PeriodenAbschluss(user.Datenbankverbindung);
					Kostenstelle.PeriodenAbschluss(user.Datenbankverbindung);
					BuchungPeriode bp;
					try
					{
						// Throws when no previous period exists yet, for example at the first
						// closing; the empty catch lets the closing continue.
						bp = new BuchungPeriode (User.Current, BPStatus.Vorperiode);
						bp.periodeStatus = BPStatus.Kein;
						bp.Save();
					}
					catch {}
					// The current period is reloaded as a fresh object, so this instance keeps its
					// old in-memory values.
					bp = new BuchungPeriode(User.Current, BPStatus.Aktuell);
					bp.gesperrt = true;
					bp.periodeStatus = BPStatus.Vorperiode;
					bp.datumPeriodenAbschluss = new ZephirDate(user.Datenbankverbindung.GetDate());
					bp.endeBearbeiterID = user.UserID;
					// MaxBuchungID uses this instance's periodeID, which is the current period in
					// this branch.
					bp.ltzBuchungID = MaxBuchungID;
					bp.Save();

					// The status must become Aktuell in memory before SetFolgePeriode, which acts
					// only on current periods.
					bp = new BuchungPeriode(User.Current, BPStatus.Folgeperiode);
					bp.periodeStatus = BPStatus.Aktuell;
					bp.Save();
					bp.SetFolgePeriode();
				}
				else
				{
					// A non-current period is only updated in the accounts and locked; no statuses
					// move.
					SachKonto.PeriodenUpdate(user, this);
					gesperrt = true;
					datumPeriodenAbschluss = new ZephirDate(user.Datenbankverbindung.GetDate());
					endeBearbeiterID = user.UserID;
					ltzBuchungID = MaxBuchungID;
					Save();
				}
                // Cleared inside the transaction, so after a rollback the getters reload from the
                // database.
                staticAktPeriode = null;
                staticFolgePeriode = null;

				dbConn.Commit();
			}
			catch (ApplicationException ex)
			{
				// Rolls back, then rethrows to the caller.
				dbConn.Rollback();
				throw ex;
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// Runs without a transaction and does nothing unless this period is current.
		/// </summary>
		public void VorlJahresAbschluss(FiBuParameter fibuParameter)
		{
			try
			{
				if (PeriodeStatus == BPStatus.Aktuell)
				{
					SachKonto.VorlJahresAbschluss(user);
					SachKonto.PeriodenUpdate(user, this);
					PersonKonto.VorlJahresAbschluss(user.Datenbankverbindung);
					Kostenstelle.VorlJahresAbschluss(user.Datenbankverbindung);
					
					//Perioden updaten
					BuchungPeriode bp;
					try
					{
						bp = new BuchungPeriode (User.Current, BPStatus.Vorperiode);
						bp.periodeStatus = BPStatus.Kein;
						bp.Save();
					}
					catch (ApplicationException) {}
					//aktuelle wird zum letzten Monat des vorjahres gemacht
					bp = new BuchungPeriode(User.Current, BPStatus.Aktuell);
					bp.gesperrt = true;
					bp.periodeStatus = BPStatus.LtzMonVorjahr;
					bp.datumPeriodenAbschluss = new ZephirDate(user.Datenbankverbindung.GetDate());
					bp.endeBearbeiterID = user.UserID;
					bp.ltzBuchungID = MaxBuchungID;
					bp.Save();
					BuchungPeriode ltzMonat = bp;
					
					//Folgeperiode wird neu aktuell
					bp = new BuchungPeriode(User.Current, BPStatus.Folgeperiode);
					bp.gesperrt = false;
					bp.periodeStatus = BPStatus.Aktuell;
					bp.Save();

					//sperren der historischen Perioden
					dbConn.UpdateValues("Buchungsperiode", ""
						+ " Jahr * 100 + Monat BETWEEN " 
						+ (fibuParameter.DateBeginnJahr.Year * 100 + fibuParameter.DateBeginnJahr.Month) + " AND " + (fibuParameter.DateEndeJahr.Year * 100 + fibuParameter.DateEndeJahr.Month),
						new Parameter("eStatus",BPStatus.Kein.ID),
						new Parameter("bGesperrt",true),
						new Parameter("eJahresabschluss",FiBuModul.Base.Jahresabschluss.Vorläufig)
						);
					// Saved again because the bulk update above also set this period's eStatus to
					// Kein; this restores LtzMonVorjahr, while eJahresabschluss stays Vorläufig
					// since Save does not write it.
					ltzMonat.Save();

					//Erstellen des Folgejahres

					FiBuParameter.VorlJahresAbschluss(user, fibuParameter.DateEndeJahr.AddDays(1));

					// Reads the JahrID of the year just created by
					// FiBuParameter.VorlJahresAbschluss and saves it before SetFolgePeriode
					// creates the next period.
					bp.jahrID = FiBuParameter.GetFibuParameter(user).JahrID;
					bp.Save();
					bp.SetFolgePeriode();
                    staticAktPeriode = null;
                    staticFolgePeriode = null;
                }
			}
			catch (ApplicationException ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Sets every period in the business year to final closing and locks it, comparing year
		/// and month together as Jahr * 100 + Monat, as the provisional closing does.
		/// </summary>
		public static void JahresAbschluss(DB_Connection dbConn, GeschaeftsJahr jahr) 
		{
			// Leaves eStatus unchanged; only the closing state and the lock are written.
			dbConn.UpdateValues("buchungsperiode", ""
				+ " Jahr * 100 + Monat BETWEEN " 
				+ (jahr.DateBeginn.Year * 100 + jahr.DateBeginn.Month) + " AND " + (jahr.DateEnde.Year * 100 + jahr.DateEnde.Month),
				new Parameter("eJahresabschluss",FiBuModul.Base.Jahresabschluss.Endgültig),
				new Parameter("bGesperrt",true)
				);

		}

        public static BuchungPeriode GetAktBuchungsPeriode()
        {
            // Loads lazily for User.Current; if no current period exists Load throws and the cache
            // stays null.
            if (staticAktPeriode == null)
                staticAktPeriode = new BuchungPeriode(User.Current, BPStatus.Aktuell);
            return staticAktPeriode;
        }

        public static BuchungPeriode GetFolgeBuchungsPeriode()
        {
            // Same lazy loading for the following period, with the same failure when none exists.
            if (staticFolgePeriode == null)
                staticFolgePeriode = new BuchungPeriode(User.Current, BPStatus.Folgeperiode);
            return staticFolgePeriode;
        }


	}
}
