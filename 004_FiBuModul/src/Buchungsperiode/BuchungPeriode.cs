/*
 * Represents one row of the buchungsperiode table. Most constructors load an existing row by
 * status, ID or month and year; one inserts the first period of a year together with its
 * follow-up. Save writes the fields back by PeriodeID. PeriodeAbschliessen and VorlJahresAbschluss
 * move status values between periods in a fixed order: demote the old previous period, lock the
 * current one, promote the follow-up, then let SetFolgePeriode insert the next follow-up. Count
 * properties query unposted documents, cash sheets and sessions for the period. Two static fields
 * cache the current and follow-up periods; ErstePeriode and the closing methods clear them.
 */
using System;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;

namespace FiBuModul.Buchungsperiode
{
	/// <summary>
	/// Instance fields mirror one buchungsperiode row; apart from the insert in ErstePeriode and
	/// SetFolgePeriode, changes reach the database only through Save, Delete and the static
	/// JahresAbschluss.
	/// </summary>
	public class BuchungPeriode : IDatensatz, IDatabaseRow
	{
		/// <summary>
		/// Set from the user's Datenbankverbindung in every constructor; the count properties
		/// return 0 when it is null.
		/// </summary>
		private DB_Connection dbConn;
		private User user;

		/// <summary>
		/// Set from outside through IsNew; Reject deletes the row when it is true.
		/// </summary>
		private bool isNew;
		private bool modified;
		private bool gesperrt = false;
		/// <summary>
		/// -1 means no user is recorded as having ended the period, and EndeUser then returns null.
		/// </summary>
		private int endeBearbeiterID = -1;
		/// <summary>
		/// Stays -1 until read from the row or set from MaxBuchungID when the period is closed.
		/// </summary>
		private int ltzBuchungID = -1;
		private ZephirDate datumPeriodenAbschluss;

		private int jahr;
		private int jahrID;
		private int monat;
		private int periodeID;
		private int periodeNr = 0;
		/// <summary>
		/// Loaded from the row, but the Quartal getter recomputes it from monat on every read, so
		/// Save writes the derived value.
		/// </summary>
		private int quartal;

		/// <summary>
		/// The BuchungsArt getter recomputes this field on every read, so a value given through the
		/// setter is replaced at the next get.
		/// </summary>
		private BuchungsArt buchungsArt;
		private BPStatus periodeStatus;
		private Jahresabschluss jahresabschluss;
		private GeschaeftsJahr geschäftsjahr;
		private string bezeichnung;

		/// <summary>
		/// Per-process caches filled lazily by GetAktBuchungsPeriode and GetFolgeBuchungsPeriode
		/// and shared by every instance; they are reset to null only where this class assigns null.
		/// </summary>
		private static BuchungPeriode staticAktPeriode;
		private static BuchungPeriode staticFolgePeriode;

		/// <summary>
		/// Loads the first row with the given status; Load throws ApplicationException when no row
		/// matches, which the closing methods catch when no previous period exists.
		/// </summary>
		public BuchungPeriode(User User, BPStatus Status)
		{
			this.user = User;
			this.dbConn = User.Datenbankverbindung;
			this.Load("SELECT * FROM buchungsperiode WHERE eStatus=" + Status.ID.ToString());
		}

		/// <summary>
		/// true selects the row with eStatus 1, false the row with eStatus 2.
		/// </summary>
		public BuchungPeriode(User User, bool Aktuell)
		{
			this.user = User;
			this.dbConn = User.Datenbankverbindung;
			this.Load("SELECT * FROM buchungsperiode WHERE eStatus=" + (Aktuell ? "1" : "2"));
		}

		public BuchungPeriode(User User, int PeriodeID)
		{
			this.user = User;
			this.dbConn = User.Datenbankverbindung;
			this.Load("SELECT * FROM buchungsperiode WHERE PeriodeID=" + PeriodeID.ToString());
		}

		public BuchungPeriode(User User, int Monat, int Jahr)
		{
			this.user = User;
			this.dbConn = User.Datenbankverbindung;
			this.Load("SELECT * FROM buchungsperiode WHERE Monat=" + Monat.ToString() + " AND Jahr=" + Jahr.ToString());
		}

		/// <summary>
		/// This constructor writes instead of loading: ErstePeriode inserts a period numbered 1
		/// with status Aktuell and then its follow-up row.
		/// </summary>
		public BuchungPeriode(User User, int Jahr1, int Monat1, int JahrID)
		{
			this.user = User;
			this.dbConn = User.Datenbankverbindung;
			periodeNr = 1;
			jahr = Jahr1;
			monat = Monat1;
			ErstePeriode(Jahr1, Monat1, JahrID);
		}

