/*
 * Represents one cash book as a database-backed record. It reads and writes its own "kassenbuch"
 * row and answers status questions through live SQL counts over its cash sheets (kassenblatt),
 * cash receipts (kassenbeleg) and sessions. Changes go through a DataRowLocker edit mode.
 * QueryEditmode reloads the row before editing. Save, Ausrechnen_Kassenbuch, WiederÖffnen and
 * Abschließen write columns straight to the row. Creating an instance with only a User inserts a
 * row immediately, so an unwanted new book must be removed with Reject or Delete. Reading
 * VorlageBeleg, which Save also does, can create and save a template receipt.
 */
using BuchungModul;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.Sachkonto;
using WaWi.Belege.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Dal;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using Fenvito.Dal.Schema;
using Belege = WaWi.Belege.Base.Belege;

namespace ReWeModul.Kassenbuch
{
	/// <summary>
	///     Die Klasse für Kassenbuch
	/// </summary>
	public class Kassenbuch : ILockableDatensatz
	{
		private bool abgeschlossen;

		private int abgeschlossenUserID;
		private decimal anfangsbestand;
		private string bezeichnung;
		private decimal old_anfangsbestand;
		private User user;
		private bool deleted;
		private DB_Connection dbConn;
		/// <summary>
		/// Row lock for this book's row, built from ID, so it can only be created once kassenbuchID
		/// is known.
		/// </summary>
		public DataRowLocker rowVersionInfo;
		private decimal ausgabenBetrag;
		private FiBuModul.Base.KontoArt gegenkontoArt;
		private int gegenkontoID;
		private int geoeffnetUserID;
		private decimal einnahmenBetrag;
		private bool isNew;
		private int jahrID;
		private int kassenbuchID;
		private int kontoID;
		private decimal endbestand;
		private string kontoNr;
		/// <summary>
		/// Filled and replaced by each call to Kassenblätter; nothing else reads it.
		/// </summary>
		private List<Kassenblatt> einträge = new List<Kassenblatt>();
		/// <summary>
		/// Holds the book number as a string; the Nummer property parses it to int.
		/// </summary>
		private LaufendeNummer nummer;
		private FiBuModul.Base.IKontoInterface gegenkonto;
		private FiBuModul.Base.IKontoInterface sachkonto;
		private EinnahmeAusgabeTyp einnahmeAusgabeTyp;
		private decimal maxbestand;
		private decimal minbestand;
		private bool modified;
		private ZephirDate dateAbgeschlossen;
		private ZephirDate dateEroeffnet;
		private WaWi.Belege.Base.BelegBase vorlageBeleg;
		private int vorlageBelegID;
		

		/// <summary>
		/// Inserts the row at once, so ID is valid immediately and the book exists in the database
		/// before Save is called.
		/// </summary>
		public Kassenbuch( User User )
		{
			user = User;
			isNew = true;
			dbConn = user.Datenbankverbindung;
			geoeffnetUserID = user.UserID;
			abgeschlossenUserID = 0;
			BuchungPeriode aktPeriode = BuchungPeriode.GetAktBuchungsPeriode();
			dateEroeffnet = new ZephirDate( dbConn.GetDateTime() );
			einnahmeAusgabeTyp = EinnahmeAusgabeTyp.Einnahme;
			abgeschlossen = false;
			jahrID = aktPeriode.JahrID;
			// The running number is drawn over the whole kassenbuch table, since the filter " 1=1"
			// matches every row.
			nummer = new LaufendeNummer( dbConn, false, "kassenbuch", "Nummer", " 1=1", false );
			kassenbuchID =
				dbConn.InsertValues_ID( "Kassenbuch",
				                        new Parameter( "GeoeffnetUserID", User ),
				                        new Parameter( "dateEroeffnet", dateEroeffnet ),
				                        new Parameter( "bAbgeschlossen", abgeschlossen ),
				                        new Parameter( "JahrID", jahrID ),
				                        new Parameter( "Nummer", nummer )
				);
			// Must follow the insert, because the locker is keyed on the ID just returned.
			rowVersionInfo = CreateDataRowLocker();
		}


		public Kassenbuch( User User, int KassenbuchID )
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			kassenbuchID = KassenbuchID;
			// Load throws ZephirRecordNotFoundException if the row is missing or the user is not
			// allowed to see it.
			Load();
			rowVersionInfo = CreateDataRowLocker();
		}

