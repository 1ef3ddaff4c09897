/*
 * Holds one dunning proposal per business partner in the mahnvorschlag table, keyed by the
 * partner's ID. One constructor computes totals from a caller-supplied SQL query through
 * MahnungDaten, picks the dunning text and fee, and inserts the row. The other constructor loads
 * the existing row. Save writes the fields back, and QueryEditmode takes the row lock and reloads
 * the row before editing. The static UpdateOP goes through open items of a partner type, works out
 * deferral, blocking, the next dunning level and interest, and writes these onto each open item.
 */
using System;
using System.Data;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul;
using BuchungModul;
using GeschäftspartnerModul;
using WährungsModul;

using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using FiBuModul.FiBuEinrichtung;

namespace MahnwesenModul
{
	/// <summary>
	/// Repräsentiert einen Mahnvorschlag in Zephir. 
	/// </summary>
	public class MahnVorschlag: ILockableDatensatz
	{
		private DB_Connection dbConn;
		private User user;
		
		/// <summary>
		/// This row locker is keyed by KundenID and the partner ID. It is created after the insert
		/// or the load, and Save and the edit-mode members depend on it.
		/// </summary>
		private WindowsControlLibrary.DataRowLocker rowVersionInfo;
		
		public DateTime DatumAktMahn;
		public DateTime DatumZahlungsziel;

		/// <summary>
		/// Cached date of the last booking; it stays null until the DatumLtzBuch getter fills it or
		/// a value is assigned.
		/// </summary>
		private ZephirDate datumLtzBuch;
		private decimal gebühr;

		private int mahnVorschlagID;
		
		private Ansprechpartner ansp;
		/// <summary>
		/// The -1 start keeps the Ansprechpartner getter from loading anything until MahnAnsp or
		/// Load sets an ID.
		/// </summary>
		private int AnspID=-1;
		public int AnschriftID;
		private Geschäftspartner firma;
		
		private MahnStufe aktMahnStufe;
		/// <summary>
		/// Holds the level number that MahnungDaten takes from aktMahnStufe, or the value read from
		/// the row. The insert writes MaxMahnStufeOPs in its place.
		/// </summary>
		public int MahnStufe;
		public string Firmenname;
		
		public bool Mahnstatus;
		public int MaxMahnStufeOPs;
		public int AnzahlOPs;
		public decimal ZinsenOPs;
		public decimal BetragOPs;

		private string mahnText;
		
		private bool modified;
		private bool isNew;
		private int währungID;

		#region Konstruktoren
		/// <summary>
		/// list is an SQL query whose first row must supply Anzahl, Stufe, Zinsen, Restbetrag and
		/// WaehrungID. tage sets the payment deadline: with tage 14 and a database date of the 1st,
		/// dateZahlungsziel becomes the 15th.
		/// </summary>
		public MahnVorschlag(User user, Geschäftspartner firma,string list,int tage)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			this.firma = firma;
			// This must run before MahnungDaten, because MahnungDaten reads Ansprechpartner to
			// choose the language of the text.
			AnspID=MahnAnsp(firma);
			DateTime jetzt = user.Datenbankverbindung.GetDate();

			MahnungDaten(list);
			
			// When there is a dunning contact, the name and the address come from that contact;
			// otherwise they come from the partner.
			Firmenname = Ansprechpartner == null ? firma.Firmenname : Ansprechpartner.FirmBez1 + " " + Ansprechpartner.FirmBez2;
			AnschriftID = Ansprechpartner == null ? firma.Anschrift.ID : Ansprechpartner.Anschrift.ID;
			
			mahnVorschlagID = firma.ID; // Der Mahnvorschag hat dieselbe ID wie der entsprechende Geschäftspartner
			// dateLtzBuch is read through the property, which runs the booking query the first
			// time it is read.
			dbConn.InsertValues("Mahnvorschlag",
				new Parameter("MVorschlagID",mahnVorschlagID),
				new Parameter("KundenID",firma.ID),
				new Parameter("dateAktMahn",jetzt),
				new Parameter("dateZahlungsziel",jetzt.AddDays(tage)),
				new Parameter("AnspID",Ansprechpartner),
				new Parameter("AnschriftID",AnschriftID),
				new Parameter("Mahnstufe",MaxMahnStufeOPs),
				new Parameter("aFirma",Firmenname),
				new Parameter("fpBetrag",BetragOPs),
				new Parameter("fpZinsen",ZinsenOPs),
				new Parameter("AnzahlOP",AnzahlOPs),
				new Parameter("dateLtzBuch",DatumLtzBuch),
				new Parameter("fpGebuehr",Gebühr),
				new Parameter("bMahnstatus", Mahnstatus),
				new Parameter("aText", mahnText));
			 	