		public GeschaeftsJahr Geschäftsjahr
		{
			get
			{
				// When JahrID is not a valid ID, the getter returns whatever is cached, which is
				// null if no year was ever loaded.
				if (DatensatzToolkit.IsValidID(this.JahrID))
				{
					// Reloads when JahrID no longer matches the cached year, so a changed jahrID,
					// as in VorlJahresAbschluss, is picked up on the next read.
					if ((geschäftsjahr == null) || ((geschäftsjahr != null) && (this.JahrID != geschäftsjahr.ID)))
					{
						geschäftsjahr = new GeschaeftsJahr(this.user, JahrID);
					}
						
				}
				return geschäftsjahr;
			}
		}
		
		public User EndeUser
		{
			get
			{
				// Each read builds a new User object; callers should keep the result rather than
				// read the property repeatedly.
				if (endeBearbeiterID != -1)
				{
					return new User(this.user, endeBearbeiterID);
				}
				else
				{
					return null;
				}
			}
		}

		public IList EntsperrtePerioden
		{
			get
			{
				IList tmpList = new ArrayList();
				// Does not depend on this instance's period: it lists the IDs of all unlocked rows
				// whose eStatus is neither 1 nor 2. int.Parse throws if a returned value is not
				// numeric.
				foreach (String tmpValue in dbConn.getSingleColumn("select periodeID from buchungsperiode where bGesperrt = 0 and eStatus <> 1 and eStatus <> 2"))
				{
					tmpList.Add(int.Parse(tmpValue));
				}

				return tmpList;
			}
		}

		public BuchungsArt BuchungsArt
		{
			get
			{
				// Only for Aktuell and Folgeperiode does the lock change the result: locked gives
				// JahresabschlussErforderlich, unlocked gives alleBuchungen. Otherwise the year
				// closing decides. Example: a locked period with Vorläufig yields nurUmbuchung,
				// and with Endgültig yields keineBuchung.
				if (Gesperrt)
				{
					if ((PeriodeStatus == BPStatus.Aktuell) || (PeriodeStatus == BPStatus.Folgeperiode))
					{
						buchungsArt = global::FiBuModul.Buchungsperiode.BuchungsArt.JahresabschlussErforderlich;
					}
					else if (Jahresabschluss == Jahresabschluss.Endgültig)
					{
						buchungsArt = global::FiBuModul.Buchungsperiode.BuchungsArt.keineBuchung;
					}
					else if (Jahresabschluss == Jahresabschluss.Vorläufig)
					{
						buchungsArt = global::FiBuModul.Buchungsperiode.BuchungsArt.nurUmbuchung;
					}
					else
					{
						// Reached when the period is neither current nor follow-up and its year
						// closing is neither Endgültig nor Vorläufig.
						buchungsArt = global::FiBuModul.Buchungsperiode.BuchungsArt.UmsatzsteuerErfasst;
					}
				}
				else
				{
					if ((PeriodeStatus == BPStatus.Aktuell) || (PeriodeStatus == BPStatus.Folgeperiode))
					{
						buchungsArt = global::FiBuModul.Buchungsperiode.BuchungsArt.alleBuchungen;
					}
					else if (Jahresabschluss == Jahresabschluss.Endgültig)
					{
						buchungsArt = global::FiBuModul.Buchungsperiode.BuchungsArt.keineBuchung;
					}
					else if (Jahresabschluss == Jahresabschluss.Vorläufig)
					{
						buchungsArt = global::FiBuModul.Buchungsperiode.BuchungsArt.nurUmbuchung;
					}
					else
					{
						buchungsArt = global::FiBuModul.Buchungsperiode.BuchungsArt.UmsatzsteuerErfasst;
					}
				}
				return buchungsArt;
			}
			set
			{
				buchungsArt = value;
			}
		}

		public BPStatus PeriodeStatus
		{
			get { return periodeStatus; }
		}

		public Jahresabschluss Jahresabschluss
		{
			get { return jahresabschluss; }
		}

		public ZephirDate DatumPeriodenAbschluss
		{
			get { return datumPeriodenAbschluss; }
		}

		public bool Gesperrt
		{
			get { return gesperrt; }
			set { gesperrt = value; }
		}

		public bool IsNew
		{
			get { return isNew; }
			set { isNew = value; }
		}

		public bool Modified
		{
			get { return modified; }
			set { modified = value; }
		}

		public bool PeriodeBebucht
		{
			// True when the query yields a value, meaning at least one booking belongs to a
			// session of this period; bookings reach the period only through sitzung.PeriodeID.
			get { return (dbConn.getScalar("SELECT BuchungID FROM buchung bu, sitzung si WHERE si.SitzungID=bu.SitzungID AND si.PeriodeID=" + this.periodeID.ToString()) != null); }
		}