		public User GeoeffnetBearbeiter
		{
			get
			{
				if (!DatensatzToolkit.IsValidID(geoeffnetUserID)) return null;
				return new User(user, geoeffnetUserID);
			}
		}


		public IKontoInterface GegenKonto
		{
			get
			{
				// Built lazily and only when both the ID and the account type are present; a book
				// whose type was read as null stays without a counter-account.
				if (gegenkonto == null
				    && DatensatzToolkit.IsValidID(gegenkontoID)
				    && gegenkontoArt != null)
				{
					gegenkonto = KontoFactory.CreateKonto(gegenkontoID, gegenkontoArt);
				}
				return gegenkonto;
			}
			set
			{
				// Keeps ID and account type in step with the object, so Save writes a consistent
				// pair, or 0 and null when cleared.
				gegenkonto = value;
				if (gegenkonto != null) {
					gegenkontoID = gegenkonto.ID;
					gegenkontoArt = gegenkonto.KontoArt;
				} else {
					gegenkontoID = 0;
					gegenkontoArt = null;
				}
			}
		}


		public IKontoInterface Sachkonto
		{
			get
			{
				// Also refreshes kontoNr as a side effect, using the translated "S " prefix
				// followed by the account number.
				if (sachkonto == null && DatensatzToolkit.IsValidID(kontoID))
				{
					sachkonto = new SachKonto(kontoID);
					kontoNr = Sprachtools.TranslateDom(Domain.Fibu, "S ") + sachkonto.KontoNr.ToString();
				}
				return sachkonto;
			}
			set
			{
				sachkonto = value;
				if (sachkonto == null)
				{
					kontoID = 0;
					kontoNr = "";
				} else
				{
					kontoID = sachkonto.ID;
					kontoNr = Sprachtools.TranslateDom(Domain.Fibu, "S ") + sachkonto.KontoNr.ToString();
				}
			}
		}


		public User AbgeschlossenBearbeiter
		{
			get
			{
				if (!DatensatzToolkit.IsValidID(abgeschlossenUserID)) return null;
				return new User(user, abgeschlossenUserID);
			}
		}

		public ZephirDate DateAbgeschlossen
		{
			get { return dateAbgeschlossen; }
		}

		public ZephirDate DateEroeffnet
		{
			get { return dateEroeffnet; }
		}

		public EinnahmeAusgabeTyp EinnahmeAusgabeTyp
		{
			get { return einnahmeAusgabeTyp; }
		    set { einnahmeAusgabeTyp = value; }
		}
		
		public BelegBase VorlageBeleg
		{
			get
			{
				// A missing or disposed template is reloaded by ID when one was stored. Otherwise
				// a new one is created and saved, so reading this property can write to the
				// database.
				if (vorlageBeleg == null || vorlageBeleg.IsDisposed)
					if (DatensatzToolkit.IsValidID(vorlageBelegID))
						VorlageWaWiBelegLaden();
					else
						VorlageWaWiBelegErstellen();
				// The flag is set on every access, including on a template that was just loaded.
				vorlageBeleg.IstKassenbeleg = true;
				return vorlageBeleg;
			}
		}


		public bool Abgeschlossen
		{
			get { return abgeschlossen; }
			set { abgeschlossen = value; }
		}

		/// <summary>
		/// Queried on each access. It is true when at least one receipt on one of this book's
		/// sheets has bAbgeschlossen=1.
		/// </summary>
		public bool AbgeschlosseneBelege
		{
			get
			{
				return Convert.ToInt32(
					dbConn.getScalar("SELECT COUNT(*) FROM kassenbeleg k LEFT JOIN kassenblatt kb ON kb.KassenblattID=k.KassenblattID WHERE bAbgeschlossen=1 AND KassenbuchID=" +
					                 ID)) > 0;
			}
		}

		/// <summary>
		/// True when no receipt on this book's sheets has bVerbucht=0. It is also true when the
		/// book has no receipts at all.
		/// </summary>
		public bool AlleBelegeVerbucht
		{
			get
			{
				return
					Convert.ToInt32(
						dbConn.getScalar("SELECT COUNT(*) FROM kassenbeleg bl JOIN kassenblatt kb ON kb.KassenblattID=bl.KassenblattID WHERE bl.bVerbucht=0 AND kb.KassenbuchID=" +
						                 kassenbuchID)) == 0;
			}
		}

