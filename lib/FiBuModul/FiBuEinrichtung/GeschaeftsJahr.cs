using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using FiBuModul.Base;

namespace FiBuModul.FiBuEinrichtung
{
	/// <summary>
	/// Ein Geschäftsjahr der Finanzbuchhaltung (Tabelle geschaeftsjahr): Beginn und Ende, Rumpfjahr,
	/// Stand des Jahresabschlusses (Kein / Vorläufig / Endgültig) und Jahrtyp (Aktuell, Vorjahr, Vorvorjahr).
	/// Die Buchungsperioden eines Jahres tragen dessen JahrID.
	/// </summary>
	public class GeschaeftsJahr
	{
		private User user;
		private DB_Connection dbConn;

		private int jahrID = -1;
		private DateTime dateBeginn;
		private DateTime dateEnde;
		private bool rumpfJahr;
		private Jahresabschluss jahresabschluss = Jahresabschluss.Kein;
		private JahrTyp jahrTyp = JahrTyp.Aktuell;
		private ZephirDate dateAbschluss = new ZephirDate();
		private int abschlussBearbeiterID = -1;
		private int ltzBuchungID = -1;

		/// <summary>
		/// Lädt das Geschäftsjahr mit der JahrID.
		/// </summary>
		public GeschaeftsJahr(User User, int JahrID)
		{
			this.user = User;
			this.dbConn = User.Datenbankverbindung;
			this.Load("SELECT * FROM geschaeftsjahr WHERE JahrID=?", new Parameter("JahrID", JahrID));
		}

		/// <summary>
		/// Lädt das jüngste Geschäftsjahr mit dem Abschlussstand; gibt es keines, wird eine ApplicationException geworfen.
		/// </summary>
		public GeschaeftsJahr(User User, Jahresabschluss Abschluss)
		{
			this.user = User;
			this.dbConn = User.Datenbankverbindung;
			this.Load("SELECT * FROM geschaeftsjahr WHERE eJahresabschluss=? ORDER BY dateBeginn DESC LIMIT 1", new Parameter("eJahresabschluss", Abschluss.ID));
		}

		/// <summary>
		/// Legt ein neues (aktuelles) Geschäftsjahr an, das am DateBeginn beginnt und ein Jahr dauert.
		/// </summary>
		public GeschaeftsJahr(User User, DateTime DateBeginn)
		{
			this.user = User;
			this.dbConn = User.Datenbankverbindung;
			this.dateBeginn = DateBeginn.Date;
			this.dateEnde = this.dateBeginn.AddYears(1).AddDays(-1);
			this.jahrID = this.dbConn.InsertValues_ID("geschaeftsjahr",
				new Parameter("dateBeginn", this.dateBeginn),
				new Parameter("dateEnde", this.dateEnde),
				new Parameter("bRumpfJahr", this.rumpfJahr),
				new Parameter("eJahresabschluss", this.jahresabschluss.ID),
				new Parameter("eJahrTyp", this.jahrTyp.ID));
		}

		private void Load(string Query, params Parameter[] Parms)
		{
			using (IDataReaderEx rd = this.dbConn.getResultReaderEx(Query, Parms))
			{
				if (!rd.Read())
					throw new ApplicationException(Sprachtools.Translate("Das Geschäftsjahr wurde nicht gefunden!"));
				this.jahrID = rd.GetInt32("JahrID");
				this.dateBeginn = rd.GetZephirDate("dateBeginn").Date;
				this.dateEnde = rd.GetZephirDate("dateEnde").Date;
				this.rumpfJahr = rd.GetBoolean("bRumpfJahr");
				this.jahresabschluss = Jahresabschluss.GetByID(rd.GetNullsafeInt("eJahresabschluss"));
				this.jahrTyp = JahrTyp.GetByID(rd.GetNullsafeInt("eJahrTyp"));
				this.dateAbschluss = rd.GetZephirDate("dateAbschluss");
				this.abschlussBearbeiterID = rd.IsDBNull(rd.GetOrdinal("AbschlussBearbeiterID")) ? -1 : rd.GetInt32("AbschlussBearbeiterID");
				this.ltzBuchungID = rd.IsDBNull(rd.GetOrdinal("LtzBuchungID")) ? -1 : rd.GetInt32("LtzBuchungID");
			}
		}

		/// <summary>
		/// Schreibt Beginn, Ende, Rumpfjahr, Abschlussstand, Jahrtyp und die Abschlussdaten zurück.
		/// </summary>
		public void Save()
		{
			this.dbConn.UpdateValues("geschaeftsjahr", "JahrID=" + this.jahrID.ToString(),
				new Parameter("dateBeginn", this.dateBeginn),
				new Parameter("dateEnde", this.dateEnde),
				new Parameter("bRumpfJahr", this.rumpfJahr),
				new Parameter("eJahresabschluss", this.jahresabschluss.ID),
				new Parameter("eJahrTyp", this.jahrTyp.ID),
				new Parameter("dateAbschluss", this.dateAbschluss == null || this.dateAbschluss.IsNull ? null : (object)this.dateAbschluss.Date),
				new Parameter("AbschlussBearbeiterID", DB_Connection.NullsafeInt(this.abschlussBearbeiterID)),
				new Parameter("LtzBuchungID", DB_Connection.NullsafeInt(this.ltzBuchungID)));
		}