		/// <summary>
		/// Counts documents flagged bGebucht but not yet bVerbucht, across all users, whose
		/// dateAusgang falls in this period's month and year. The parameters are read for
		/// User.Current, not for this instance's user.
		/// </summary>
		public int BelegeAll
		{
			get
			{
				if (dbConn == null)
					return 0;
				// die Belege, die die Belegbuchung bucht: Rechnungen, Gutschriften und Proformarechnungen beider Seiten
				string query = "SELECT COUNT(*) FROM einkaufbeleg WHERE bVerbucht=0 AND bGebucht=1 AND BelegTyp IN("
					+ ((int)BelegTyp.Rechnung).ToString() + "," + ((int)BelegTyp.Eingangsrechnung).ToString() + ","
					+ ((int)BelegTyp.Gutschrift).ToString() + "," + ((int)BelegTyp.Lieferantengutschrift).ToString() + ","
					+ ((int)BelegTyp.Proformarechnung).ToString() + ","
					+ ((int)BelegTyp.EingangsProFormaRechnung).ToString()+")"
					+ " AND MONTH(dateAusgang)=" + this.Monat.ToString() + " AND YEAR(dateAusgang)=" + this.Jahr.ToString();
				// Without NullBelegeVerbuchen, documents whose total plus tax is zero are left
				// out. Example: 100 net with -100 tax sums to 0 and is not counted.
				if (!FiBuParameter.GetFibuParameter(User.Current).NullBelegeVerbuchen) query += " AND fpGesamtwert+fpSteuerBetrag<>0";
				return Convert.ToInt32(dbConn.getScalar(query));
			}
		}

		/// <summary>
		/// Same count as BelegeAll, restricted to documents whose BearbeiterID differs from this
		/// user's PersID, so it counts what other users still hold open.
		/// </summary>
		public int BelegeUsr
		{
			get
			{
				if (dbConn == null)
					return 0;
				string query = "SELECT COUNT(*) FROM einkaufbeleg WHERE bVerbucht=0 AND bGebucht=1 AND BearbeiterID<>" + user.PersID.ToString()
					+ " AND BelegTyp IN(" + ((int)BelegTyp.Rechnung).ToString() + "," + ((int)BelegTyp.Eingangsrechnung).ToString() + ","
					+ ((int)BelegTyp.Gutschrift).ToString() + "," + ((int)BelegTyp.Lieferantengutschrift).ToString() + ","
					+ ((int)BelegTyp.Proformarechnung).ToString() + ","
					+ ((int)BelegTyp.EingangsProFormaRechnung).ToString() + ")"
					+ " AND MONTH(dateAusgang)=" + this.Monat.ToString() + " AND YEAR(dateAusgang)=" + this.Jahr.ToString();
				if (!FiBuParameter.GetFibuParameter(User.Current).NullBelegeVerbuchen) query += " AND fpGesamtwert+fpSteuerBetrag<>0";
				return Convert.ToInt32(dbConn.getScalar(query));
			}
		}

		public int EndeBearbeiterID
		{
			get { return endeBearbeiterID; }
		}

		public int ID
		{
			get { return periodeID; }
		}

		public int Jahr
		{
			get { return jahr; }
		}

		public int JahrID
		{
			get { return jahrID; }
		}

		public int Kassenblätter
		{
			get
			{
				if (dbConn == null)
					return 0;
				// Counts each cash sheet once, even if several of its receipts are unposted; a
				// sheet counts if any receipt is unposted or the sheet itself is not closed.
				return Convert.ToInt32(dbConn.getScalar("SELECT COUNT(DISTINCT(kb.KassenblattID)) FROM kassenblatt kb JOIN kassenbeleg e ON kb.KassenblattID=e.KassenblattID WHERE (e.bVerbucht=0 OR kb.bAbgeschlossen=0) AND PeriodeID=" + this.periodeID.ToString()));
			}
		}

		public int KassenblätterUser
		{
			get
			{
				if (dbConn == null)
					return 0;
				// Same as Kassenblätter, but only sheets opened by a user other than this user's
				// ID.
				return Convert.ToInt32(dbConn.getScalar("SELECT COUNT(DISTINCT(kb.KassenblattID)) FROM kassenblatt kb JOIN kassenbeleg e ON kb.KassenblattID=e.KassenblattID WHERE (e.bVerbucht=0 OR kb.bAbgeschlossen=0) AND PeriodeID=" + this.periodeID.ToString()
					+ " AND GeoeffnetBearbeiterID<>" + this.user.ID.ToString()));
			}
		}

		public int LtzBuchungID
		{
			get { return ltzBuchungID; }
		}

		private int MaxBuchungID
		{
			get
			{
				// Highest booking ID in any session of this period; stored as LtzBuchungID when
				// the period is closed.
				object val = dbConn.getScalar("SELECT MAX(BuchungID) FROM buchung bu, sitzung si WHERE si.SitzungID=bu.SitzungID AND si.PeriodeID=" + this.periodeID.ToString());
				// A null result gives -1, the same value used when no last booking is recorded.
				if (val != null) return Convert.ToInt32(val);
				return -1;
			}
		}