		public bool Deleted
		{
			get { return deleted; }
		}

		public bool Editiermodus
		{
			get { return rowVersionInfo.Editiermodus; }
		}

		public bool IsNew
		{
			get { return isNew; }
		}

		/// <summary>
		/// True only when every sheet of the book is both booked and closed. A book with no sheets
		/// also yields true.
		/// </summary>
		public bool KassenblätterAbgeschlossen
		{
			get
			{
				return
					Convert.ToInt32(
						dbConn.getScalar("SELECT COUNT(*) FROM kassenblatt  WHERE (bVerbucht=0 OR bAbgeschlossen=0) AND KassenbuchID=" +
						                 kassenbuchID)) == 0;
			}
		}

		public bool Modified
		{
			get { return modified; }
		}

		/// <summary>
		/// Counts sessions with eStapelKennzeichen=0 that reach this book through buchung,
		/// kassenbeleg and kassenblatt. Any match makes this false.
		/// </summary>
		public bool SitzungenAbgeschlossen
		{
			get
			{
				return Convert.ToInt32(
					dbConn.getScalar(
						"SELECT COUNT(*) FROM sitzung s LEFT JOIN buchung b ON s.SitzungID=b.SitzungID LEFT JOIN Kassenbeleg k ON b.KassenbelegID=k.KassenbelegID JOIN Kassenblatt kb ON kb.KassenblattID=k.KassenblattID WHERE eStapelKennzeichen=0 AND kb.KassenbuchID=" +
						kassenbuchID)) == 0;
			}
		}

		public bool VorlageBelegErzeugt
		{
			get { return DatensatzToolkit.IsValidID(vorlageBelegID); }
		}


		public decimal Anfangsbestand
		{
			get { return anfangsbestand; }
			set { anfangsbestand = value; }
		}

		public decimal AusgabenBetrag
		{
			get { return ausgabenBetrag; }
		}

		public decimal EinnahmenBetrag
		{
			get { return einnahmenBetrag; }
		}

		public decimal Endbestand
		{
			get { return endbestand; }
			set { endbestand = value; }
		}

		public decimal MaxBestand
		{
			get { return maxbestand; }
			set { maxbestand = value; }
		}

		public decimal MinBestand
		{
			get { return minbestand; }
			set { minbestand = value; }
		}

		public int AnzahlBelege
		{
			get
			{
				return
					Convert.ToInt32(
						dbConn.getScalar("SELECT COUNT(*) FROM kassenbeleg bl JOIN kassenblatt kb ON kb.KassenblattID=bl.KassenblattID WHERE kb.KassenbuchID=" +
						                 kassenbuchID));
			}
		}

		public int ID
		{
			get { return kassenbuchID; }
		}

		public int JahrID
		{
			get { return jahrID; }
			set { jahrID = value; }
		}

		public int Nummer
		{
			// int.Parse throws if the stored number is not purely numeric.
			get { return int.Parse(nummer.Nummer); }
			set { nummer.Nummer = value.ToString(); }
		}

		public string AnfangsbestandSoll
		{
			get
			{
				// Looks up the end balance of the nearest earlier book (highest lower ID) on the
				// same account.
				object nsVal =
					dbConn.getScalar("SELECT fpEndbestand FROM kassenbuch WHERE KassenbuchID<" + kassenbuchID + " AND KontoID=" +
					                 kontoID + " ORDER BY KassenbuchID DESC LIMIT 1");
				// An empty string means either that no earlier book exists or that the balances
				// agree. For example, a start of 100 against a previous end of 90 returns the
				// warning text with both values.
				if (nsVal == null) return "";
				decimal besTmp = Convert.ToDecimal(nsVal);
				if (besTmp == anfangsbestand) return "";
				return Sprachtools.Translate("Der Anfangsbestand ({0}) stimmt nicht mit dem Endbestand des vorherigen Kassenbuches ({1}) überein!\n",
				                             new object[]
				                             	{
				                             		anfangsbestand, besTmp
				                             	});
			}
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}