			rowVersionInfo = CreateRowVersionInfo();
		}
		
		public MahnVorschlag(User user, Geschäftspartner firma)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			this.firma = firma;
			Load();
		}
		#endregion
		
		#region Properties
		public int ID { get { return mahnVorschlagID; } }
		
		public string MahnText { get { return mahnText; } set { mahnText = value; } }

		/// <summary>
		/// The contact is loaded lazily on the first access while AnspID is valid, and then cached.
		/// Setting it replaces the cache but leaves AnspID unchanged.
		/// </summary>
		public Ansprechpartner Ansprechpartner 
		{
			get 
			{
				if (ansp == null && AnspID.IsValidID())
				{
					ansp = new Ansprechpartner(user, AnspID);
				}
				return ansp;
			}
			set { ansp = value; }
		}
		
		public decimal Gebühr { get { return gebühr; } set { gebühr = value; } }
		
		/// <summary>
		/// On the first read this takes the latest document date of bookings joined to accounts
		/// with eFunktion 3. If the query returns null, it uses the current database date. Later
		/// reads use the cached value.
		/// </summary>
		public DateTime DatumLtzBuch 
		{ 
			get
			{
				if (datumLtzBuch == null)
				{
					string ltzBuchung = dbConn.gettext("SELECT MAX(dateBelegDatum) FROM buchung b LEFT JOIN sachkonto sk ON sk.Nummer=b.KontoSoll OR sk.Nummer=b.KontoHaben " +
					                                   "WHERE eFunktion=3");
					if (ltzBuchung != null)
						datumLtzBuch = new ZephirDate(DB_Connection.DBStringToDate(ltzBuchung));
				    else
				        datumLtzBuch = new ZephirDate(user.Datenbankverbindung.GetDate());
				}
				return datumLtzBuch.Date;
			} 
			set { datumLtzBuch = new ZephirDate(value); }
		}

				public Geschäftspartner Firma { get { return firma; } }
		public WindowsControlLibrary.AnschriftControls.Anschrift Anschrift { get { return new WindowsControlLibrary.AnschriftControls.Anschrift(AnschriftID); } }

		#endregion Properties
		
		#region Allgemeine Funktionen
		/// <summary>
		/// Reads the row by KundenID and throws if no row exists. It ends by creating a new row
		/// locker for the loaded row.
		/// </summary>
		private void Load()// Laden des Mahnvorschlags
		{
			using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM mahnvorschlag WHERE KundenID="+firma.ID))
			{
				if (!reader.Read())
					throw new ApplicationException(Sprachtools.Translate("Der MahnVorschlag konnte nicht gefunden werden."));
	
				mahnVorschlagID = reader.GetInt32("MVorschlagID");
				
				// The value is assigned through the property, so the cache is filled and the
				// getter's query never runs.
				DatumLtzBuch       = DatabaseLibrary.DB_Connection.DBStringToDateTime(reader["dateLtzBuch"].ToString());
				DatumAktMahn       = DatabaseLibrary.DB_Connection.DBStringToDateTime(reader["dateAktMahn"].ToString());
				DatumZahlungsziel  = DatabaseLibrary.DB_Connection.DBStringToDateTime(reader["dateZahlungsziel"].ToString());
				BetragOPs          = reader.GetDecimal("fpBetrag");
				ZinsenOPs          = reader.GetDecimal("fpZinsen");
				Gebühr             = reader.GetDecimal("fpGebuehr");
				AnspID        	   = DB_Connection.DBToInt(reader["AnspID"]);
				AnschriftID        = DB_Connection.DBToInt(reader["AnschriftID"]);
				MahnStufe          = reader.GetInt32("Mahnstufe");
				AnzahlOPs          = reader.GetInt32("AnzahlOP");
				Firmenname         = reader.GetString("aFirma");
				Mahnstatus		   = reader.GetBoolean("BMahnstatus");
				mahnText           = reader.GetString("aText");
			}
			rowVersionInfo = CreateRowVersionInfo();
		}
		
		/// <summary>
		/// Updates the row by MVorschlagID, which equals the partner ID. MaxMahnStufeOPs is not
		/// written. Afterwards it calls Modify on the row locker and clears the modified flag.
		/// </summary>
		public void Save()
		{
			dbConn.UpdateValues("Mahnvorschlag", "MVorschlagId="+mahnVorschlagID,
				new Parameter("dateAktMahn",DatumAktMahn),
				new Parameter("dateZahlungsziel",DatumZahlungsziel),
				new Parameter("AnspID",Ansprechpartner),
				new Parameter("AnschriftID",AnschriftID),
				new Parameter("aFirma",Firmenname),
				new Parameter("dateLtzBuch",DatumLtzBuch),
				new Parameter("Mahnstufe",MahnStufe),
				new Parameter("fpBetrag",BetragOPs),
				new Parameter("fpZinsen",ZinsenOPs),
				new Parameter("AnzahlOP",AnzahlOPs),
				new Parameter("fpGebuehr",Gebühr),
				new Parameter("BMahnstatus", Mahnstatus),
				new Parameter("aText", mahnText));
			rowVersionInfo.Modify();
			modified = false;
		}
		
		public void Delete()
		{
			dbConn.nonquery("DELETE FROM mahnvorschlag WHERE MVorschlagID=" + ID);
		}
		
		/// <summary>
		/// Only a proposal flagged as new through IsNew is deleted; the modified flag is cleared in
		/// every case.
		/// </summary>
		public void Reject()
		{
			if (isNew)
			{
				modified = false;
				Delete();
			}
			modified = false;
		}
		#endregion Allgemeine Funktionen
		
		/// <summary>
		/// Returns the ID of one contact of the partner that has bMahnung set, or 0 when the query
		/// gives no result.
		/// </summary>
		private int MahnAnsp(Geschäftspartner firma)
		{
			object result = dbConn.getScalar("SELECT AnspID FROM ansprechpartner WHERE bMahnung>0 AND KundenID="+firma.ID+" LIMIT 1");
			if (result != null)
			{
				return Convert.ToInt32(result);
			}
			return 0;
		}
		
		/// <summary>
		/// The counters are reset first, so an empty result leaves zero items, level 0, no fee and
		/// Mahnstatus false. The currency starts as the client's currency, so only a different
		/// currency from the query leads to conversion.
		/// </summary>
		public void MahnungDaten(string list)
		{
			try
			{
				AnzahlOPs = 0;
				ZinsenOPs = 0;
				BetragOPs = 0;
				MaxMahnStufeOPs = 0;
				währungID = User.Current.Mandant.WährungID;

				using (IDataReaderEx reader = dbConn.getResultReaderEx(list))
				{
					if (reader.Read())
					{
						AnzahlOPs = reader.GetInt32("Anzahl");
						MaxMahnStufeOPs = reader.GetInt32("Stufe");
						ZinsenOPs = WindowsControlLibrary.FMath.Round(reader.GetDecimal("Zinsen"));
						BetragOPs = WindowsControlLibrary.FMath.Round(reader.GetDecimal("Restbetrag"));
						währungID = reader.GetInt32("WaehrungID");
					}
				}
				// With no open items, level 0 is used whatever value Stufe holds.
				aktMahnStufe = AnzahlOPs > 0 ? new MahnStufe(user, MaxMahnStufeOPs) : new MahnStufe(user, 0);
				
				// The text language is the contact's language, else the language of the partner's
				// country, else the client's language. An empty text in the first two cases falls
				// back to the client's language.
				if (Ansprechpartner != null && Ansprechpartner.SprachID.IsValidID())
				{
					mahnText = aktMahnStufe.MahnText[Ansprechpartner.SprachID];
					if (mahnText == "")
						mahnText = aktMahnStufe.MahnText[User.Current.Mandant.SprachID];
				}
                else if (firma.Anschrift != null && firma.Anschrift.LandID.IsValidID())
                {
                    Stammdaten.Länder.Land land = new Stammdaten.Länder.Land(firma.Anschrift.LandID);

                    mahnText = aktMahnStufe.MahnText[land.SpracheID];
                    if (mahnText == "")
                        mahnText = aktMahnStufe.MahnText[User.Current.Mandant.SprachID];
                }
				else
				{
					mahnText = aktMahnStufe.MahnText[User.Current.Mandant.SprachID];
				}
				
				Mahnstatus = AnzahlOPs > 0;
				// A foreign currency converts the fee by multiplying it with Kurs and rounding: a
				// fee of 5.00 with Kurs 1.1 gives 5.50.
				if (währungID != User.Current.Mandant.WährungID)
				{
					Währung währung = Währung.GetByID(währungID);
					Gebühr = AnzahlOPs > 0 ? WindowsControlLibrary.FMath.Round(aktMahnStufe.Gebühr * währung.Kurs) : 0;
				}
				else
				{
					Gebühr = AnzahlOPs > 0 ? aktMahnStufe.Gebühr : 0;
				}
				
				MahnStufe = aktMahnStufe.MahnStufeNr;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		
		#region ILockableDatensatz Member
		
		public bool IsNew { get { return isNew; } set { isNew = value; } }
		public void SetModified() { modified = true; }
		public bool Modified { get { return modified; } }
		
		private WindowsControlLibrary.DataRowLocker CreateRowVersionInfo()
		{
			return new WindowsControlLibrary.DataRowLocker(user, "MahnVorschlag", "KundenID", firma.ID);
		}

		public bool Editiermodus
		{
			get { return rowVersionInfo.Editiermodus; }
		}
		
		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}

		/// <summary>
		/// When the lock is granted, the row is reloaded so that editing starts from the stored
		/// values. A lock held by another user is turned into an ApplicationException that names
		/// that user.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				return false;
			}
			catch (WindowsControlLibrary.EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Vorschlag kann nicht bearbeitet werden, da er bereits von {0} bearbeitet wird.", ex.User.VollName));
			}
		}
		#endregion
		
		#region Statische Funktionen

		/// <summary>
		/// Processes every open item of partners of the given type whose eStatus is not 0 and whose
		/// bZVSammel is 0. Grace days and the dunning rhythm come from the item when they are
		/// non-zero, and from the accounting parameters otherwise.
		/// </summary>
		public static void UpdateOP(User user, FiBuModul.Base.GeschäftspartnerTyp typ)
		{
			try
			{
				FiBuParameter sFiBu = FiBuParameter.GetFibuParameter(user);
				var jetzt = user.Datenbankverbindung.GetDate();
				bool mahnVorschlag = true;
				bool mahnen = false;
				bool mitMahnstufe = true;
				bool stunden = false;
				decimal zinsen = 0;
				
				#region Select Mahnungen
				string selectMahnungen = "SELECT OPID," +
										 "op.MahnStufe," +
										 "bMahnstatus," +
										 "bMahnVorschlag," +
										 "fpRestbetragHaben," +
										 "fpRestbetragSoll," +
										 "dateFaelligOhneSK," +
										 "bStunden," +
										 "fpZinsen," +
										 "bMahnsperre," +
										 "op.dateLtzMahn," +
										 "dateNeuFaellig," +
										 "MahnRhythmus," +
										 "Kulanztage1," +
										 "Kulanztage2," +
										 "Kulanztage3," +
										 "eTyp," +
										 "eOPTyp," +
										 "op.eZahlungsart " +
										 "FROM offene_posten op " +
										 "LEFT JOIN kunden k ON k.KundenID=op.KundenID " +
										 "WHERE k.eTyp=" + typ.ID + " " +
										 "AND op.eStatus<>" + 0 + " " +
										 "AND bZVSammel=0";
				#endregion
				#region Schleife
				int tageDifferenz = 0;
	
				DatabaseLibrary.ZephirDataTable liste = new DatabaseLibrary.ZephirDataTable(user.Datenbankverbindung, selectMahnungen);
				liste.First();
				while (!liste.EOF)
				{
					// The per-item flags are reset here so that one item's result does not carry
					// over to the next.
					mahnVorschlag = true;
					stunden = false;
					mitMahnstufe = true;
					zinsen = 0;
					
					var faelligkeit = liste.GetDateTime("dateFaelligOhneSK").Date;
					// Counts the days overdue from the due date without discount; the count is
					// negative before that date.
					tageDifferenz = jetzt.Subtract(faelligkeit).Days;
					
					#region Stundung prüfen
					// An item is deferred and not proposed when a new due date is set, that date
					// is not before the current database time, and bStunden is on.
					if (liste.GetZephirDate("dateNeuFaellig") != null)
					{
						if (liste.GetZephirDate("dateNeuFaellig") >= jetzt && liste.GetBoolean("bStunden"))
						{
							mahnVorschlag = false;
							stunden = true;
						}
						else
						{
							stunden = false;
						}
					}
					#endregion Stundung prüfen
					#region auf Mahnsperre und Zahlungsart checken
					// Despite its name, mahnen holds the dunning block flag. A blocked item, or a
					// customer item paid by direct debit, is not proposed.
					mahnen = liste.GetBoolean("bMahnsperre");
					
					if (mahnen || 
						(FiBuModul.Base.GeschäftspartnerTyp.GetByID(liste.GetInt32("eTyp")) == FiBuModul.Base.GeschäftspartnerTyp.Kunde && 
						FiBuModul.Base.ZahlungsArt.GetByID(liste.GetInt32("eZahlungsart")) == FiBuModul.Base.ZahlungsArt.Lastschrift))
						
						mahnVorschlag = false;
					#endregion auf Mahnsperre und Zahlungsart checken
					#region hochsetzen der Mahnstufe
					MahnStufe MSaktuell = null;
					ZephirDate letzteMahnung = liste.GetZephirDate("dateLtzMahn");
					int maxTage = liste.GetInt32("Kulanztage1") == 0 ? sFiBu.MahnStufe1.Kulanztage : liste.GetInt32("Kulanztage1");
					
					
					// Example: an item due on the 1st with 10 grace days counts from the 11th on.
					// Before that it gets level 0 and no raise.
					if (jetzt >= faelligkeit.AddDays(maxTage))
					{
						
						if (letzteMahnung == null)
						{
							mitMahnstufe = true;
							MSaktuell = new MahnStufe(user, 1);
						}
						else
						{
							// At level 0 the due date is stored as the last dunning date and
							// mitMahnstufe stays true, so the item moves to level 1. Levels 1 and
							// 2 use their own grace days, and higher levels use the dunning
							// rhythm, each counted from the last dunning date.
							switch (liste.GetInt32("MahnStufe"))
							{
								case 0:
									letzteMahnung = faelligkeit;
									user.Datenbankverbindung.nonquery("UPDATE offene_posten SET dateLtzMahn="+ DbTools.DateToDBValue(letzteMahnung) + " WHERE OPID=" + liste.GetString("OPID"));
									break;
								case 1:
									maxTage = liste.GetInt32("Kulanztage2") == 0 ? sFiBu.MahnStufe2.Kulanztage : liste.GetInt32("Kulanztage2");
									mitMahnstufe = jetzt >= letzteMahnung.Date.AddDays(maxTage) ? true : false;
									break;
								case 2:
									maxTage = liste.GetInt32("Kulanztage3") == 0 ? sFiBu.MahnStufe3.Kulanztage : liste.GetInt32("Kulanztage3");
									mitMahnstufe = jetzt >= letzteMahnung.Date.AddDays(maxTage) ? true : false;
									break;
								default:
									maxTage = liste.GetInt32("MahnRhythmus") == 0 ? sFiBu.MahnRhythmus : liste.GetInt32("MahnRhythmus");
									mitMahnstufe = jetzt >= letzteMahnung.Date.AddDays(maxTage) ? true : false;
									break;
							}
							
							// Example: an item at level 1 with Kulanztage2 of 14 and a last
							// dunning on the 1st moves to level 2 from the 15th on; before that it
							// stays at level 1.
							MSaktuell = new MahnStufe(user, liste.GetInt32("MahnStufe") + (mitMahnstufe == true ? 1 : 0));
						}
					}
					else
					{
						mitMahnstufe = false;
						MSaktuell = new MahnStufe(user, 0);
					}
					#endregion hochsetzen der Mahnstufe
					#region Zinsen berechnen
					// Interest is (debit remainder − credit remainder) × rate / 100 / 360 × days
					// overdue. Example: 1000 open at 9 % for 40 days gives 1000 × 9 / 100 / 360 ×
					// 40 = 10.00.
					if (mahnVorschlag)
						zinsen = WindowsControlLibrary.FMath.Round((liste.GetDecimal("fpRestbetragSoll") - liste.GetDecimal("fpRestbetragHaben")) * MSaktuell.Zinssatz / 100 / 360 * tageDifferenz);
					#endregion Zinsen berechnen
					
					#region Mahnungsupdate
					// Each item is locked, updated and released. If any of these steps throws, the
					// item is skipped and the loop continues.
					OffenePosten op = new OffenePosten(user, liste.GetInt32("OPID"));
					
					try
					{
						op.QueryEditmode();
						// The item's MahnVorschlag receives the level-raise flag, and Mahnen
						// receives the proposal flag.
						op.MahnVorschlag = mitMahnstufe;
						op.Stunden = stunden;
						op.Mahnen = mahnVorschlag;
						op.Zinsen = zinsen;
						op.Save();
						op.LeaveEditmode();
					}
					catch
					{
						// Datensatz war beim Editieren bereits durch einen anderen Benutzer gesperrt...
					}
					#endregion Mahnungsupdate
				
					liste.Next();
				}              
			}
				#endregion
			catch (ApplicationException ax)
			{
				throw ax;
			}
		}
		
		/// <summary>
		/// Removes every proposal row in one TRUNCATE statement.
		/// </summary>
		public static void DeleteAll(DB_Connection dbConn)
		{
			dbConn.nonquery("TRUNCATE mahnvorschlag");
		}
		#endregion
	}
}