		public int Monat
		{
			get { return monat; }
		}

		public int PeriodeNr
		{
			get { return periodeNr; }
			set { periodeNr = value; }
		}

		public int Quartal
		{
			get
			{
				// Save and ErstePeriode read this property, so an invalid month makes them throw
				// before anything is written.
				if ((monat < 1) || (monat > 12))
				{
					throw new ArgumentOutOfRangeException(Sprachtools.Translate("Der Monat zur Quartalsberechnung ist ungültig: {0}.", monat));
				}
				// Integer division maps months 1–3 to 1, 4–6 to 2, 7–9 to 3 and 10–12 to 4.
				// Example: month 5 gives (5-1)/3+1 = 1+1 = 2.
				quartal = (monat - 1) / 3 + 1;
				return quartal;
			}
		}

		public int SitzungenAll
		{
			get
			{
				if (dbConn == null)
					return 0;
                // Reads the count as text and converts it, so a non-numeric result throws.
                return Convert.ToInt32(dbConn.gettext("SELECT COUNT(SitzungID) FROM sitzung WHERE bAktiv=1 AND PeriodeID=" + this.periodeID.ToString()));
			}
		}

		public int SitzungenUsr
		{
			get
			{
				if (dbConn == null)
					return 0;
                // Excludes sessions started by this user's ID, leaving active sessions held by
                // others.
                return Convert.ToInt32(dbConn.gettext("SELECT COUNT(SitzungID) FROM sitzung WHERE bAktiv=1 AND PeriodeID=" + this.periodeID.ToString()
					+ " AND AnfangbearbeiterID<>" + this.user.ID.ToString()));
			}
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}

		public void Delete()
		{
			try
			{
                // Deletes by periodeID only. A constraint error means the row is still referenced
                // and becomes an ApplicationException with a translated message; other exceptions
                // pass through unchanged.
                dbConn.nonquery("DELETE FROM buchungsperiode WHERE PeriodeID=" + this.periodeID.ToString());
			}
			catch (ZephirConstraintException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode kann nicht gelöscht werden, da sie bereits verwendet wird."), ex);
			}
		}

		private void ErstePeriode(int Jahr1, int Monat1, int JahrID)
		{
			monat = Monat1;
			jahr = Jahr1;
			// Two-digit month, then year. Example: month 3, year 2024 gives "03/2024".
			bezeichnung = string.Format("{0:D2}/{1}", monat, jahr);
			periodeStatus = BPStatus.Aktuell;
			PeriodeNr= 1;
            // The returned ID is kept so later Save calls on this instance update the inserted
            // row; the JahrID argument goes only into the row.
            periodeID = dbConn.InsertValues_ID("buchungsperiode", new Parameter("JahrID", JahrID), new Parameter("Nummer", this.PeriodeNr), new Parameter("Jahr", jahr),
				new Parameter("Monat", monat), new Parameter("Quartal", Quartal), new Parameter("aBezeichnung", Bezeichnung), new Parameter("eStatus", PeriodeStatus),
				new Parameter("bGesperrt", false));
			// Runs after the insert because SetFolgePeriode acts only while periodeStatus is
			// Aktuell, which was set just above.
			SetFolgePeriode();
			// Clears the caches so the next GetAktBuchungsPeriode and GetFolgeBuchungsPeriode
			// calls load the rows just inserted.
			staticAktPeriode = null;
			staticFolgePeriode = null;
		}

		/// <summary>
		/// Reads only the first row of the query. isNew and modified are left unchanged, and the
		/// stored quartal is overwritten again whenever Quartal is read.
		/// </summary>
		public void Load(string Query)
        {
            using (IDataReaderEx tmpReader = dbConn.getResultReaderEx(Query))
            {
                //Result einlesen:
                if (!tmpReader.Read())
                {
                    throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode wurde nicht gefunden!"));
                }
                jahr = tmpReader.GetInt32("Jahr");
                monat = tmpReader.GetInt32("Monat");
                quartal = tmpReader.GetInt32("Quartal");
                periodeNr = tmpReader.GetInt32("Nummer");
                periodeID = tmpReader.GetInt32("PeriodeID");
                Bezeichnung = tmpReader.GetString("aBezeichnung");

                // Status and year closing are mapped from their stored IDs through GetByID, so
                // their IDs must exist there.
                periodeStatus = BPStatus.GetByID(tmpReader.GetInt32("eStatus"));
                jahresabschluss = Jahresabschluss.GetByID(tmpReader.GetInt32("eJahresabschluss"));
                datumPeriodenAbschluss = tmpReader.GetZephirDate("dateAbschluss");
                // The nullable columns go through GetNullsafeInt, whose result is then compared
                // against -1 by EndeUser.
                endeBearbeiterID = tmpReader.GetNullsafeInt("EndeBearbeiterID");
                ltzBuchungID = tmpReader.GetNullsafeInt("LtzBuchungID");
                gesperrt = tmpReader.GetBoolean("bGesperrt");
                jahrID = tmpReader.GetNullsafeInt("JahrID");
            }
		}