		public int AnzahlKassenblätter()
		{
			return
				Convert.ToInt32(
					user.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM kassenblatt WHERE KassenbuchID=" + ID));
		}

		/// <summary>
		/// Recomputes the totals from all receipts of all sheets and persists them. It returns the
		/// new end balance.
		/// </summary>
		public decimal Ausrechnen_Kassenbuch()
		{
			bool bEditWasByMe = false;
			try
			{
				// Edit mode is acquired only when not already held, and released again only in
				// that case. QueryEditmode also reloads the fields from the database before the
				// sums are taken.
				if (!Editiermodus)
				{
					QueryEditmode();
					bEditWasByMe = true;
				}
				using (IDataReaderEx reader =
					dbConn.getResultReaderEx(
						"SELECT SUM(bg.fpEinnahmen) AS Einnahmen,SUM(bg.fpAusgaben) AS Ausgaben FROM kassenbuch bu JOIN kassenblatt bl ON bu.KassenbuchID=bl.KassenbuchID JOIN kassenbeleg bg ON bl.KassenblattID=bg.KassenblattID WHERE bu.KassenbuchID=" +
						kassenbuchID + " GROUP BY bu.KassenbuchID"))
				{
					// With no receipts the join yields no group, so both totals fall back to 0.
					if (reader.Read())
					{
						einnahmenBetrag = reader.GetDecimal("Einnahmen");
						ausgabenBetrag = reader.GetDecimal("Ausgaben");
					} else
					{
						einnahmenBetrag = 0;
						ausgabenBetrag = 0;
					}
				}
				// Example: start 100, income 30, expenses 20 gives an end balance of 110.
				endbestand = anfangsbestand + einnahmenBetrag - ausgabenBetrag;

				dbConn.UpdateValues("kassenbuch", "KassenbuchID=" + kassenbuchID,
				                    new Parameter("fpEinnahme_Betrag", einnahmenBetrag),
				                    new Parameter("fpAusgabe_Betrag", ausgabenBetrag),
				                    new Parameter("fpEndbestand", endbestand)
				);
				rowVersionInfo.Modify();

				if (bEditWasByMe) LeaveEditmode();
			} catch (ApplicationException ax)
			{
				throw ax;
			}
			return endbestand;
		}

		/// <summary>
		/// Replays the receipts by number and checks that the running balance never drops below
		/// zero.
		/// </summary>
		public bool BeständePrüfen()
		{
			int maxNr = Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM Kassenbeleg k LEFT JOIN kassenblatt kb ON kb.KassenblattID=k.KassenblattID WHERE KassenbuchID=" + kassenbuchID));
			// The loop bound is the receipt count, so it assumes the receipt numbers run 1..n
			// within this book. With no receipts the loop is skipped and the result is true.
			for (int i = 1; i <= maxNr; i++)
			{
				object nsVal = dbConn.getScalar( "SELECT SUM(fpEinnahmen)-SUM(fpAusgaben) FROM kassenbeleg bl LEFT JOIN kassenblatt kb on bl.KassenblattID=kb.KassenblattID WHERE kb.KassenbuchID=" + kassenbuchID + " AND bl.Nummer<=" + i);
				decimal val = nsVal != null ? Convert.ToDecimal(nsVal) : 0;
				// Example: start 100, receipt 1 +50, receipt 2 -200. At i=2 the value is -150, the
				// balance is -50, and the result is false.
				if ((anfangsbestand+ val) < 0) return false;
			}
			return true;
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(user, "kassenbuch", "KassenbuchID", ID);
		}

		public void Delete()
		{
			try
			{
				// Refuses to delete books that are already deleted or closed, and books that hold
				// closed receipts, before any lock is taken.
				if (Deleted)
				{
					throw new ApplicationException(Sprachtools.Translate("Das Kassenbuch ist bereits gelöscht!"));
				}
				if (abgeschlossen)
				{
					throw new ApplicationException(Sprachtools.Translate("Das Kassenbuch ist bereits geschlossen. Buchungen sind bereits abgeschlossen\nund können nicht mehr gelöscht werden!"));
				}
				if (AbgeschlosseneBelege)
				{
					throw new ApplicationException(Sprachtools.Translate("Das Kassenbuch enthält bereits abgeschlossene Kassenbelege\nund kann nicht mehr gelöscht werden!"));
				}
				QueryEditmode();
				//Kassenbuchuser löschen
				foreach (Kassenbuchuser kbu in GetKBUser())
				{
					kbu.Delete();
				}
				//Löschen und Nummern übernehmen
				int iNr = Nummer;
				// iMax is the count of all cash books before the delete, not the highest number in
				// use.
				int iMax = int.Parse(dbConn.gettext("SELECT COUNT(*) FROM kassenbuch"));

				// Deleting a book that is not last closes the gap. Example: with iNr=3 and iMax=5,
				// the row is deleted, then number 4 becomes 3 and 5 becomes 4, in ascending order
				// so no two rows share a number.
				if (iNr != iMax && iMax > 1)
				{
					dbConn.nonquery("DELETE FROM kassenbuch WHERE KassenbuchID=" + kassenbuchID);
					//alle anderen Nummern nach unten rücken
					for (int i = iNr + 1; i <= iMax; i++)
					{
						int iTmp = i - 1;
						dbConn.UpdateValues("kassenbuch", "Nummer=" + i,
						                    new Parameter("Nummer", iTmp));
					}
				} else
				{
					dbConn.nonquery("DELETE FROM kassenbuch WHERE KassenbuchID=" + kassenbuchID);
				}

				deleted = true;
			} catch (ApplicationException ax)
			{
				// A constraint violation on delete is reported as existing receipts; all other
				// errors are rethrown.
				if (ax is ZephirConstraintException)
				{
					throw new ApplicationException( Sprachtools.Translate("Das Kassenbuch kann nicht gelöscht werden, da Kassenbelege vorhanden sind."));
				}
				throw ax;
			}
		}

		/// <summary>
		/// COUNT(KassenbelegID) skips NULLs, so sheets without receipts add nothing.
		/// </summary>
		private int EinträgeCount()
		{
			return
				Convert.ToInt32(
					dbConn.getScalar("SELECT COUNT(KassenbelegID) FROM kassenbuch k LEFT JOIN kassenblatt kb ON k.KassenbuchID=kb.KassenbuchID LEFT JOIN kassenbeleg e ON kb.KassenblattID=e.KassenblattID WHERE kb.KassenbuchID=" +
					                 ID));
		}

		/// <summary>
		/// Returns the newest (highest ID) sheet of this book that matches the dateVerbucht filter
		/// and was opened by the current global user. It returns null if none exists.
		/// </summary>
		public Kassenblatt GetAktuelleSitzung()
		{
			KassenblattTable tKassenblatt = Tables.Kassenblatt;

			SelectQuery query = new SelectQuery();
			query.Select(tKassenblatt.KassenblattID)
				.From(tKassenblatt)
				.Where(
				tKassenblatt.dateVerbucht == "0001-01-01" & tKassenblatt.GeoeffnetBearbeiterID == User.Current.ID & tKassenblatt.KassenbuchID == ID)
				.OrderBy(tKassenblatt.KassenblattID, DatabaseLibrary.Dal.SortOrder.Descending);

			// This method reads through User.Current's connection, not the book's own user.
			object val = User.Current.Datenbankverbindung.getScalar(query.QueryString);
			if (val != null)
				return new Kassenblatt(User.Current, Convert.ToInt32(val));
			return null;
		}

		/// <summary>
		/// Relies on GetKassenblattID returning 0 for "not found".
		/// </summary>
		public Kassenblatt GetKassenblatt(int PeriodenID)
		{
			int iKassenblattID = GetKassenblattID(PeriodenID);

			if (iKassenblattID != 0)
				return new Kassenblatt(user, iKassenblattID);
			return null;
		}

		/// <summary>
		/// Like GetAktuelleSitzung, but also restricted to one period. Convert.ToInt32 turns a null
		/// scalar into 0, which is the not-found value.
		/// </summary>
		public int GetKassenblattID(int PeriodenID)
		{
			KassenblattTable tKassenblatt = Tables.Kassenblatt;

			SelectQuery query = new SelectQuery();
			query.Select(tKassenblatt.KassenblattID)
				.From(tKassenblatt)
				.Where(
				tKassenblatt.dateVerbucht == "0001-01-01" & tKassenblatt.GeoeffnetBearbeiterID == User.Current.ID & tKassenblatt.KassenbuchID == ID &
				tKassenblatt.PeriodeID == PeriodenID)
				.OrderBy(tKassenblatt.KassenblattID, DatabaseLibrary.Dal.SortOrder.Descending);

			return Convert.ToInt32(user.Datenbankverbindung.getScalar(query.QueryString));
		}

		public List<Kassenbuchuser> GetKBUser()
		{
			List<Kassenbuchuser> list = new List<Kassenbuchuser>();
			// One Kassenbuchuser object is loaded per assignment row, so the cost grows with the
			// number of assigned users.
			foreach (int kbid in dbConn.getSingleColumn_Int32("SELECT KassenbuchuserID FROM kassenbuchuser WHERE KassenbuchID=" + kassenbuchID))
			{
				list.Add(new Kassenbuchuser(user, kbid));
			}
			return list;
		}

		public bool IsKBUser(User User)
		{
			if (User == null) return false;
			// Holders of either role code, whether through granted rights or read permission,
			// count as book users without being assigned. Everyone else must appear in the
			// assignment list.
			if (Rechte2String("49", User) != "" || User.RolePermission("49", RoleAccess.Read) ||
				Rechte2String("2A", User) != "" || User.RolePermission("2A", RoleAccess.Read)
				) return true;
			foreach (Kassenbuchuser kbuser in GetKBUser())
			{
				if (kbuser.KBUser.ID == User.ID) return true;
			}
			return false;
		}

		public List<Kassenblatt> Kassenblätter()
		{
			// Each call rebuilds the list from the database, ordered by sheet number, and the list
			// it returns is the field itself.
			einträge = new List<Kassenblatt>();
			foreach (int id in user.Datenbankverbindung.getSingleColumn_Int32("SELECT KassenblattID FROM kassenblatt WHERE KassenbuchID=" + ID + " ORDER BY NUMMER"))
			{
				Kassenblatt eintrag = new Kassenblatt(user, id);
				einträge.Add(eintrag);
			}
			return einträge;
		}


		public void LeaveEditmode()
		{
			// A null check allows calls before the locker exists.
			if (rowVersionInfo != null) {
				rowVersionInfo.LeaveEditmode();
			}
		}

		private void Load()
		{
			//Daten aus DB laden
			string SQLCmdText = "SELECT kb.* FROM kassenbuch kb";
			string SQLCmd_Where = " WHERE kb.KassenbuchID=" + kassenbuchID;

			// Users with ID 2 or lower, and users with write permission for role "49", load any
			// book. Everyone else must be assigned through kassenbuchuser.
			int hisID = user.UserID;
			if (hisID > 2 && !user.RolePermission("49", RoleAccess.Write))
			{
				SQLCmdText = SQLCmdText + " JOIN kassenbuchuser kbu ON kb.KassenbuchID=kbu.KassenbuchID";
				SQLCmd_Where = SQLCmd_Where + " AND kbu.UserID=" + hisID;
			}

			// GROUP BY collapses duplicate rows that the join could produce.
			using (IDataReaderEx reader = dbConn.getResultReaderEx(SQLCmdText + SQLCmd_Where + " GROUP BY kb.KassenbuchID"))
			{
				if (!reader.Read())
				{
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Kein Kassenbuch gefunden!"));
				}
				nummer = new LaufendeNummer(reader["Nummer"].ToString());
				bezeichnung = reader.GetString("aBezeichnung");
				anfangsbestand = reader.GetDecimal("fpAnfangsbestand");
				einnahmenBetrag = reader.GetDecimal("fpEinnahme_Betrag");
				ausgabenBetrag = reader.GetDecimal("fpAusgabe_Betrag");
				endbestand = reader.GetDecimal("fpEndbestand");
				minbestand = reader.GetDecimal("fpMinbestand");
				maxbestand = reader.GetDecimal("fpMaxbestand");
				geoeffnetUserID = reader.GetNullsafeInt("GeoeffnetUserID");
				abgeschlossenUserID = reader.GetNullsafeInt("AbgeschlossenUserID");

				abgeschlossen = reader.GetBoolean("bAbgeschlossen");
				dateEroeffnet = reader.GetZephirDate("dateEroeffnet");
				dateAbgeschlossen = reader.GetZephirDate("dateAbgeschlossen");
				kontoID = reader.GetNullsafeInt("KontoID");
				gegenkontoID = reader.GetNullsafeInt("gegenkontoID");
				// A book without counter-account has no counter-account type (NULL, read as 0).
				gegenkontoArt = FiBuModul.Base.KontoArt.GetByID(reader.GetNullsafeInt("eGegenkontoTyp"));
				einnahmeAusgabeTyp = EinnahmeAusgabeTyp.GetByID(reader.GetInt32("eEinnahmeAusgabeTyp"));
				jahrID = reader.GetNullsafeInt("JahrID");
				vorlageBelegID = reader.GetNullsafeInt("VorlageBelegID");
				// Snapshot of the start balance as loaded; Save refreshes it.
				old_anfangsbestand = anfangsbestand;
			}
		}


		public bool QueryEditmode()
		{
			try
			{
				// A successful lock reloads every field, so any unsaved in-memory changes are
				// overwritten by the stored values.
				if (rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				return false;
			} catch (EditmodeFailedException efe)
			{
				// A lock held by someone else is turned into a message that names that user.
				throw new ApplicationException(Sprachtools.Translate("Das Kassenbuch kann nicht bearbeitet werden, da es bereits von {0} bearbeitet wird.", new object[] { efe.User.VollName }));
			}
		}

		public void Reject()
		{
			// A new book already has a row from the constructor, so rejecting it deletes that row.
			// Delete can throw, in which case modified is already false.
			if (isNew)
			{
				modified = false;
				Delete();
			}
			modified = false;
		}

		/// <summary>
		///     Die Funktion void Save() dient zum Speichern von einem Kassenbuch in die Datenbank
		/// </summary>
		void IDatensatz.Save()
		{
		}

		/// <summary>
		///     Die Funktion void Save() dient zum Speichern von einem Kassenbuch in die Datenbank
		/// </summary>
		public bool Save()
		{
			// Only one open book per account is allowed. For an existing book its own row is
			// excluded from the count.
			if (kontoID != 0)
			{
				//Abgleich ist die Kasse schon bearbeitet
				string strSql =
					"SELECT COUNT(*) FROM kassenbuch WHERE bAbgeschlossen=0 AND KontoID=" + kontoID;
				if (!isNew) strSql = strSql + " AND KassenbuchID<>" + kassenbuchID;

				if (Convert.ToInt32(dbConn.getScalar(strSql)) > 0)
				{
					// The conflict is reported with a message box and a false result, not by
					// throwing.
					MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow,
									Sprachtools.Translate("Es existiert bereits offenes Kassenbuch mit diesem Sachkonto.\nWählen Sie bitte ein anderes Sachkonto."),
									Sprachtools.S_Hinweis,
									MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}

			try
			{
				// Writes every editable field. Passing VorlageBeleg means a template receipt is
				// loaded or created as part of saving.
				dbConn.UpdateValues("kassenbuch", "KassenbuchID=" + kassenbuchID,
				                    new Parameter("aBezeichnung", bezeichnung),
				                    new Parameter("Nummer", Nummer),
				                    new Parameter("fpAnfangsbestand", anfangsbestand),
				                    new Parameter("fpEinnahme_Betrag", einnahmenBetrag),
				                    new Parameter("fpAusgabe_Betrag", ausgabenBetrag),
				                    new Parameter("fpEndbestand", endbestand),
				                    new Parameter("fpMinbestand", minbestand),
				                    new Parameter("fpMaxbestand", maxbestand),
				                    new Parameter("JahrID", DB_Connection.NullsafeInt(jahrID)),
									new Parameter("KontoID", DB_Connection.NullsafeInt(kontoID)),
				                    new Parameter("GegenkontoID", DB_Connection.NullsafeInt(gegenkontoID)),
				                    new Parameter("eGegenkontoTyp", gegenkontoArt),
				                    new Parameter("eEinnahmeAusgabeTyp", einnahmeAusgabeTyp),
									new Parameter("GeoeffnetUserID", GeoeffnetBearbeiter),
                                    new Parameter("VorlageBelegID",VorlageBeleg)
				);
				rowVersionInfo.Modify();
				isNew = false;
				modified = false;
				old_anfangsbestand = anfangsbestand;
				return true;
			} catch (ZephirDuplicateEntryException )
			{
				// A duplicate key is reported as a numbering error.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten."));
			} catch (Exception ex)
			{
				throw ex;
			}
		}
		
		public void SetModified()
		{
			modified = true;
		}

		private void VorlageWaWiBelegErstellen()
		{
			// Starts as a dummy so that the catch block can call Rollback even if BeginTransaction
			// itself fails.
			IDbTransaction transaction = DummyTransaction.Instance;

			try
			{
				// The template is saved, released from edit mode and its ID taken inside one
				// transaction. Any failure rolls back and rethrows.
				transaction = dbConn.BeginTransaction();
				vorlageBeleg = Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.KassenbelegVorlage);
				vorlageBeleg.Save();
				vorlageBeleg.LeaveEditmode();
				vorlageBelegID = DatensatzToolkit.GetNullSafeID(vorlageBeleg);
				transaction.Commit();
			} catch
			{
				transaction.Rollback();
				throw;
			}
		}

		private void VorlageWaWiBelegLaden()
		{
			vorlageBeleg = BelegController.BelegLaden(vorlageBelegID);
		}

		public bool WiederÖffnen()
		{
			try
			{
				// The lock is requested only when not held. The book's closing fields are then
				// cleared both in memory and in the row.
				if (!rowVersionInfo.Editiermodus)
				{
					QueryEditmode();
				}
				abgeschlossen = false;
				dateAbgeschlossen = null;
				abgeschlossenUserID = 0;

				user.Datenbankverbindung.UpdateValues("kassenbuch", "KassenbuchID=" + kassenbuchID,
				                                      new Parameter("AbgeschlossenUserID",null),
				                                      new Parameter("dateAbgeschlossen",null),
				                                      new Parameter("bAbgeschlossen",false)
				);
				rowVersionInfo.Modify();
				modified = false;
				return true;
			} catch (EditmodeFailedException)
			{
				return false;
			}
		}

		/// <summary>
		/// Marks the given book as closed by the given user at the database server time. No lock is
		/// taken and Modify is not called here.
		/// </summary>
		public static void Abschließen(User User, Kassenbuch AktKassenbuch)
		{
			try
			{
				AktKassenbuch.abgeschlossen = true;
				AktKassenbuch.abgeschlossenUserID = User.UserID;
				AktKassenbuch.dateAbgeschlossen = new ZephirDate( User.Datenbankverbindung.GetDateTime());

				User.Datenbankverbindung.UpdateValues("kassenbuch", "KassenbuchID=" + AktKassenbuch.ID,
				                                      new Parameter("bAbgeschlossen", AktKassenbuch.abgeschlossen),
				                                      new Parameter("AbgeschlossenUserID", User.UserID),
				                                      new Parameter("dateAbgeschlossen", AktKassenbuch.dateAbgeschlossen)
				);
			} catch (ApplicationException)
			{
				// Both failure paths call Rollback on the connection before rethrowing.
				User.Datenbankverbindung.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Schließen aufgetreten."));
			} catch (Exception ex)
			{
				User.Datenbankverbindung.Rollback();
				throw ex;
			}
		}

		public static List<int> AlleOffenenKassenbuchenIDs(User User)
		{
			// Only books opened by this user are returned.
			return User.Datenbankverbindung.getSingleColumn_Int32("SELECT KassenbuchID FROM kassenbuch WHERE bAbgeschlossen=0 AND GeoeffnetUserID = " + User.UserID);
		}

		public static Kassenbuch KassenbuchLaden(User User, int Nummer)
		{
			// Looks the book up by its number rather than its ID.
			object nsVal = User.Datenbankverbindung.getScalar("SELECT KassenbuchID FROM kassenbuch WHERE Nummer=" + Nummer);
			if (nsVal != null) 
				return new Kassenbuch(User, Convert.ToInt32(nsVal));
			// With no match the ID -1 reaches Load, which throws when its query returns no row.
			return new Kassenbuch(User, -1);
		}

		public static string Rechte2String(string Rolle, User User)
		{
			// An empty role code or a null user yields an empty string, which callers such as
			// IsKBUser read as "no rights".
			if (Rolle != "" && User != null)
				return Roles.Format_Granted(User.RoleByte(Rolle));
			return "";
		}
	}
}
