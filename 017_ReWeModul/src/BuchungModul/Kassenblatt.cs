/*
 * Represents one cash sheet of a cash book for one booking period, stored as a row of table
 * Kassenblatt. The constructors either insert a new row or load an existing one, and both then
 * create a DataRowLocker that edit locking relies on. The balances follow Anfangsbestand +
 * Einnahmen − Ausgaben and are recomputed from the sheet's Kassenbeleg rows. BelegInKasseBuchen
 * takes the lock, converts a document into a cash receipt, adds a Kassenbeleg, saves, recomputes
 * sheet and book totals, and releases the lock in a finally block. Verbuchen and Abschließen write
 * their status columns directly, apart from Save.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using BelegeModul;
using WindowsControlLibrary.Globalization;
using FiBuModul;
using System.Data.SqlClient;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.LaufendeNummern;
using DatabaseLibrary.Base;
using Stammdaten;

namespace BuchungModul
{
	/// <summary> 
	/// Objektklasse Kassenblatt
	/// </summary>
	public class Kassenblatt : DatabaseLibrary.Base.ILockableDatensatz
	{
		//Member 
		private DB_Connection dbConn;
		private User user;
		/// <summary>
		/// Row lock for this sheet. Both constructors create it last, because it needs the row ID.
		/// </summary>
		private DataRowLocker rowVersionInfo;
		/// <summary>
		/// Filled anew on every call of Kassenbelege().
		/// </summary>
		IList kassenbelege = new ArrayList();
		/// <summary>
		/// isNew is true from the inserting constructor until the first Save. deleted is set only
		/// by Delete and blocks a second Delete.
		/// </summary>
		private bool isNew, modified, deleted;
		
		private int kassenblattID, periodeID;
		private decimal anfangsbestand, einnahmenBetrag, ausgabenBetrag, endbestand;
		private int geoeffnetBearbeiterID, verbuchtBearbeiterID;
		private string bezeichnung, kommentar;
		/// <summary>
		/// Running number held as text. The Nummer property parses it, so int.Parse throws if the
		/// text is not numeric.
		/// </summary>
		private LaufendeNummer nummer;
		private ZephirDate dateEroeffnet, dateVerbucht;

		/// <summary>
		/// kontoID and kontoNr mirror sachkonto, and kontoNr is kept in the form "S " + account
		/// number.
		/// </summary>
		private int kontoID;
		private string kontoNr;
		private IKontoInterface sachkonto;
		private BuchungPeriode buchPeriode;
		private Kassenbuch kassenbuch;
		/// <summary>
		/// Set by Load. The Kassenbuch property builds the cash book from this ID on first access.
		/// </summary>
		private int kassenbuchID;
		private bool verbucht;
		private bool abgeschlossen;

		// Konstruktoren
		//Neues Objekt anlegen
		public Kassenblatt(User user, Kassenbuch kassenbuch)
		{
			// Existing sheets of this cash book for the current and the following period decide
			// which period the new sheet gets.
			Kassenblatt aktKassenblatt = kassenbuch.GetKassenblatt(BuchungPeriode.GetAktBuchungsPeriode().ID);
			Kassenblatt folgeKassenblatt = kassenbuch.GetKassenblatt(BuchungPeriode.GetFolgeBuchungsPeriode().ID);

			// With both periods taken the constructor throws before any row is inserted.
			if (aktKassenblatt != null && folgeKassenblatt != null)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Für die aktuelle Periode sowie die Folgeperiode existiert jeweils schon ein Kassenblatt."));
			}
			// With exactly one period taken, the user is told and the free period is used. With
			// neither taken, the current period is used.
			if (aktKassenblatt != null && folgeKassenblatt == null)
			{
				MessageBox.Show(Sprachtools.Translate("Für die aktuelle Periode existiert bereits ein Kassenblatt. " +
					"Ein neues Kassenblatt lässt sich nur für die Folgeperiode anlegen."), "Existierende Kassenblätter");
				BuchPeriode = BuchungPeriode.GetFolgeBuchungsPeriode();
			}
			else if (aktKassenblatt == null && folgeKassenblatt != null)
			{
				MessageBox.Show(Sprachtools.Translate("Für die Folgeperiode existiert bereits ein Kassenblatt. " +
					"Ein neues Kassenblatt lässt sich nur für die aktuelle Periode anlegen."), "Existierende Kassenblätter");
				BuchPeriode = BuchungPeriode.GetAktBuchungsPeriode();
			}
			else
			{
				BuchPeriode = BuchungPeriode.GetAktBuchungsPeriode();
			}

			this.user = user;
			isNew = true;
			dbConn = user.Datenbankverbindung;
			geoeffnetBearbeiterID = user.UserID;
			verbuchtBearbeiterID = 0;
			dateEroeffnet = new ZephirDate(dbConn.GetDateTime());
			this.kassenbuch = kassenbuch;
			Sachkonto = this.kassenbuch.Sachkonto;
			// The new sheet starts at the book's current end balance and, having no receipts yet,
			// ends there too. For example, a book at 250.00 gives Anfangsbestand = Endbestand =
			// 250.00, held in memory until Save.
			Anfangsbestand = kassenbuch.Endbestand;
			Endbestand = Anfangsbestand;
			verbucht = false;
			// The running number is created for column Nummer of table Kassenblatt with the filter
			// " 1=1", which matches every row.
			nummer = new LaufendeNummer(dbConn, false, "Kassenblatt", "Nummer", " 1=1");
			// Only the opener, opening date, posting flag, book, period and number are inserted.
			// Amounts, texts and the account reach the row only through a later Save.
			kassenblattID = dbConn.InsertValues_ID("Kassenblatt", new Parameter("GeoeffnetBearbeiterID", user),
				new Parameter("dateEroeffnet", dateEroeffnet), 
				new Parameter("bVerbucht", verbucht), 
				new Parameter("KassenbuchID", kassenbuch), 
				new Parameter("PeriodeID", BuchPeriode), 
				new Parameter("Nummer", nummer));
			rowVersionInfo = CreateDataRowLocker();
		}
		
		//Bestehendes Objekt laden
		public Kassenblatt(User user, int id)
		{
			// Load throws ZephirRecordNotFoundException when no row has this ID, so no locker is
			// created in that case.
			this.user = user;
			dbConn = user.Datenbankverbindung;
			kassenblattID = id;
			Load();
			rowVersionInfo = CreateDataRowLocker();
		}

		//Allgemeine Properties
		public int ID
		{
			get { return kassenblattID; }
		}

		public int PeriodeID
		{
			get { return periodeID; }
			set { periodeID = value; }
		}

		public BuchungPeriode BuchPeriode
		{
			get 
			{
				// While periodeID passes IsValidID, each get builds a fresh BuchungPeriode with
				// User.Current, replacing whatever the setter stored.
				if (DatensatzToolkit.IsValidID(periodeID))
				{
					buchPeriode = new BuchungPeriode(User.Current, periodeID);
				}
				return buchPeriode;
			}
			set 
			{
				buchPeriode = value;
				// Keeps periodeID in step with the object. Null gives 0.
				periodeID = (buchPeriode != null) ? buchPeriode.ID : 0;
			}
		}

		public int Nummer
		{
			get { return int.Parse(nummer.Nummer); }
			set { nummer.Nummer = value.ToString(); }
		}

		public Kassenbuch Kassenbuch
		{
			get 
			{ 
				// Lazy load, done once and then cached.
				if (kassenbuch == null && DatensatzToolkit.IsValidID(kassenbuchID))
				{
					kassenbuch = new Kassenbuch(user, kassenbuchID);
				}
				return kassenbuch; 
			}
		}

		public User GeoeffnetBearbeiter
		{
			get 
			{ 
				// Each call constructs a new User object from the stored ID. An invalid ID gives
				// null.
				if (DatensatzToolkit.IsValidID(geoeffnetBearbeiterID))
				{
					return new User(user, geoeffnetBearbeiterID);
				}
				return null;
			}
		}

		public IKontoInterface Sachkonto
		{
			get
			{
				// Builds the account on first access and refreshes kontoNr with it.
				if (sachkonto == null && DatensatzToolkit.IsValidID(kontoID))
				{
					sachkonto = new SachKonto(kontoID);
					kontoNr = "S " + sachkonto.KontoNr;
				}

				return sachkonto;
			}
			set
			{
				// For example, an account numbered 1000 gives kontoID = its ID and kontoNr "S
				// 1000". Null resets them to 0 and "".
				sachkonto = value;
				if (sachkonto != null)
				{
					kontoID = sachkonto.ID;
					kontoNr = "S " + sachkonto.KontoNr;
				}
				else
				{
					kontoID = 0;
					kontoNr = "";
				}
			}
		}

		public User VerbuchtBearbeiter
		{
			get 
			{
				if (DatensatzToolkit.IsValidID(verbuchtBearbeiterID))
				{
					return new User(user, verbuchtBearbeiterID);
				}
				return null;
			}
		}

		public int VerbuchtBearbeiterID
		{
			get { return verbuchtBearbeiterID; }
			set { verbuchtBearbeiterID = value; }
		}

		public bool Verbucht
		{
			get { return verbucht; }
			set { verbucht = value; }
		}

		public bool Abgeschlossen
		{
			get { return abgeschlossen; }
			set { abgeschlossen = value; }
		}

		public string Status
		{
			get 
			{	
				// Neither flag set gives "Offen". Verbuchen sets both flags, giving "Abgeschlossen
				// und gebucht". Abschließen sets only abgeschlossen, giving "Abgeschlossen".
				if (!verbucht && abgeschlossen)
				{
					return "Abgeschlossen";
				}
				if (verbucht && !abgeschlossen)
				{
					return "Gebucht";
				}
				if (verbucht && abgeschlossen)
				{
					return "Abgeschlossen und gebucht";
				}
				return "Offen";

			}
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}
		public string Kommentar
		{
			get { return kommentar; }
			set { kommentar = value; }
		}

		public ZephirDate DateVerbucht
		{
			get { return dateVerbucht; }
		}

		public ZephirDate DateEroeffnet
		{
			get { return dateEroeffnet; }
		}

		public decimal Anfangsbestand
		{
			get { return anfangsbestand; }
			set { anfangsbestand = value; }
		}

		public decimal EinnahmenBetrag
		{
			get { return einnahmenBetrag; }
		}
		public decimal AusgabenBetrag
		{
			get { return ausgabenBetrag; }
		}
		public decimal Endbestand
		{
			get { return endbestand; }
			set { endbestand = value; }
		}

		public bool VerbuchteEinträge
		{
			// Runs a count query on every access. It is true as soon as one receipt of this sheet
			// has bVerbucht = 1.
			get {return (int.Parse(dbConn.gettext("select count(*) from Kassenbeleg where bVerbucht=1 and KassenblattID =" 
				+ ID))>0);}
		}

		//Methoden
		//Öffentliche Methoden

		//Laden bestehendes Objekt aus DB 
		private void Load()
		{
			// Datensatz ermitteln
			using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from Kassenblatt where KassenblattID=" + kassenblattID))
			{
				if (!reader.Read())
				{
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Kein Kassenblatt gefunden!"));
				}

				//Beschreibende Felder
				nummer = new LaufendeNummer(reader["Nummer"].ToString());
				bezeichnung = reader.GetString("aBezeichnung");
				kommentar = reader.GetString("aKommentar"); 
				anfangsbestand = reader.GetDecimal("fpAnfangsbestand");
				einnahmenBetrag = reader.GetDecimal("fpEinnahme_Betrag");
				ausgabenBetrag = reader.GetDecimal("fpAusgabe_Betrag");
				endbestand = reader.GetDecimal("fpEndbestand");
				kassenbuchID = reader.GetNullsafeInt("KassenbuchID");
				geoeffnetBearbeiterID = reader.GetNullsafeInt("GeoeffnetBearbeiterID");
				verbuchtBearbeiterID = reader.GetNullsafeInt("VerbuchtBearbeiterID");
				verbucht = reader.GetBoolean("bVerbucht");
				abgeschlossen = reader.GetBoolean("bAbgeschlossen");
				dateEroeffnet = reader.GetZephirDate("dateEroeffnet");
				dateVerbucht = reader.GetZephirDate("dateVerbucht");
				kontoID = reader.GetNullsafeInt("kontoID");
				kontoNr = reader.GetString("aKontoNr");
				periodeID = reader.GetNullsafeInt("periodeID");
			}
		}

		//änderungen in die DB zurückschreiben
		public void Save()
		{
			try
			{
				// Writes every editable column, including the amounts held in memory. The
				// Kassenbuch property loads the book first if only its ID is known.
				dbConn.UpdateValues("Kassenblatt", "KassenblattID = " + ID,
					new Parameter("aBezeichnung", bezeichnung), 
					new Parameter("aKommentar", kommentar),
					new Parameter("Nummer", Nummer),
					new Parameter("KassenbuchID", Kassenbuch),
					new Parameter("fpAnfangsbestand", anfangsbestand),
					new Parameter("fpEinnahme_Betrag", einnahmenBetrag),
					new Parameter("fpAusgabe_Betrag", ausgabenBetrag),
					new Parameter("fpEndbestand", endbestand),
					new Parameter("PeriodeID", DB_Connection.NullsafeInt(periodeID)),
					new Parameter("KontoID", DB_Connection.NullsafeInt(kontoID)), 
					new Parameter("aKontoNr", kontoNr),
					new Parameter("GeoeffnetBearbeiterID", this.GeoeffnetBearbeiter.UserID)
				);

				// Reached only after the update succeeded, so the locker is told of a change only
				// once it is stored.
				rowVersionInfo.Modify();

				// Save is what turns a new sheet into an existing one. Reject relies on this.
				isNew = false;
				modified = false;
			}
			catch (ZephirDuplicateEntryException ex)
			{
				// A duplicate running number is reported as a save failure of the number.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public decimal Ausrechnen_Kassenblatt()
		{
			try
			{
				// Totals the receipts of this sheet. Because the WHERE clause filters on the
				// joined Kassenbeleg column, a sheet without receipts returns no row at all.
				string sqlcmd ="SELECT fpAnfangsbestand, " 
					+ " sum(fpEinnahmen) Einnahmen, sum(fpAusgaben) Ausgaben from Kassenblatt k "
					+ " left join Kassenbeleg e on k.KassenblattID = e.KassenblattID "
					+ " where e.KassenblattID = " + ID + " group by fpAnfangsbestand";
			
				using (IDataReaderEx reader = dbConn.getResultReaderEx(sqlcmd))
				{
					if (!reader.Read())
					{
						// No receipts gives both sums zero, so endbestand equals anfangsbestand.
						einnahmenBetrag = 0.00M;
						ausgabenBetrag = 0.00M;
					}
					else
					{
						einnahmenBetrag = reader.GetDecimal("Einnahmen");
						ausgabenBetrag = reader.GetDecimal("Ausgaben");
					}
				}
				// For example, Anfangsbestand 100.00, Einnahmen 50.00 and Ausgaben 30.00 give
				// Endbestand 120.00. This value and both sums are written straight to the row.
				endbestand = anfangsbestand + einnahmenBetrag - ausgabenBetrag;
				dbConn.UpdateValues("Kassenblatt", "KassenblattID = " + kassenblattID,
					new Parameter("fpEndbestand", endbestand),
					new Parameter("fpEinnahme_Betrag", einnahmenBetrag),
					new Parameter("fpAusgabe_Betrag", ausgabenBetrag)
					);
				
			}
			catch (ApplicationException ex)
			{
				throw ex;
			}
			return endbestand;
		}

		public void BeständeAktualisieren()
		{
			// These locals shadow the fields of the same name, so the sheet's stored sums are not
			// touched here.
			decimal neuBestand = 0;
			decimal einnahmenBetrag = 0.00M;
			decimal ausgabenBetrag = 0.00M;
			// The loop expects receipt numbers 1 to count within the sheet and gives each receipt
			// its running balance.
			int anzahl = int.Parse(dbConn.gettext("select count(*) from kassenbeleg where KassenblattID = " +
				kassenblattID));

			for (int i = 1; i <= anzahl; i++)
			{
				einnahmenBetrag = decimal.Parse(dbConn.gettext
					("SELECT sum(fpEinnahmen) from Kassenbeleg where KassenblattID = "
					+ kassenblattID + " and Nummer <= " + i));
				ausgabenBetrag = decimal.Parse(dbConn.gettext
					("SELECT sum(fpAusgaben) from Kassenbeleg where KassenblattID = "
					+ kassenblattID + " and Nummer <= " + i));
				// For example, Anfangsbestand 100.00, receipt 1 with +50.00 and receipt 2 with
				// −30.00 give fpBestand 150.00 and 120.00.
				neuBestand = anfangsbestand + einnahmenBetrag - ausgabenBetrag;

				dbConn.UpdateValues("Kassenbeleg", "KassenblattID = " + kassenblattID +
					" and Nummer = " + i,
					new Parameter("fpBestand", neuBestand));
			}
		}

		public bool BeständePrüfen()
		{
			decimal aktuellerBestand = 0.00M;
			decimal einnahmenBetrag = 0.00M;
			decimal ausgabenBetrag = 0.00M;
			// This is the same cumulative sum as BeständeAktualisieren, but it only checks and
			// writes nothing.
			int anzahlKassenBelege = int.Parse(dbConn.gettext(
				"select count(*) from Kassenbeleg where KassenblattID = " + kassenblattID));

			for (int i = 1; i <= anzahlKassenBelege; i++)
			{
				einnahmenBetrag = decimal.Parse(dbConn.gettext
					("SELECT sum(fpEinnahmen) from Kassenbeleg where KassenblattID = "
					+ kassenblattID + " and Nummer <= " + i));
				ausgabenBetrag = decimal.Parse(dbConn.gettext
					("SELECT sum(fpAusgaben) from Kassenbeleg where KassenblattID = "
					+ kassenblattID + " and Nummer <= " + i));
				aktuellerBestand = anfangsbestand + einnahmenBetrag - ausgabenBetrag;

				// Returns false at the first receipt where the running balance drops below zero.
				// For example, 100.00 followed by an expense of 150.00 gives −50.00. A sheet
				// without receipts returns true.
				if (aktuellerBestand < 0.00M)
				{
					return false;
				}
			}
			return true;
		}

		public bool IsNew
		{
			get {return isNew;}
		}

		public void SetModified() 
		{
			modified = true;
		}

		public bool Modified
		{
			get { return modified; }
		}

		public bool Deleted
		{
			get { return deleted; }
		}

		public string AnfangsbestandSoll
		{
			get
			{
				// Compares with the sheet that has the next lower KassenblattID, whichever book it
				// belongs to.
				string sqlComd = "select fpEndbestand from Kassenblatt where KassenblattID < " + kassenblattID + 
					" order by KassenblattID desc limit 1";
				string dbresult = dbConn.gettext(sqlComd);
				// Returns an empty string when there is no earlier sheet or the balances match.
				// Otherwise it returns a message line ending in "\n".
				if (dbresult == null) {return "";}
				if (decimal.Parse(dbresult) == Anfangsbestand) {return "";}
				return "Der Anfangsbestand (" + Anfangsbestand + ") simmt nicht mit dem Endbestand des " + 
					"vorherigen Kassenblattes (" + decimal.Parse(dbresult )+") überein!\n";
			}
		}

		public bool EinträgeVerbucht
		{
			// True when no receipt of this sheet is unposted, which includes a sheet with no
			// receipts.
			get {return int.Parse(dbConn.gettext
					("select count(*) from Kassenbeleg where bVerbucht = 0 and KassenblattID = " 
					+ kassenblattID)) == 0;}
		}

		public bool SitzungenAbgeschlossen
		{
			// Counts sessions reached through buchung and Kassenbeleg for this sheet that have
			// eStapelKennzeichen = 0. The result is true when there are none.
			get {return (int.Parse(dbConn.gettext("select count(*) from sitzung s left join "
				+ "buchung b on s.sitzungid=b.sitzungid " 
				+ " left join Kassenbeleg k on b.buchungid = k.buchungid where "
				+ "eStapelKennzeichen=0 "
				+ " and KassenblattID = " + kassenblattID)) == 0);}
		}

		public void Reject()
		{
			// A sheet that was never saved is deleted completely. For an existing sheet only the
			// flag is cleared, and the in-memory values are not reloaded.
			if (isNew)
			{
				modified = false;
				Delete();
				return;
			}	
			modified = false;
		}

		//Löschen des aktuellen Kassenblattes OHNE Nachfragen!
		public void Delete()
		{
			// The three checks run in order, before anything is locked or deleted.
			try
			{
				//1. Abfrage ob Kassenblatt schon gelöscht ist
				if (Deleted) 
				{
					throw new ApplicationException(Sprachtools.Translate("Das Kassenblatt ist bereits gelöscht!")); 
				}

				//2. Abfrage ob Kassenblatt schon verbucht ist
				if (verbucht)
				{
					throw new ApplicationException(Sprachtools.Translate(
						"Das Kassenblatt ist bereits geschlossen. Buchungen sind bereits gebucht\n" 
						+ "und können nicht mehr gelöscht werden!")); 
				}

				//3. Abfrage ob Kassenblatt schon gebuchte Einträge enthält.
				if (VerbuchteEinträge)
				{
					throw new ApplicationException(Sprachtools.Translate(
						"Das Kassenblatt enthält bereits gebuchte Einträge\n" 
					+ "und kann nicht mehr gelöscht werden!")); 
				}

				// Takes the lock, which also reloads the row, before the receipts of the sheet are
				// removed.
				QueryEditmode();
				dbConn.nonquery("delete from Kassenbeleg where KassenblattID= " + kassenblattID);
	
				int nummer = Nummer;
				// Counts all Kassenblatt rows, the deleted one included.
				int anzahlKassenbelege = int.Parse(dbConn.gettext("select count(*) from kassenblatt "));

				// Renumbering is needed only when a sheet with a lower number than the count is
				// removed and more than one sheet exists.
				if ((nummer != anzahlKassenbelege) && (anzahlKassenbelege > 1))
				{
					dbConn.nonquery("delete from Kassenblatt where KassenblattID = "
						+ kassenblattID);
					// The loop runs upward so each target number is already free. For example,
					// with 5 sheets and number 2 deleted, 3→2, 4→3 and 5→4. Running downward, 5→4
					// would leave two rows numbered 4.
					for (int i = nummer + 1; i <= anzahlKassenbelege; i++)
					{
						int h = i - 1;
						dbConn.UpdateValues("Kassenblatt", "Nummer = " + i,
							new Parameter("Nummer", h));
					}
				}
				else
				{
					dbConn.nonquery("delete from Kassenblatt where KassenblattID= " + kassenblattID);
				}

				deleted = true;
			}
			catch(ApplicationException ex)
			{
				//Referenzen vorhanden
				if (ex is ZephirConstraintException)
				{
					throw new ApplicationException(Sprachtools.Translate(
						"Das Kassenblatt kann nicht gelöscht werden da Kassenbelege vorhanden sind."));
				}
				throw ex;				
			}
		}

	
		public IList Kassenbelege()
		{
			// Builds a new list on each call, holding one Kassenbeleg per stored ID in
			// receipt-number order.
			kassenbelege =  new ArrayList();
			IList Ids = user.Datenbankverbindung.getSingleColumn("select KassenbelegID from Kassenbeleg where KassenblattID ="
				+this.ID + " order by Nummer");
			Kassenbeleg inKassenbuchkassenbeleg;
			foreach (string id in Ids)
			{
				inKassenbuchkassenbeleg = new Kassenbeleg(user, int.Parse(id));
				kassenbelege.Add(inKassenbuchkassenbeleg);
			}
			return kassenbelege;
		}

		public static IList AlleOffenenKassenblattenIDs(User user)
		{
			// Returns the IDs of unposted sheets that this user opened.
			IList kassenblattids = user.Datenbankverbindung.getSingleColumn
				("select KassenblattID from Kassenblatt where bVerbucht = 0 and GeoeffnetBearbeiterID = " +
				user.UserID);
			return kassenblattids;
		}

		public void Verbuchen()
		{
			// Sets both flags, the posting user and the database time, and writes them directly
			// without the lock or Save.
			verbucht = true;
			abgeschlossen = true;
			verbuchtBearbeiterID = user.UserID;
			dateVerbucht = new ZephirDate(user.Datenbankverbindung.GetDateTime());
			user.Datenbankverbindung.UpdateValues("Kassenblatt", "KassenblattID=" + ID,
				new Parameter("bAbgeschlossen", abgeschlossen), 
				new Parameter("bVerbucht", verbucht), 
				new Parameter("VerbuchtBearbeiterID", user.UserID), 
				new Parameter("dateVerbucht", dateVerbucht));
		}

		public void Abschließen()
		{
			// Only abgeschlossen is set, so Verbucht stays unchanged. The user and time still go
			// to the posting columns.
			abgeschlossen = true;
			verbuchtBearbeiterID = user.UserID;
			dateVerbucht = new ZephirDate(user.Datenbankverbindung.GetDateTime());
			user.Datenbankverbindung.UpdateValues("Kassenblatt", "KassenblattID=" + ID,
				new Parameter("bAbgeschlossen", abgeschlossen), 
				new Parameter("VerbuchtBearbeiterID", user.UserID), 
				new Parameter("dateVerbucht", dateVerbucht));
		}



		public static Kassenblatt KassenblattLaden(User user, int nummer)
		{
			// Looks only among unposted sheets.
			string kassenblattid = user.Datenbankverbindung.gettext("select KassenblattID from Kassenblatt where bVerbucht = 0 and Nummer =" +nummer);
			if(kassenblattid == null)
			{
				// No match gives ID −1, which goes through Load and so ends in its not-found
				// exception unless such a row exists.
				return new Kassenblatt(user,-1);
			}
			else
			{
				return new Kassenblatt(user, int.Parse(kassenblattid));
			}
		}

		//Editiermodus 
		public bool QueryEditmode()
		{
			try
			{
				// When the lock is granted the row is reloaded, so edits start from stored values.
				if (this.rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				return false;
				
			}
			catch (EditmodeFailedException ex)
			{
				// A lock held by another user becomes a message naming that user.
				throw new ApplicationException(Sprachtools.Translate("Dieses Kassenblatt kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird.", ex.User.VollName));
			}

		}

		public bool Editiermodus
		{
			get {return rowVersionInfo.Editiermodus;}
		}

		public void LeaveEditmode()
		{
			// Guards against a locker that was never created.
			if(this.rowVersionInfo != null)
			{
				this.rowVersionInfo.LeaveEditmode();
			}
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(user, "Kassenblatt", "KassenblattID", ID);
		}

		public IBeleg BelegInKasseBuchen(IBeleg beleg)
		{
			//Kassenblatt zum Bearbeiten öffnen
			QueryEditmode();
			try
			{

			//Beleg zu einem Kassenbon überführen
			Belegüberführung überführung = new Belegüberführung();
			// Returns null when the conversion is not carried out.
			IBeleg kassenbeleg = überführung.Komplettüberführung(null, beleg, 
				BelegTyp.KassenBon, true, true);
		
			//Wird die Überführung nicht durchgeführt, so wird return null zurückgegeben
			if (kassenbeleg != null)
			{
				kassenbeleg.Abgeschlossen = true;
				((IDatensatz)kassenbeleg).Save();
				((ILockableDatensatz)kassenbeleg).LeaveEditmode();
				((ILockableDatensatz)beleg).QueryEditmode();
			}
			else
			{
				// The exception leaves through the finally block, which releases this sheet's
				// lock.
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Beleg konnte nicht überführt werden."));
			}

			//Kassenbeleg zum Kassenblatt anlegen 
			Kassenbeleg kassBl = new Kassenbeleg(beleg.Bearbeiter, this);
			kassBl.BelegNr1 = beleg.BelegNummer.ToString();
			kassBl.BelegNr2 = beleg.BelegNummer2;
			kassBl.DateBelegDatum = beleg.BelegDatum;
			kassBl.Kostenstelle = beleg.DefaultKostenstelle;
			kassBl.Kostenträger = beleg.DefaultKostenträger;
			kassBl.Steuerschlüssel = null;
			kassBl.Steuer = 0.00M;
			kassBl.Konto= beleg.Geschäftspartner.PersonKonto;
			kassBl.Verbucht = true;
			// The sign of Gesamtwert picks the column, and the absolute gross value is booked. For
			// example, Gesamtwert 100.00 with gross 119.00 gives an income of 119.00. Gesamtwert
			// −40.00 with gross −47.60 gives an expense of 47.60.
			if (beleg.Gesamtwert >= 0)
			{
				kassBl.BetragEinnahme = Math.Abs(beleg.BruttoGesamtWert);
			}
			else
			{
				kassBl.BetragAusgabe = Math.Abs(beleg.BruttoGesamtWert);
			}
			kassBl.BuchungsText = "Kassenbon " + beleg.BelegNummer.ToString(); 
			kassBl.Save();
			// The receipt is saved before its balance is computed and saved again afterwards, so
			// the computed balance is stored too.
			kassBl.Bestandausrechnen();
			kassBl.Save();

			//Die Summe des Kassenblattes um den Wert des Beleges erhöhen
			Endbestand = Endbestand + beleg.Gesamtwert;
			Save();

			//Ausrechnen_Kassenblatt
			Ausrechnen_Kassenblatt();

			//Ausrechnen_Kassenbuch
			Kassenbuch.Ausrechnen_Kassenbuch();
			
			return kassenbeleg;
			}
			finally
			{
				//Kassenblatt wieder freigeben
				LeaveEditmode();
			}

		}

	}
}