		/// <summary>
		/// Endgültiger Jahresabschluss eines vorläufig abgeschlossenen Jahres: das Jahr wird endgültig, alle seine
		/// Buchungsperioden werden endgültig abgeschlossen und gesperrt. false, wenn das Jahr nicht vorläufig abgeschlossen ist.
		/// </summary>
		public bool JahresAbschluss()
		{
			if (this.jahresabschluss != Jahresabschluss.Vorläufig)
				return false;
			this.dbConn.BeginTransaction();
			try
			{
				this.jahresabschluss = Jahresabschluss.Endgültig;
				this.dateAbschluss = new ZephirDate(this.dbConn.GetDate());
				this.abschlussBearbeiterID = this.user.UserID;
				this.Save();
				this.dbConn.UpdateValues("buchungsperiode", "JahrID=" + this.jahrID.ToString(),
					new Parameter("eJahresabschluss", Jahresabschluss.Endgültig.ID), new Parameter("bGesperrt", true));
				this.dbConn.Commit();
				return true;
			}
			catch
			{
				this.dbConn.Rollback();
				this.jahresabschluss = Jahresabschluss.Vorläufig;
				throw;
			}
		}

		public int ID
		{
			get { return this.jahrID; }
		}

		public int JahrID
		{
			get { return this.jahrID; }
		}

		public DateTime DateBeginn
		{
			get { return this.dateBeginn; }
			set { this.dateBeginn = value; }
		}

		public DateTime DateEnde
		{
			get { return this.dateEnde; }
			set { this.dateEnde = value; }
		}

		public bool RumpfJahr
		{
			get { return this.rumpfJahr; }
			set { this.rumpfJahr = value; }
		}

		public Jahresabschluss Jahresabschluss
		{
			get { return this.jahresabschluss; }
			set { this.jahresabschluss = value; }
		}

		public JahrTyp JahrTyp
		{
			get { return this.jahrTyp; }
			set { this.jahrTyp = value; }
		}

		public ZephirDate DateAbschluss
		{
			get { return this.dateAbschluss; }
			set { this.dateAbschluss = value; }
		}

		public int AbschlussBearbeiterID
		{
			get { return this.abschlussBearbeiterID; }
			set { this.abschlussBearbeiterID = value; }
		}

		public int LtzBuchungID
		{
			get { return this.ltzBuchungID; }
			set { this.ltzBuchungID = value; }
		}

		/// <summary>
		/// Die erste Buchungsperiode des Jahres (-1 wenn es keine gibt).
		/// </summary>
		public int ErstePeriodeID
		{
			get { return this.IntScalar("SELECT MIN(PeriodeID) FROM buchungsperiode WHERE JahrID=?"); }
		}

		/// <summary>
		/// Die letzte Buchungsperiode des Jahres (-1 wenn es keine gibt).
		/// </summary>
		public int LetztePeriodeID
		{
			get { return this.IntScalar("SELECT MAX(PeriodeID) FROM buchungsperiode WHERE JahrID=?"); }
		}

		/// <summary>
		/// Abgeschlossene, ungebuchte Belege, die die Belegbuchung bucht (Rechnungen, Gutschriften und Proformarechnungen beider Seiten), mit Ausgangsdatum im Jahr.
		/// </summary>
		public int BelegeAll
		{
			get { return this.UngebuchteBelege(false); }
		}

		/// <summary>
		/// Wie BelegeAll, aber nur die Belege anderer Bearbeiter.
		/// </summary>
		public int BelegeUsr
		{
			get { return this.UngebuchteBelege(true); }
		}

		/// <summary>
		/// Offene Buchungssitzungen in den Perioden des Jahres.
		/// </summary>
		public int SitzungenAll
		{
			get { return this.Anzahl("SELECT COUNT(s.SitzungID) FROM sitzung s JOIN buchungsperiode bp ON bp.PeriodeID=s.PeriodeID WHERE s.bAktiv=1 AND bp.JahrID=?"); }
		}

		/// <summary>
		/// Offene Buchungssitzungen anderer Benutzer in den Perioden des Jahres.
		/// </summary>
		public int SitzungenUsr
		{
			get
			{
				return this.Anzahl("SELECT COUNT(s.SitzungID) FROM sitzung s JOIN buchungsperiode bp ON bp.PeriodeID=s.PeriodeID WHERE s.bAktiv=1 AND bp.JahrID=? AND s.AnfangbearbeiterID<>?",
					new Parameter("AnfangbearbeiterID", this.user.ID));
			}
		}