		/// <summary>
		/// Closes this period inside one transaction. A current period hands over the Aktuell
		/// status; any other period is only locked and stamped. Any failure rolls the transaction
		/// back and rethrows.
		/// </summary>
		public void PeriodeAbschliessen()
		{

			try
			{
				this.dbConn.BeginTransaction();
				// Totals and balances are loaded before the accounts are closed.
				FiBuModul.Sachkonto.SachKonto.SummenSaldenLaden();
				if (PeriodeStatus == BPStatus.Aktuell)
				{
					Sachkonto.SachKonto.PeriodenAbschluss(user, this);
					PersonKonto.PeriodenAbschluss(user.Datenbankverbindung);
					Kostenstelle.Kostenstelle.PeriodenAbschluss(user.Datenbankverbindung);
					// Demotes the existing previous period to Kein first, so that after this step
					// at most the period closed now carries Vorperiode. When none exists, the
					// constructor throws and the error is ignored.
					try
					{
						BuchungPeriode aktPeriodeBestimmen = new BuchungPeriode(User.Current, BPStatus.Vorperiode);
						aktPeriodeBestimmen.periodeStatus = BPStatus.Kein;
						aktPeriodeBestimmen.Save();
					}
					catch { }

					//jetztige Buchungsperiode als Vorperiode anlegen und sperren:
					BuchungPeriode neueVorperiode=new BuchungPeriode(User.Current, BPStatus.Aktuell);
					// The current period is loaded again as a separate object and changed there;
					// this instance keeps its old field values.
					neueVorperiode.gesperrt=true;
					neueVorperiode.periodeStatus=BPStatus.Vorperiode;
					neueVorperiode.datumPeriodenAbschluss=new ZephirDate(user.Datenbankverbindung.GetDate());
					neueVorperiode.endeBearbeiterID = user.UserID;
					// MaxBuchungID is read on this instance, which in this branch is the current
					// period being closed.
					neueVorperiode.ltzBuchungID=MaxBuchungID;
					neueVorperiode.Save();

					//Aktuelle Folgeperiode:
					BuchungPeriode aktuell = new BuchungPeriode(User.Current, BPStatus.Folgeperiode);
					// The follow-up has to be promoted and saved before SetFolgePeriode, which
					// does nothing unless the status is Aktuell.
					aktuell.periodeStatus = BPStatus.Aktuell;
					aktuell.Save();
					// Inserts a new follow-up after the promoted period, so one Aktuell and one
					// Folgeperiode row exist again.
					aktuell.SetFolgePeriode();
				}
				else
				{
					// For a period that is not current, balances are updated and the period is
					// locked and stamped; no status moves.
					Sachkonto.SachKonto.PeriodenUpdate(user, this);
					gesperrt=true;
					datumPeriodenAbschluss=new ZephirDate(user.Datenbankverbindung.GetDate());
					endeBearbeiterID = user.UserID;
					ltzBuchungID=MaxBuchungID;
					Save();
				}
				// Status values changed in the database, so the cached periods are dropped before
				// the commit.
				staticAktPeriode = null;
				staticFolgePeriode = null;
				this.dbConn.Commit();
			}
			catch (ApplicationException ex)
			{
				this.dbConn.Rollback();
				throw ex;
			}
			catch (Exception ex)
			{
				this.dbConn.Rollback();
				throw ex;
			}
		}

		public void PeriodeEntsperren()
		{
			// Leaves the period as it is when it is not locked, or when the BuchenEgalWannMöglich
			// parameter is off and the period allows no normal posting. Example: a locked Aktuell
			// period yields JahresabschlussErforderlich and stays locked unless that parameter is
			// set.
			if (!Gesperrt || (!global::FiBuModul.FiBuEinrichtung.FiBuParameter.BuchenEgalWannMöglich && ((BuchungsArt == global::FiBuModul.Buchungsperiode.BuchungsArt.JahresabschlussErforderlich) || (BuchungsArt == global::FiBuModul.Buchungsperiode.BuchungsArt.keineBuchung))))
			{
				return;
			}
			// Clears only the lock and saves at once; status and year closing stay as they are.
			gesperrt = false;
            Save();
		}

		public void Reject()
		{
			// A new row is deleted instead of reverted, so Delete's exception applies if the row
			// is already referenced.
			if (isNew)
			{
				Modified = false;
				Delete();
			}
			Modified = false;
		}

