/*
 * Models one entry of a cash sheet (Kassenblatt) as a row of the kassenbeleg table, holding its
 * columns in fields and talking to the database through the user's DB_Connection with SQL strings.
 * An instance is created in one of four ways: as a new entry whose stub row is inserted at once,
 * by loading an existing row by ID, from a sheet with a temporary ID and a given LaufendeNummer
 * that Insert writes later, or by copying another instance. Callers set amounts, accounts, cost
 * centres and tax key through properties, then call Save, which checks the amounts and rewrites
 * the row. Bestand_ausrechnen and the two NummernAktualisieren overloads keep running balances and
 * the per-sheet Nummer sequence consistent across sibling rows. SteuerBerechnen and the two
 * SteuerschlüsselPrüfen methods derive the tax amount and tax key from the chosen accounts.
 */
namespace ReWeModul.Kassenbuch
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using DatabaseLibrary;
	using DatabaseLibrary.Base;
	using FiBuModul.Base;
	using FiBuModul.Kostenstelle;
	using FiBuModul.Steuerschlüssel;
	using WindowsControlLibrary.Belege;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.LaufendeNummern;
	using Sachkonto = FiBuModul.Sachkonto;

	/// <summary>
	/// The flags isNew, modified and deleted drive Reject, Save and Delete; lazily built objects
	/// (konto, kostenstelle, kostenträger, steuerschlüssel) are cached beside their plain ID
	/// fields.
	/// </summary>
	public class Kassenbeleg : IDatensatz, IDatabaseRow
	{
		/// <summary>
		/// Taken from the user's Datenbankverbindung in every constructor; all SQL of this class
		/// runs over it.
		/// </summary>
		private DB_Connection dbConn;
		private User user;
		private ZephirDate belegDatum;
		private Steuerschlüssel steuerschlüssel;
		private Kostenstelle kostenstelle;
		private Kostenstelle kostenträger;
		private int bearbeiterID;
		/// <summary>
		/// Position of the entry within its sheet; the Nummer property parses its text as int, so
		/// it must hold digits.
		/// </summary>
		private LaufendeNummer nummer;
		private KontoArt kontoArt;
		/// <summary>
		/// Built lazily from kontoID and kontoArt by the Konto getter; SteuerschlüsselPrüfen
		/// assigns it directly without touching kontoID, gegenkontoNr or kontoArt.
		/// </summary>
		private IKontoInterface konto;
		/// <summary>
		/// Result slot written only by SteuerschlüsselPrüfenKomplett, together with
		/// tmpSteuerschlüssel; neither Insert nor Save stores it.
		/// </summary>
		public SchlüsselArt tmpSteuerschlüsselArt;
		private bool datevAusgelagert;
		private bool deleted;
		private bool isNew;
		private bool modified;
		private bool verbucht;
		/// <summary>
		/// Opening balance of the sheet, read by Bestand_ausrechnen and not persisted.
		/// </summary>
		private decimal anfangsbestand;
		/// <summary>
		/// Running balance after this entry, stored as fpBestand.
		/// </summary>
		private decimal bestand;
		private decimal betragAusgabe;
		private decimal betragEinnahme;
		private decimal steuer;
		/// <summary>
		/// Has no property; it changes only in SteuerBerechnen, Load and the copy, and is stored as
		/// fpSteuerSatz.
		/// </summary>
		private decimal steuerSatz;
		private int datev;
		private int kassenbelegID;
		private int kassenblattID;
		private int kontoID;
		private int kst;
		private int ktr;
		private int stSchl;
		/// <summary>
		/// Identifier used while the entry has no database ID; see TempID.
		/// </summary>
		private int tempID;
		public int tmpSteuerschlüssel;
		private string belegNr1;
		private string belegNr2;
		private string buchungsText;
		/// <summary>
		/// Display text built by the Konto setter as the account type's Bezeichnung, a space and
		/// the KontoNr.
		/// </summary>
		private string gegenkontoNr;

		#region Constructors
		/// <summary>
		/// The copy receives the same kassenbelegID, so saving it updates the same row; cached
		/// objects are not taken over and are rebuilt from the copied IDs when first read.
		/// </summary>
		public Kassenbeleg(Kassenbeleg Ursprungskassenbeleg)
		{
			KassenbelegKopieren(Ursprungskassenbeleg);
		}

		/// <summary>
		/// Inserts a stub row right away with sheet, editor, the server's current date and a
		/// LaufendeNummer filtered to this sheet, so ID is valid at once; amounts and texts reach
		/// the row only through Save. isNew stays true, so Reject deletes the stub.
		/// </summary>
		public Kassenbeleg(User User, Kassenblatt Kassenblatt)
		{
			this.user = User;
			this.isNew = true;
			dbConn = user.Datenbankverbindung;
			bearbeiterID = user.UserID;
			kassenblattID = Kassenblatt.ID;
			belegDatum = new ZephirDate(dbConn.GetDate());
			nummer = new LaufendeNummer(dbConn, false, "Kassenbeleg", "Nummer", " KassenblattID=" + kassenblattID.ToString(), false);
			kassenbelegID = dbConn.InsertValues_ID("kassenbeleg",
			new Parameter("KassenblattID", kassenblattID),
				new Parameter("BearbeiterID", bearbeiterID),
				new Parameter("dateBelegDatum", DateBelegDatum),
				new Parameter("Nummer", nummer));
		}

		/// <summary>
		/// Load throws ZephirRecordNotFoundException when no row has this ID; isNew stays false.
		/// </summary>
		public Kassenbeleg(User User, int KassenbelegID)
		{
			this.user = User;
			dbConn = user.Datenbankverbindung;
			kassenbelegID = KassenbelegID;
			Load();
		}

		/// <summary>
		/// Touches no table: the caller supplies the number and a temporary ID, and Insert must be
		/// called later to create the row. The user comes from User.Current, not from a parameter.
		/// </summary>
		public Kassenbeleg(Kassenblatt Kassenblatt, int Tempid, LaufendeNummer Nummer)
		{
			user = User.Current;
			isNew = true;
			dbConn = user.Datenbankverbindung;
			bearbeiterID = user.UserID;
			kassenblattID = Kassenblatt.ID;
			DateBelegDatum = new ZephirDate(dbConn.GetDate());
			nummer = Nummer;
			tempID = Tempid;
		}

		#endregion

		/// <summary>
		/// Builds a new User object on every read; null when bearbeiterID is not a valid ID per
		/// DatensatzToolkit.
		/// </summary>
		public User Bearbeiter
		{
			get
			{
				if (DatensatzToolkit.IsValidID(bearbeiterID))
				{
					return new User(user, bearbeiterID);
				}
				else
				{
					return null;
				}
			}
		}



		public ZephirDate DateBelegDatum
		{
			get
			{
				return belegDatum;
			}
			set
			{
				belegDatum = value;
			}
		}

		#region Konto
		/// <summary>
		/// Decided by the income amount alone: a positive betragEinnahme means Einnahme, anything
		/// else, including both amounts zero, yields Ausgabe.
		/// </summary>
		public EinnahmeAusgabeTyp EinnahmeAusgabeTyp
		{
			get
			{
				if (betragEinnahme > 0)
				{
					return EinnahmeAusgabeTyp.Einnahme;
				}
				else
				{
					return EinnahmeAusgabeTyp.Ausgabe;
				}
			}
		}

		/// <summary>
		/// The getter creates the account through KontoFactory only when none is cached, kontoID is
		/// valid and kontoArt is known. The setter keeps kontoID, gegenkontoNr and kontoArt in
		/// step; for example, an account whose type Bezeichnung is X and KontoNr 4711 gives
		/// gegenkontoNr "X 4711", while null clears all three to 0, "" and null.
		/// </summary>
		public IKontoInterface Konto
		{
			get
			{
				if (konto == null && DatensatzToolkit.IsValidID(kontoID) && kontoArt != null)
				{
					konto = KontoFactory.CreateKonto(kontoID, kontoArt);
				}
				return konto;
			}
			set
			{
				konto = value;
				if (konto != null)
				{
					kontoID = konto.ID;
					gegenkontoNr = konto.KontoArt.Bezeichnung + " " + konto.KontoNr.ToString();
					kontoArt = konto.KontoArt;
				}
				else
				{
					kontoID = 0;
					gegenkontoNr = "";
					kontoArt = null;
				}
			}
		}

		/// <summary>
		/// int.Parse throws when the stored number text is empty or not numeric; the setter writes
		/// the number back as text, so 7 becomes "7".
		/// </summary>
		public int Nummer
		{
			get
			{
				return int.Parse(nummer.Nummer);
			}
			set
			{
				nummer.Nummer = value.ToString();
			}
		}

		#endregion

		#region Kst, Ktr, StSchl
		/// <summary>
		/// Loaded from kst on first read; setting null stores 0. Insert and Save pass this property
		/// itself as a parameter, which triggers the lazy load.
		/// </summary>
		public Kostenstelle Kostenstelle
		{
			get
			{
				if (kostenstelle == null && DatensatzToolkit.IsValidID(kst))
				{
					kostenstelle = new Kostenstelle(user, kst);
				}
				return kostenstelle;
			}
			set
			{
				kostenstelle = value;
				if (kostenstelle == null)
				{
					kst = 0;
				}
				else
				{
					kst = kostenstelle.ID;
				}
			}
		}

		/// <summary>
		/// Same pattern as Kostenstelle, backed by ktr and also of type Kostenstelle.
		/// </summary>
		public Kostenstelle Kostenträger
		{
			get
			{
				if (kostenträger == null && DatensatzToolkit.IsValidID(ktr))
				{
					kostenträger = new Kostenstelle(user, ktr);
				}
				return kostenträger;
			}
			set
			{
				kostenträger = value;
				if (kostenträger == null)
				{
					ktr = 0;
				}
				else
				{
					ktr = kostenträger.ID;
				}
			}
		}

		/// <summary>
		/// Setting null does not leave stSchl at 0: it stores the ID of the null key loaded through
		/// SteuerschlüsselLaden, while the cached object stays null, so the next read loads that
		/// key lazily if its ID is valid.
		/// </summary>
		public Steuerschlüssel Steuerschlüssel
		{
			get
			{
				if (steuerschlüssel == null && DatensatzToolkit.IsValidID(stSchl))
				{
					steuerschlüssel = new Steuerschlüssel(user, stSchl);
				}
				return steuerschlüssel;
			}
			set
			{
				steuerschlüssel = value;
				if (steuerschlüssel != null)
				{
					stSchl = steuerschlüssel.ID;
				}
				else
				{
					stSchl = Steuerschlüssel.SteuerschlüsselLaden(user, Steuerschlüssel.NullSchlüsselNummer).ID;
				}
			}
		}
		#endregion

		public bool DatevAusgelagert
		{
			get
			{
				return datevAusgelagert;
			}
			set
			{
				datevAusgelagert = value;
			}
		}

		/// <summary>
		/// Set only by Delete; there is no setter.
		/// </summary>
		public bool Deleted
		{
			get
			{
				return deleted;
			}
		}

		public bool IsNew
		{
			get
			{
				return isNew;
			}
			set
			{
				isNew = value;
			}
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
			set
			{
				modified = value;
			}
		}

		public bool Verbucht
		{
			get
			{
				return verbucht;
			}
			set
			{
				verbucht = value;
			}
		}

		public decimal Bestand
		{
			get
			{
				return bestand;
			}
			set
			{
				bestand = value;
			}
		}

		public decimal BetragAusgabe
		{
			get
			{
				return betragAusgabe;
			}
			set
			{
				betragAusgabe = value;
			}
		}

		public decimal BetragEinnahme
		{
			get
			{
				return betragEinnahme;
			}
			set
			{
				betragEinnahme = value;
			}
		}

		public decimal Steuer
		{
			get
			{
				return steuer;
			}
			set
			{
				steuer = value;
			}
		}

		public int DATEV
		{
			get
			{
				return datev;
			}
			set
			{
				datev = value;
			}
		}

		/// <summary>
		/// Stays 0 for an entry from the temporary-ID constructor until Insert runs.
		/// </summary>
		public int ID
		{
			get
			{
				return kassenbelegID;
			}
		}

		public int KassenblattID
		{
			get
			{
				return kassenblattID;
			}
		}

		/// <summary>
		/// Routes through the Steuerschlüssel setter, so an invalid value such as 0 ends up as the
		/// null key's ID rather than as given, and a valid value loads a fresh Steuerschlüssel
		/// whose ID is stored.
		/// </summary>
		public int StSchl
		{
			get
			{
				return stSchl;
			}
			set
			{
				stSchl = value;
				if (DatensatzToolkit.IsValidID(stSchl))
				{
					Steuerschlüssel = new Steuerschlüssel(user, stSchl);
				}
				else
				{
					Steuerschlüssel = null;
				}
			}
		}

		/// <summary>
		/// Prefers the database ID and falls back to tempID while kassenbelegID is 0, as for a
		/// temporary entry before Insert.
		/// </summary>
		public int TempID
		{
			get
			{
				if (kassenbelegID != 0)
				{
					return kassenbelegID;
				}
				else
				{
					return tempID;
				}
			}
		}

		public string BelegNr1
		{
			get
			{
				return belegNr1;
			}
			set
			{
				belegNr1 = value;
			}
		}

		public string BelegNr2
		{
			get
			{
				return belegNr2;
			}
			set
			{
				belegNr2 = value;
			}
		}

		public string BuchungsText
		{
			get
			{
				return buchungsText;
			}
			set
			{
				buchungsText = value;
			}
		}

		/// <summary>
		/// Computes this entry's balance in one of three ways by its position. Nummer 1 adds the
		/// in-memory amounts to the sheet's opening balance. A middle position walks from this
		/// entry to the last one, recomputing and storing every balance from stored amounts. Any
		/// other position, such as Nummer equal to count plus one for an entry not yet inserted,
		/// builds on the previous row's stored balance with the in-memory amounts.
		/// </summary>
		internal void Bestand_ausrechnen()
		{
			object tempobj;
			// A null result means no sheet with this ID exists.
			tempobj = dbConn.getScalar("SELECT fpAnfangsbestand FROM kassenblatt WHERE KassenblattID=" + kassenblattID.ToString());

			if (tempobj == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Kein Kassenblatt gefunden!"));
			}
			anfangsbestand = Convert.ToDecimal(tempobj);
			// Counts all entries of the sheet, including this one once its row exists.
			int intAnzahleintraege = Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM kassenbeleg WHERE KassenblattID=" + kassenblattID.ToString()));
			// Example: opening balance 100, income 20, expense 0 gives bestand 120.
			if (Nummer == 1)
			{
				bestand = anfangsbestand + betragEinnahme - betragAusgabe;
			}
			else if (Nummer > 1 && intAnzahleintraege > 1 && Nummer <= intAnzahleintraege)
			{
				decimal einnahme = 0M, ausgabe = 0M, bestandEintrag = 0M;
				// Example: opening 100, three entries with stored balance 120 at Nummer 1; for
				// Nummer 2 with stored income 30, entry 2 becomes 150, then entry 3 with stored
				// expense 20 becomes 130; both are written back, and bestand ends as 150.
				for (int i = Nummer; i <= intAnzahleintraege; i++)
				{
					//vorhergehende Bestand laden
					bestand = Convert.ToDecimal(dbConn.getScalar("SELECT fpBestand FROM kassenbeleg WHERE KassenblattID=" + kassenblattID.ToString() + " AND Nummer=" + (i - 1).ToString()));
					//Daten des aktuellen Eintrags laden
					string strTextDatenladen = "SELECT fpEinnahmen,fpAusgaben FROM kassenbeleg WHERE KassenblattID=" + kassenblattID.ToString() + " AND Nummer=" + i.ToString();
					using (IDataReaderEx dbReaderDatenLaden = dbConn.getResultReaderEx(strTextDatenladen))
					{
						if (!dbReaderDatenLaden.Read())
						{
							throw new ApplicationException(Sprachtools.Translate("Kein Kassenblatt gefunden!"));
						}

						// The amounts of each row are read into locals, so this entry's fields
						// keep their values.
						einnahme = dbReaderDatenLaden.GetDecimal("fpEinnahmen");
						ausgabe = dbReaderDatenLaden.GetDecimal("fpAusgaben");

					}
					bestand = bestand + einnahme - ausgabe;
					if (i == Nummer)
					{
						// Later iterations overwrite bestand, so this entry's own balance is kept
						// here and restored after the loop.
						bestandEintrag = bestand;
					}
					// Each recomputed balance is stored at once, because the next iteration reads
					// it back as its predecessor.
					dbConn.UpdateValues("kassenbeleg", "KassenblattID=" + kassenblattID.ToString() + " AND Nummer=" + i.ToString(),
						new Parameter("fpBestand", bestand));
				}
				bestand = bestandEintrag;
			}
			else
			{
				//vorhergehende Bestand laden
				string strText1 = "SELECT fpBestand FROM kassenbeleg WHERE KassenblattID=" + kassenblattID.ToString() + " AND Nummer=" + (Nummer - 1).ToString();
				// Also reached for Nummer 0 or below, and for Nummer 1 is never reached since that
				// case is handled first.
				using (IDataReaderEx dbReader1 = dbConn.getResultReaderEx(strText1))
				{
					if (!dbReader1.Read())
					{
						throw new ApplicationException(Sprachtools.Translate("Kein Kassenblatt gefunden!"));
					}

					bestand = dbReader1.GetDecimal("fpBestand");
				}
				bestand = bestand + betragEinnahme - betragAusgabe;
			}
		}

		// Löschen eines vorhandenen
		public void Delete()
		{
			if (Deleted)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Eintrag ist bereits gelöscht."));
			}

			// The row is removed before renumbering so it is not counted; Nummer still holds this
			// entry's old position for NummernAktualisieren. deleted is set last, so an exception
			// in between leaves Deleted false.
			dbConn.nonquery("DELETE FROM kassenbeleg WHERE KassenbelegID=" + ID.ToString());
			NummernAktualisieren();
			deleted = true;
		}

		// Einfügen eines neuen Kassenbelegs in die DB
		public void Insert()
		{
			// Writes every field as a new row and keeps the generated ID; it belongs with the
			// temporary-ID constructor. isNew is not changed here.
			kassenbelegID = dbConn.InsertValues_ID("kassenbeleg",
				new Parameter("KassenblattID", kassenblattID),
				new Parameter("BearbeiterID", bearbeiterID),
				new Parameter("dateBelegDatum", belegDatum),
				new Parameter("Nummer", nummer),
				new Parameter("fpEinnahmen", betragEinnahme),
				new Parameter("fpAusgaben", betragAusgabe),
				new Parameter("aBuchungstext", buchungsText),
				new Parameter("aBelegNr1", belegNr1),
				new Parameter("aBelegNr2", belegNr2),
				new Parameter("GegenkontoID", DB_Connection.NullsafeInt(kontoID)),
				new Parameter("aGegenkontoNr", gegenkontoNr),
				new Parameter("eGegenkontoTyp", kontoArt),
				new Parameter("KostenstelleID", Kostenstelle),
				new Parameter("KostentraegerID", Kostenträger),
				new Parameter("SteuerschluesselID", stSchl),
				new Parameter("fpSteuerSatz", steuerSatz),
				new Parameter("fpSteuerBetrag", steuer),
				new Parameter("bDatevAusgelagert", datevAusgelagert),
				new Parameter("DatevSteuerschluessel", datev),
				new Parameter("fpBestand", bestand),
				new Parameter("bVerbucht", verbucht));
		}
		#region Kopieren - neu
		/// <summary>
		/// Copies only the persisted fields and bearbeiterID; tempID, anfangsbestand, the flags and
		/// the cached objects keep their defaults in the new instance.
		/// </summary>
		private void KassenbelegKopieren(Kassenbeleg Urkassenbeleg)
		{
			this.user = Urkassenbeleg.user;
			dbConn = Urkassenbeleg.user.Datenbankverbindung;
			kassenbelegID = Urkassenbeleg.kassenbelegID;
			nummer = Urkassenbeleg.nummer;
			kassenblattID = Urkassenbeleg.kassenblattID;
			buchungsText = Urkassenbeleg.buchungsText;
			belegDatum = Urkassenbeleg.belegDatum;
			belegNr1 = Urkassenbeleg.belegNr1;
			belegNr2 = Urkassenbeleg.belegNr2;
			gegenkontoNr = Urkassenbeleg.gegenkontoNr;
			stSchl = Urkassenbeleg.stSchl;
			datev = Urkassenbeleg.datev;
			datevAusgelagert = Urkassenbeleg.datevAusgelagert;
			kst = Urkassenbeleg.kst;
			ktr = Urkassenbeleg.ktr;
			betragEinnahme = Urkassenbeleg.betragEinnahme;
			betragAusgabe = Urkassenbeleg.betragAusgabe;
			kontoID = Urkassenbeleg.kontoID;
			kontoArt = Urkassenbeleg.kontoArt;
			steuer = Urkassenbeleg.steuer;
			bearbeiterID = Urkassenbeleg.bearbeiterID;
			verbucht = Urkassenbeleg.verbucht;
			bestand = Urkassenbeleg.bestand;
			steuerSatz = Urkassenbeleg.steuerSatz;
		} 
		#endregion

		/// <summary>
		/// Fills the fields from the row; cached objects stay null and are rebuilt lazily from kst,
		/// ktr, stSchl and kontoID.
		/// </summary>
		private void Load()
		{
			using (IDataReaderEx dbReader = dbConn.getResultReaderEx("SELECT * FROM kassenbeleg WHERE KassenbelegID=" + ID.ToString()))
			{
				if (!dbReader.Read())
				{
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Kein Kassenbeleg gefunden!"));
				}
				// The number is built from the column's text, which the Nummer property later
				// parses.
				nummer = new LaufendeNummer(dbReader["Nummer"].ToString());
				kassenblattID = dbReader.GetNullsafeInt("KassenblattID");
				buchungsText = dbReader.GetString("aBuchungstext");
				belegNr1 = dbReader.GetString("aBelegNr1");
				belegNr2 = dbReader.GetString("aBelegNr2");
				stSchl = dbReader.GetNullsafeInt("SteuerschluesselID");
				datev = dbReader.GetInt32("DatevSteuerschluessel");
				datevAusgelagert = dbReader.GetBoolean("bDatevAusgelagert");
				belegDatum = dbReader.GetZephirDate("dateBelegDatum");
				kst = dbReader.GetNullsafeInt("KostenstelleID");
				ktr = dbReader.GetNullsafeInt("KostentraegerID");
				kontoID = dbReader.GetNullsafeInt("GegenkontoID");
				gegenkontoNr = dbReader.GetString("aGegenkontoNr");
				// The stored integer type code is mapped back to a KontoArt.
				kontoArt = KontoArt.GetByID(dbReader.GetInt32("eGegenkontoTyp"));
				bearbeiterID = dbReader.GetNullsafeInt("BearbeiterID");
				betragEinnahme = dbReader.GetDecimal("fpEinnahmen");
				betragAusgabe = dbReader.GetDecimal("fpAusgaben");
				steuerSatz = dbReader.GetDecimal("fpSteuerSatz");
				steuer = dbReader.GetDecimal("fpSteuerBetrag");
				verbucht = dbReader.GetBoolean("bVerbucht");
				bestand = dbReader.GetDecimal("fpBestand");
				dbReader.Close();
			}
		}

		//Nummern aktualisieren beim LÖSCHEN
		private void NummernAktualisieren()
		{
			// Closes the gap left by a deleted entry: the following entries are visited in
			// ascending order and each gets the count of entries below i plus one. Example:
			// entries 1 to 5, delete 3, so i starts at 3; entry 4 gets 2+1 = 3, then i is 4 and
			// entry 5 gets 3+1 = 4, since the renumbered entry now counts.
			int i = Nummer;
			foreach (string strID in dbConn.getSingleColumn("SELECT KassenbelegID FROM kassenbeleg WHERE KassenblattID=" + kassenblattID.ToString() + " AND Nummer>" + Nummer.ToString() + " ORDER BY Nummer"))
			{
				dbConn.UpdateValues("kassenbeleg", "KassenbelegID=" + strID,
					new Parameter("Nummer", dbConn.gettext("SELECT COUNT(*)+1 FROM kassenbeleg WHERE KassenblattID=" + kassenblattID.ToString() + " AND Nummer<" + i.ToString())));
				i++;
			}
		}

		//Nummern aktualisieren beim VERSCHIEBEN
		public void NummernAktualisieren(Kassenbeleg ZielEintrag)
		{
			// Moves this entry to the target's position and shifts the entries in between by one.
			// Both positions are read before any update, so the DB changes below do not alter
			// them.
			int altePos = Nummer;
			int ZielPos = ZielEintrag.Nummer;
			int i = 0;

			// Forward move, e.g. 2 to 4 out of 5: entries 3 and 4 become 2 and 3, then the entries
			// numbered 4 and up (only the old 5) are renumbered from 5 upward, and this entry
			// takes 4.
			if (altePos < ZielPos)
			{
				i = Nummer;
				foreach (string zielid in dbConn.getSingleColumn("SELECT KassenbelegID FROM kassenbeleg WHERE KassenblattID=" + kassenblattID.ToString() + " AND Nummer>" + altePos.ToString() + " AND Nummer<=" + ZielPos.ToString() + " ORDER BY Nummer"))
				{
					dbConn.UpdateValues("kassenbeleg", "KassenbelegID=" + zielid,
						new Parameter("Nummer", i));
					i++;
				}
				i = ZielPos + 1;
				foreach (string mynr in dbConn.getSingleColumn("SELECT KassenbelegID FROM kassenbeleg WHERE KassenblattID=" + kassenblattID.ToString() + " AND Nummer>=" + ZielPos.ToString() + " ORDER BY Nummer"))
				{
					dbConn.UpdateValues("kassenbeleg", "KassenbelegID=" + mynr,
						new Parameter("Nummer", i));
					i++;
				}
				// The setter updates the in-memory number before the same value is written to the
				// row.
				Nummer = ZielEintrag.Nummer;
				dbConn.UpdateValues("kassenbeleg", "KassenbelegID=" + ID.ToString(),
					new Parameter("Nummer", Nummer));
				return;
			}

			// Backward move, e.g. 4 to 2: entries 2 and 3 become 3 and 4, and this entry takes 2;
			// when both positions are equal the range is empty and only the entry's own number is
			// written again.
			i = ZielPos + 1;
			foreach (string mynr in dbConn.getSingleColumn("SELECT KassenbelegID FROM kassenbeleg WHERE KassenblattID=" + kassenblattID.ToString() + " AND Nummer>=" + ZielPos.ToString() + " AND Nummer < " + altePos.ToString() + " ORDER BY Nummer"))
			{
				dbConn.UpdateValues("kassenbeleg", "KassenbelegID=" + mynr,
					new Parameter("Nummer", i));
				i++;
			}
			Nummer = ZielEintrag.Nummer;
			dbConn.UpdateValues("kassenbeleg", "KassenbelegID=" + ID.ToString(),
				new Parameter("Nummer", Nummer));
		}

		/// <summary>
		/// For a new entry, discarding means deleting its row and renumbering the rest; for an
		/// existing one only the modified flag is cleared and the fields are not reloaded.
		/// </summary>
		public void Reject()
		{
			if (isNew)
			{
				Delete();
			}
			modified = false;
		}

		//in DB speichern
		public void Save()
		{
			// Only one of the two amounts may be nonzero and neither may be negative: income 50
			// with expense 0 passes, 50 with 10 throws, and both zero pass.
			if (BetragEinnahme != 0M && BetragAusgabe != 0M)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("BetragEinnahme und BetragAusgabe dürfen nicht gleichzeitig gesetzt sein."));
			}

			if (BetragEinnahme < 0M || BetragAusgabe < 0M)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("BetragEinnahme und BetragAusgabe dürfen nicht negativ sein."));
			}

			try
			{
				// BearbeiterID is written from the current user, so saving reassigns the editor in
				// the row while the bearbeiterID field keeps its old value.
				dbConn.UpdateValues("kassenbeleg", "KassenbelegID=" + ID.ToString(),
					new Parameter("KassenblattID", kassenblattID),
					new Parameter("Nummer", Nummer),
					new Parameter("dateBelegDatum", belegDatum),
					new Parameter("fpEinnahmen", betragEinnahme),
					new Parameter("fpAusgaben", betragAusgabe),
					new Parameter("aBuchungstext", buchungsText),
					new Parameter("aBelegNr1", belegNr1),
					new Parameter("aBelegNr2", belegNr2),
					new Parameter("GegenkontoID", DB_Connection.NullsafeInt(kontoID)),
					new Parameter("aGegenkontoNr", gegenkontoNr),
					new Parameter("eGegenkontoTyp", kontoArt),
					new Parameter("KostenstelleID", Kostenstelle),
					new Parameter("KostentraegerID", Kostenträger),
					new Parameter("SteuerschluesselID", stSchl),
					new Parameter("fpSteuerSatz", steuerSatz),
					new Parameter("fpSteuerBetrag", steuer),
					new Parameter("bDatevAusgelagert", datevAusgelagert),
					new Parameter("DatevSteuerschluessel", datev),
					new Parameter("BearbeiterID", user.UserID),
					new Parameter("fpBestand", bestand),
					new Parameter("bVerbucht", Verbucht));
				isNew = false;
				modified = false;
			}
			catch (ZephirDuplicateEntryException)
			{
				// A duplicate key on update is reported as a problem with the number.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten."));
			}
			catch (Exception exp)
			{
				throw exp;
			}
		}

		//Datensatz wurde modifiziert
		public void SetModified()
		{
			modified = true;
		}

		/// <summary>
		/// Treats Betrag as a gross amount and extracts the tax part, rounded to two places with
		/// Math.Round's default to-even rounding; it also stores steuer and steuerSatz. Example:
		/// 119 at 19 percent gives 119 - 119/119*100 = 19.00; 100 at 7 percent gives 100 -
		/// 93.457... = 6.54. A zero amount, a null key or a zero rate yields 0.
		/// </summary>
		public decimal SteuerBerechnen(decimal Betrag, Steuerschlüssel StSchl)
		{
			if (Betrag == 0M || StSchl == null)
			{
				steuer = 0M;
				steuerSatz = 0M;
				return steuer;
			}

			if (StSchl.Steuersatz != 0M)
			{
				steuer = Math.Round(Betrag - Betrag / (100M + StSchl.Steuersatz) * 100M, 2);
				steuerSatz = StSchl.Steuersatz;
			}
			else
			{
				steuer = 0M;
				steuerSatz = 0M;
			}

			return steuer;
		}

		// Steuerschlüsselprüfung aufgrund des Sachkontos
		public int SteuerschlüsselPrüfen(IKontoInterface Gegenkonto)
		{
			// Without an account the null key is used; the StSchl setter also refreshes the cached
			// Steuerschlüssel.
			if (Gegenkonto == null)
			{
				StSchl = Steuerschlüssel.SteuerschlüsselLaden(user, Steuerschlüssel.NullSchlüsselNummer).ID;
				return StSchl;
			}

			// Assigned to the field directly, so kontoID, kontoArt and gegenkontoNr keep their
			// previous values.
			konto = Gegenkonto;

			if (Konto.KontoArt == KontoArt.Sachkonto)
			{
				dbConn = user.Datenbankverbindung;
				// Finds the key of the Sachkonto whose Nummer equals the account's KontoNr; no
				// matching row throws.
				using (IDataReaderEx dbReader = dbConn.getResultReaderEx("SELECT * FROM steuerschluessel LEFT JOIN sachkonto ON stSchl=SteuerschluesselID WHERE sachkonto.Nummer=" + Konto.KontoNr.ToString()))
				{
					if (!dbReader.Read())
					{
						throw new ApplicationException(Sprachtools.Translate("Steuerschlüssel existiert nicht!"));
					}
					// Passing through StSchl turns a missing or invalid ID into the null key's ID.
					StSchl = dbReader.GetNullsafeInt("SteuerschluesselID");
				}
			}
			else
			{
				StSchl = Steuerschlüssel.SteuerschlüsselLaden(user, Steuerschlüssel.NullSchlüsselNummer).ID;
			}
			return StSchl;
		}

		// Buchungsregeln Kassenbuchung aufgrund der Konto un Gegenkontoart  --- Steuerschlüssel prüfen
		public void SteuerschlüsselPrüfenKomplett(IKontoInterface Gegenkonto, IKontoInterface Konto)
		{
			// Picks a tax key and its kind from the type and function of both accounts and leaves
			// them in tmpSteuerschlüssel and tmpSteuerschlüsselArt. Nothing is assigned when
			// either account is null, or when Konto is neither Kunde, Lieferant nor Sachkonto, so
			// earlier values remain. The SachKonto casts throw InvalidCastException if an account
			// of type Sachkonto is not a SachKonto instance.
			if (Konto == null || Gegenkonto == null)
			{
				return;
			}
			// For a customer, only a Mehrwertst counter account supplies its own key; every other
			// counter account gets the null key.
			if (Konto.KontoArt == KontoArt.Kunde)
			{
				if (Gegenkonto.KontoArt == KontoArt.Sachkonto && ((Sachkonto.SachKonto)Gegenkonto).Funktion == KontoFunktion.Mehrwertst)
				{
					tmpSteuerschlüssel = Gegenkonto.Steuerschlüssel.ID;
					tmpSteuerschlüsselArt = SchlüsselArt.Mehrwertsteuer;
				}
				else
				{
					//NullSchlüssel zuordnen
					tmpSteuerschlüssel = Steuerschlüssel.SteuerschlüsselLaden(user, Steuerschlüssel.NullSchlüsselNummer).ID;
					tmpSteuerschlüsselArt = SchlüsselArt.NullSchlüssel;
				}
				return;
			}

			// For a supplier the rule mirrors the customer case, with Vorst in place of
			// Mehrwertst.
			if (Konto.KontoArt == KontoArt.Lieferant)
			{
				if (Gegenkonto.KontoArt == KontoArt.Sachkonto && ((Sachkonto.SachKonto)Gegenkonto).Funktion == KontoFunktion.Vorst)
				{
					tmpSteuerschlüssel = Gegenkonto.Steuerschlüssel.ID;
					tmpSteuerschlüsselArt = SchlüsselArt.Vorsteuer;
				}
				else
				{
					//NullSchlüssel zuordnen
					tmpSteuerschlüssel = Steuerschlüssel.SteuerschlüsselLaden(user, Steuerschlüssel.NullSchlüsselNummer).ID;
					tmpSteuerschlüsselArt = SchlüsselArt.NullSchlüssel;
				}
				return;
			}

			// The checks run in order and the first match returns, so a later check only sees
			// cases the earlier ones let through.
			if (Konto.KontoArt == KontoArt.Sachkonto)
			{
				// The cast of Konto is safe here because this branch requires Konto to be a
				// Sachkonto, and && evaluates the cast only after the type check passes.
				if (Gegenkonto.KontoArt == KontoArt.Kunde && ((Sachkonto.SachKonto)Konto).Funktion == KontoFunktion.Mehrwertst)
				{
					tmpSteuerschlüssel = Konto.Steuerschlüssel.ID;
					tmpSteuerschlüsselArt = SchlüsselArt.Mehrwertsteuer;
					return;
				}
				if (Gegenkonto.KontoArt == KontoArt.Lieferant && ((Sachkonto.SachKonto)Konto).Funktion == KontoFunktion.Vorst)
				{

					tmpSteuerschlüssel = Konto.Steuerschlüssel.ID;
					tmpSteuerschlüsselArt = SchlüsselArt.Vorsteuer;
					return;
				}
				// A Geldkonto Konto with a tax counter account takes the counter account's key.
				if (Gegenkonto.KontoArt == KontoArt.Sachkonto && ((Sachkonto.SachKonto)Konto).Funktion == KontoFunktion.Geldkonto)
				{
					if (((Sachkonto.SachKonto)Gegenkonto).Funktion == KontoFunktion.Mehrwertst || ((Sachkonto.SachKonto)Gegenkonto).Funktion == KontoFunktion.Vorst)
					{
						tmpSteuerschlüssel = Gegenkonto.Steuerschlüssel.ID;
						tmpSteuerschlüsselArt = ((Sachkonto.SachKonto)Gegenkonto).Funktion == KontoFunktion.Mehrwertst ? SchlüsselArt.Mehrwertsteuer : SchlüsselArt.Vorsteuer;
						return;
					}
				}
				// This matches only a money contra account together with a Konto that has the
				// function Mehrwertst or Vorst.
				if (Gegenkonto.KontoArt == KontoArt.Sachkonto && ((Sachkonto.SachKonto)Gegenkonto).Funktion == KontoFunktion.Geldkonto && (((Sachkonto.SachKonto)Konto).Funktion == KontoFunktion.Mehrwertst || ((Sachkonto.SachKonto)Konto).Funktion == KontoFunktion.Vorst))
				{

					tmpSteuerschlüssel = Konto.Steuerschlüssel.ID;
					tmpSteuerschlüsselArt = ((Sachkonto.SachKonto)Konto).Funktion == KontoFunktion.Mehrwertst ? SchlüsselArt.Mehrwertsteuer : SchlüsselArt.Vorsteuer;
					return;
				}

				// A tax Konto paired with a KeineUmsatzbuchung counter account takes its own key.
				if (Gegenkonto.KontoArt == KontoArt.Sachkonto && ((Sachkonto.SachKonto)Gegenkonto).Funktion == KontoFunktion.KeineUmsatzbuchung)
				{
					if (((Sachkonto.SachKonto)Konto).Funktion == KontoFunktion.Mehrwertst || ((Sachkonto.SachKonto)Konto).Funktion == KontoFunktion.Vorst)
					{
						tmpSteuerschlüssel = Konto.Steuerschlüssel.ID;
						tmpSteuerschlüsselArt = ((Sachkonto.SachKonto)Konto).Funktion == KontoFunktion.Mehrwertst ? SchlüsselArt.Mehrwertsteuer : SchlüsselArt.Vorsteuer;
						return;
					}
				}
				// The reverse pairing: a KeineUmsatzbuchung Konto takes the key of a tax counter
				// account.
				if (Gegenkonto.KontoArt == KontoArt.Sachkonto && ((Sachkonto.SachKonto)Konto).Funktion == KontoFunktion.KeineUmsatzbuchung)
				{
					if (((Sachkonto.SachKonto)Gegenkonto).Funktion == KontoFunktion.Mehrwertst || ((Sachkonto.SachKonto)Gegenkonto).Funktion == KontoFunktion.Vorst)
					{
						tmpSteuerschlüssel = Gegenkonto.Steuerschlüssel.ID;
						tmpSteuerschlüsselArt = ((Sachkonto.SachKonto)Gegenkonto).Funktion == KontoFunktion.Mehrwertst ? SchlüsselArt.Mehrwertsteuer : SchlüsselArt.Vorsteuer;
						return;
					}
				}
				//NullSchlüssel zuordnen
				tmpSteuerschlüssel = Steuerschlüssel.SteuerschlüsselLaden(user, Steuerschlüssel.NullSchlüsselNummer).ID;
				tmpSteuerschlüsselArt = SchlüsselArt.NullSchlüssel;
			}
		}

		/// <summary>
		/// Returns the IDs of sheets with bVerbucht=0 that were opened by this user.
		/// </summary>
		public static IList AlleOffenenKassenblätterIDs(User User)
		{
			// Static, so no entry instance is needed; the raw column values are returned as an
			// IList.
			return User.Datenbankverbindung.getSingleColumn_Raw("SELECT KassenblattID FROM kassenblatt WHERE bVerbucht=0 AND GeoeffnetBearbeiterID=" + User.UserID.ToString());
		}
	}
}