		/// <summary>
		/// Offene (nicht abgeschlossene oder nicht verbuchte) Kassenblätter in den Perioden des Jahres.
		/// </summary>
		public int Kassenblätter
		{
			get
			{
				return this.Anzahl("SELECT COUNT(DISTINCT(kb.KassenblattID)) FROM kassenblatt kb JOIN kassenbeleg e ON kb.KassenblattID=e.KassenblattID "
					+ "JOIN buchungsperiode bp ON bp.PeriodeID=kb.PeriodeID WHERE (e.bVerbucht=0 OR kb.bAbgeschlossen=0) AND bp.JahrID=?");
			}
		}

		public int ZahlungenAll { get { return this.Anzahl("SELECT COUNT(z.ZahlungID) FROM zahlung z JOIN geschaeftsjahr gj ON z.dateFaellig BETWEEN gj.dateBeginn AND gj.dateEnde WHERE z.bVerbucht=0 AND gj.JahrID=?"); } }

		private int UngebuchteBelege(bool NurAndere)
		{
			if (this.dbConn == null)
				return 0;
			string query = "SELECT COUNT(*) FROM einkaufbeleg WHERE bVerbucht=0 AND bGebucht=1 AND BelegTyp IN("
				+ ((int)WindowsControlLibrary.Belege.BelegTyp.Rechnung).ToString() + "," + ((int)WindowsControlLibrary.Belege.BelegTyp.Eingangsrechnung).ToString() + ","
				+ ((int)WindowsControlLibrary.Belege.BelegTyp.Gutschrift).ToString() + "," + ((int)WindowsControlLibrary.Belege.BelegTyp.Lieferantengutschrift).ToString() + ","
				+ ((int)WindowsControlLibrary.Belege.BelegTyp.Proformarechnung).ToString() + ","
				+ ((int)WindowsControlLibrary.Belege.BelegTyp.EingangsProFormaRechnung).ToString() + ")"
				+ " AND dateAusgang BETWEEN ? AND ?";
			// Belege ohne Wert werden nur gezählt, wenn sie laut FiBu-Parametern verbucht werden.
			object nullBelege = this.dbConn.getScalar("SELECT bNullBelegeVerbuchen FROM fibuparameter ORDER BY FiBuParameterID LIMIT 1");
			if (nullBelege == null || !Convert.ToBoolean(nullBelege))
				query += " AND fpGesamtwert+fpSteuerBetrag<>0";
			if (NurAndere)
				query += " AND BearbeiterID<>" + this.user.PersID.ToString();
			return Convert.ToInt32(this.dbConn.getScalar(query, new Parameter("dateBeginn", this.dateBeginn), new Parameter("dateEnde", this.dateEnde)));
		}

		private int Anzahl(string Query, params Parameter[] Weitere)
		{
			if (this.dbConn == null)
				return 0;
			Parameter[] parms = new Parameter[Weitere.Length + 1];
			parms[0] = new Parameter("JahrID", this.jahrID);
			Weitere.CopyTo(parms, 1);
			object val = this.dbConn.getScalar(Query, parms);
			return val == null ? 0 : Convert.ToInt32(val);
		}

		private int IntScalar(string Query)
		{
			object val = this.dbConn.getScalar(Query, new Parameter("JahrID", this.jahrID));
			return val == null ? -1 : Convert.ToInt32(val);
		}

		/// <summary>
		/// Die höchste BuchungID des aktuellen Geschäftsjahres (laut FiBu-Parametern), -1 wenn es keine Buchung gibt.
		/// </summary>
		public static int MaxBuchungID(User User)
		{
			object val = User.Datenbankverbindung.getScalar("SELECT MAX(bu.BuchungID) FROM buchung bu JOIN sitzung si ON si.SitzungID=bu.SitzungID "
				+ "JOIN buchungsperiode bp ON bp.PeriodeID=si.PeriodeID WHERE bp.JahrID=(SELECT GeschaeftsJahrID FROM fibuparameter ORDER BY FiBuParameterID LIMIT 1)");
			return val == null ? -1 : Convert.ToInt32(val);
		}

		/// <summary>
		/// Die JahrID des Vorjahres (Jahrtyp Vorjahr), -1 wenn es keines gibt.
		/// </summary>
		public static int VorGeschaeftsJahrID(User User)
		{
			object val = User.Datenbankverbindung.getScalar("SELECT JahrID FROM geschaeftsjahr WHERE eJahrTyp=? ORDER BY dateBeginn DESC LIMIT 1",
				new Parameter("eJahrTyp", JahrTyp.Vorjahr.ID));
			return val == null ? -1 : Convert.ToInt32(val);
		}

		/// <summary>
		/// Der Abschlussstand des Geschäftsjahres mit der JahrID.
		/// </summary>
		public static Jahresabschluss GetJahrStatus(int JahrID)
		{
			object val = User.Current.Datenbankverbindung.getScalar("SELECT eJahresabschluss FROM geschaeftsjahr WHERE JahrID=?", new Parameter("JahrID", JahrID));
			return val == null ? Jahresabschluss.Kein : Jahresabschluss.GetByID(Convert.ToInt32(val));
		}

		public override string ToString()
		{
			return this.dateBeginn.ToShortDateString() + " - " + this.dateEnde.ToShortDateString();
		}
	}
}