		public void Save()
		{
            // Updates the row by periodeID with all fields except eJahresabschluss, so a
            // year-closing value set by bulk update survives later Save calls.
            dbConn.UpdateValues("Buchungsperiode", "periodeID=" + periodeID.ToString(), new Parameter("aBezeichnung", Bezeichnung), new Parameter("Nummer", periodeNr), new Parameter("Jahr", jahr), new Parameter("JahrID", JahrID),
				new Parameter("Monat", monat), new Parameter("Quartal", Quartal), new Parameter("eStatus", this.PeriodeStatus), new Parameter("bGesperrt", Gesperrt),
				new Parameter("EndeBearbeiterID", DB_Connection.NullsafeInt(EndeBearbeiterID)), new Parameter("LtzBuchungID", DB_Connection.NullsafeInt(LtzBuchungID)), new Parameter("dateAbschluss", DatumPeriodenAbschluss));
		}

		public void SetFolgePeriode()
		{
			// Acts only for the current period; for any other status no row is inserted.
			if (this.PeriodeStatus == BPStatus.Aktuell)
			{
				FiBuParameter fp = FiBuParameter.GetFibuParameter(user);
				// Rolls December over into January of the next year. Example: 12/2024 gives
				// 01/2025; 11/2024 gives 12/2024.
				int folgeMonat = this.monat == 12 ? 1 : this.monat + 1;
				int folgeJahr = this.monat == 12 ? this.jahr + 1 : this.jahr;

				// Numbering restarts at 1 when the next month begins after the fiscal year end and
				// this period is unlocked. Example: year end 31.12.2024, this 12/2024 unlocked,
				// 1.1.2025 lies later, so the number is 1; from 11/2024 with number 11, 1.12.2024
				// is not later, so the number is 12.
				int folgeNr = (fp.DateEndeJahr < new DateTime(folgeJahr, folgeMonat, 1) && !this.gesperrt ? 1 : periodeNr + 1);
				// This local shadows the field: the new follow-up is inserted locked exactly when
				// it starts after the fiscal year end.
				bool gesperrt = fp.DateEndeJahr < new DateTime(folgeJahr, folgeMonat, 1);
				if ((folgeMonat < 1) || (folgeMonat > 12))
				{
					throw new ArgumentOutOfRangeException(Sprachtools.Translate("Der Folgemonat zur Quartalsberechnung ist ungültig: {0}.", folgeMonat));
				}
				int folgeQuartal = (folgeMonat - 1) / 3 + 1;
                // The row takes its JahrID from the current parameters, not from this period, and
                // the returned ID is not kept.
                dbConn.InsertValues_ID("buchungsperiode", new Parameter("JahrID", fp.JahrID), new Parameter("Nummer", folgeNr), new Parameter("Jahr", folgeJahr),
				new Parameter("Monat", folgeMonat), new Parameter("Quartal", folgeQuartal), new Parameter("aBezeichnung", string.Format("{0:D2}/{1}", folgeMonat, folgeJahr)),
				new Parameter("eStatus", BPStatus.Folgeperiode.ID), new Parameter("bGesperrt", gesperrt));
			}
		}

		public void SetModified()
		{
			modified = true;
		}

		/// <summary>
		/// Runs the provisional year closing only when this is the current period; for any other
		/// status nothing happens.
		/// </summary>
		public void VorlJahresAbschluss(FiBuParameter FibuParameter)
		{
			try
			{
				if (PeriodeStatus == BPStatus.Aktuell)
				{
                    // Balances are closed provisionally and updated for this period before any
                    // period changes status.
                    SachKonto.VorlJahresAbschluss(user);
					SachKonto.PeriodenUpdate(user, this);
                    PersonKonto.VorlJahresAbschluss(user.Datenbankverbindung);
                    Kostenstelle.Kostenstelle.VorlJahresAbschluss(user.Datenbankverbindung);
					// Demotes the old previous period; an ApplicationException, as thrown when
					// none exists, is ignored.
					try
					{
						BuchungPeriode aktPeriodeBestimmen = new BuchungPeriode(User.Current, BPStatus.Vorperiode);
						aktPeriodeBestimmen.periodeStatus = BPStatus.Kein;
						aktPeriodeBestimmen.Save();
					}
					catch (ApplicationException)
					{
					}

                    // The current period becomes the last month of the previous year, locked and
                    // stamped with the closing time, the ending user and the last booking ID of
                    // this instance's period.
                    BuchungPeriode aktuell = new BuchungPeriode(User.Current, BPStatus.Aktuell);
					aktuell.gesperrt = true;
					aktuell.periodeStatus = BPStatus.LtzMonVorjahr;
					aktuell.datumPeriodenAbschluss = new ZephirDate(user.Datenbankverbindung.GetDate());
					aktuell.endeBearbeiterID = user.UserID;
					aktuell.ltzBuchungID = MaxBuchungID;
					aktuell.Save();

					// The follow-up becomes the current period and is unlocked so posting can
					// continue.
					BuchungPeriode folge = new BuchungPeriode(User.Current, BPStatus.Folgeperiode);
					folge.gesperrt = false;
					folge.periodeStatus = BPStatus.Aktuell;
					folge.Save();

					// This marks the business year's periods as provisionally closed and locked,
					// and resets their status to Kein. The WHERE compares year and month together
					// as Jahr*100+Monat. Example: 07/2023 to 06/2024 gives 202307 to 202406.
					dbConn.UpdateValues("Buchungsperiode", " (Jahr*100+Monat) BETWEEN " + (FibuParameter.DateBeginnJahr.Year * 100 + FibuParameter.DateBeginnJahr.Month).ToString() + " AND " + (FibuParameter.DateEndeJahr.Year * 100 + FibuParameter.DateEndeJahr.Month).ToString(),
						new Parameter("eStatus", BPStatus.Kein.ID),
						new Parameter("bGesperrt", true), 
                        new Parameter("eJahresabschluss", Jahresabschluss.Vorläufig));
					// Saved again because the bulk update above set eStatus to Kein in the year's
					// range; if aktuell lies in that range, this restores LtzMonVorjahr, while
					// eJahresabschluss keeps Vorläufig since Save does not write it.
					aktuell.Save();
					// Moves the parameters to a new year starting the day after the old end.
					// Example: end 31.12.2024 gives start 01.01.2025.
					FiBuParameter.VorlJahresAbschluss(user, FibuParameter.DateEndeJahr.AddDays(1));
					// The parameters are read again after that call so the promoted period gets
					// the year ID they now report.
					folge.jahrID = FiBuParameter.GetFibuParameter(user).JahrID;
					folge.Save();
    				// folge now has status Aktuell, so this inserts the follow-up for the new
    				// year.
    				folge.SetFolgePeriode();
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
		/// Loads the current period once per process using User.Current and keeps it until a method
		/// of this class resets the cache.
		/// </summary>
		public static BuchungPeriode GetAktBuchungsPeriode()
		{
			if (staticAktPeriode == null)
			{
				staticAktPeriode = new BuchungPeriode(User.Current, BPStatus.Aktuell);
			}
			return staticAktPeriode;
		}

		/// <summary>
		/// Same caching as GetAktBuchungsPeriode, for the follow-up period.
		/// </summary>
		public static BuchungPeriode GetFolgeBuchungsPeriode()
		{
			if (staticFolgePeriode == null)
			{
				staticFolgePeriode = new BuchungPeriode(User.Current, BPStatus.Folgeperiode);
			}
			return staticFolgePeriode;
		}

		/// <summary>
		/// Unlike the provisional closing, this leaves eStatus untouched and works on the given
		/// connection. Example: 01.01.2024 to 31.12.2024 gives the range 202401 to 202412; a year
		/// from 07/2023 includes 202312 because that number lies between its bounds.
		/// </summary>
		public static void JahresAbschluss(DB_Connection DBConn, GeschaeftsJahr Jahr)
		{
			// This finally locks all periods of the business year and marks them closed for good.
			// Year and month are compared together as Jahr*100+Monat, as in the provisional closing.
			DBConn.UpdateValues("buchungsperiode", " (Jahr*100+Monat) BETWEEN " + (Jahr.DateBeginn.Year * 100 + Jahr.DateBeginn.Month).ToString() + " AND " + (Jahr.DateEnde.Year * 100 + Jahr.DateEnde.Month).ToString(),
			new Parameter("eJahresabschluss", Jahresabschluss.Endgültig), new Parameter("bGesperrt", true));
		}

		/// <summary>
		/// Builds a label of short month names for the Index-th interval of a billing interval,
		/// joining first and last month with "-". An index outside an interval's cases or an
		/// unmatched interval returns "".
		/// </summary>
		public static string Monatsintervallausgabe(Abrechnungsintervall Intervall, int Index)
		{
            string ret = "";
            if (Intervall.ID == Abrechnungsintervall.Monatliche.ID)
            {
                switch (Index)
                {
                    case 1:
                        ret = WindowsControlLibrary.Belege.MonatKurz.Januar.Bezeichnung;
                        break;
                    case 2:
                        ret = WindowsControlLibrary.Belege.MonatKurz.Februar.Bezeichnung;
                        break;
                    case 3:
                        ret = WindowsControlLibrary.Belege.MonatKurz.März.Bezeichnung;
                        break;
                    case 4:
                        ret = WindowsControlLibrary.Belege.MonatKurz.April.Bezeichnung;
                        break;
                    case 5:
                        ret = WindowsControlLibrary.Belege.MonatKurz.Mai.Bezeichnung;
                        break;
                    case 6:
                        ret = WindowsControlLibrary.Belege.MonatKurz.Juni.Bezeichnung;
                        break;
                    case 7:
                        ret = WindowsControlLibrary.Belege.MonatKurz.Juli.Bezeichnung;
                        break;
                    case 8:
                        ret = WindowsControlLibrary.Belege.MonatKurz.August.Bezeichnung;
                        break;
                    case 9:
                        ret = WindowsControlLibrary.Belege.MonatKurz.September.Bezeichnung;
                        break;
                    case 10:
                        ret = WindowsControlLibrary.Belege.MonatKurz.Oktober.Bezeichnung;
                        break;
                    case 11:
                        ret = WindowsControlLibrary.Belege.MonatKurz.November.Bezeichnung;
                        break;
                    case 12:
                        ret = WindowsControlLibrary.Belege.MonatKurz.Dezember.Bezeichnung;
                        break;
                }
            }
            // Two-monthly: Index 1 to 6, each pair of months. Example: Index 3 gives the labels of
            // May and June joined by "-".
            if (Intervall.ID == Abrechnungsintervall.Zweimonatlich.ID)
            {
                switch (Index)
                {
                    case 1:
                        ret = WindowsControlLibrary.Belege.MonatKurz.Januar.Bezeichnung + "-"
                            + WindowsControlLibrary.Belege.MonatKurz.Februar.Bezeichnung;
                        break;
                    case 2:
                        ret = WindowsControlLibrary.Belege.MonatKurz.März.Bezeichnung + "-"
                            + WindowsControlLibrary.Belege.MonatKurz.April.Bezeichnung;
                        break;
                    case 3:
                        ret = WindowsControlLibrary.Belege.MonatKurz.Mai.Bezeichnung + "-"
                            + WindowsControlLibrary.Belege.MonatKurz.Juni.Bezeichnung;
                        break;
                    case 4:
                        ret = WindowsControlLibrary.Belege.MonatKurz.Juli.Bezeichnung + "-"
                            + WindowsControlLibrary.Belege.MonatKurz.August.Bezeichnung;
                        break;
                    case 5:
                        ret = WindowsControlLibrary.Belege.MonatKurz.September.Bezeichnung + "-"
                            + WindowsControlLibrary.Belege.MonatKurz.Oktober.Bezeichnung;
                        break;
                    case 6:
                        ret = WindowsControlLibrary.Belege.MonatKurz.November.Bezeichnung + "-"
                            + WindowsControlLibrary.Belege.MonatKurz.Dezember.Bezeichnung;
                        break;
                }

            }
            // Four-monthly: Index 1 to 3, each covering four months.
            if (Intervall.ID == Abrechnungsintervall.Viermonatlich.ID)
            {
                switch (Index)
                {
                    case 1:
                        ret = WindowsControlLibrary.Belege.MonatKurz.Januar.Bezeichnung + "-"
                            + WindowsControlLibrary.Belege.MonatKurz.April.Bezeichnung;
                        break;
                    case 2:
                        ret = WindowsControlLibrary.Belege.MonatKurz.Mai.Bezeichnung + "-"
                            + WindowsControlLibrary.Belege.MonatKurz.August.Bezeichnung;
                        break;
                    case 3:
                        ret = WindowsControlLibrary.Belege.MonatKurz.September.Bezeichnung + "-"
                            + WindowsControlLibrary.Belege.MonatKurz.Dezember.Bezeichnung;
                        break;
                }

            }
            // Quarterly: Index 1 to 4. Example: Index 2 gives the labels of April and June joined
            // by "-".
            if (Intervall.ID == Abrechnungsintervall.Vierteljährliche.ID)
            {
                switch (Index)
                {
                    case 1:
                        ret = WindowsControlLibrary.Belege.MonatKurz.Januar.Bezeichnung + "-"
                            + WindowsControlLibrary.Belege.MonatKurz.März.Bezeichnung;
                        break;
                    case 2:
                        ret = WindowsControlLibrary.Belege.MonatKurz.April.Bezeichnung + "-"
                            + WindowsControlLibrary.Belege.MonatKurz.Juni.Bezeichnung;
                        break;
                    case 3:
                        ret = WindowsControlLibrary.Belege.MonatKurz.Juli.Bezeichnung + "-"
                            + WindowsControlLibrary.Belege.MonatKurz.September.Bezeichnung;
                        break;
                    case 4:
                        ret = WindowsControlLibrary.Belege.MonatKurz.Oktober.Bezeichnung + "-"
                            + WindowsControlLibrary.Belege.MonatKurz.Dezember.Bezeichnung;
                        break;
                }

            }
            // Yearly: the given Index is ignored and the label spans January to December.
            if (Intervall.ID == Abrechnungsintervall.Jährliche.ID)
            {
				//Die Zeit des alten "Geschäftsjahres" als Jahr 1 bezeichnen
                Index = 1;
                if (Index == 1)
                {
                    ret = WindowsControlLibrary.Belege.MonatKurz.Januar.Bezeichnung + "-"
                        + WindowsControlLibrary.Belege.MonatKurz.Dezember.Bezeichnung;
                }
            }
			return ret;
		}
	}
}
