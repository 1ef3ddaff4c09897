/*
 * Stores how a purchase unit (EK) and a sales unit (VK) relate, including quantities and a factor
 * to stock, as one row of einheitenumrechnung. The constructor that takes an ID loads the row at
 * once. The other constructor starts a new record with an empty name in the current user's
 * language. Save inserts first when the record is new and then always writes the same values with
 * an update. Each database operation runs in its own transaction, and a failure rolls it back and
 * throws an ApplicationException with a translated message.
 */
using System;

namespace WaWi.Artikel.Artikelstamm
{
	using DatabaseLibrary;
	using DatabaseLibrary.JSON;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.SpecialControls.Einheiten;
	using System.Collections;

	public class Einheitenumrechnung
	{
		private User user;
		private DB_Connection dbConn;

		public int EinheitenumrechnungsID;
		/// <summary>
		/// Holds the name as JSON; its JSON text is stored in aBezeichnung.
		/// </summary>
		private ZJson zjBez;
		private ZJson zjBezeichnung;

		/// <summary>
		/// These defaults (Stück units, quantities 1, factor 1) are what a new record saves if
		/// nothing is changed.
		/// </summary>
		public WaWiEinheit EinheitEK = WaWiEinheit.StückEinheit;
		public WaWiEinheit EinheitVK = WaWiEinheit.StückEinheit;
		public decimal MengeEK = 1;
		public decimal MengeVK = 1;
		/// <summary>
		/// The factor exactly as stored in fpFaktor. bFaktorLagerZuEk, stored as bFaktorVkZuEk,
		/// marks that it is given in the reverse direction.
		/// </summary>
		public decimal faktorEkZuLager = 1;
		public bool bFaktorLagerZuEk  = false;
		private bool isnew  = false;

		/// <summary>
		/// Loads immediately, so an ID with no row makes construction throw.
		/// </summary>
		public Einheitenumrechnung(User User,int ID)
		{
			user = User;
			dbConn = User.Datenbankverbindung;
			this.EinheitenumrechnungsID = ID;
			Load();
		}

		public Einheitenumrechnung(User User)
		{
			user = User;
			dbConn = User.Datenbankverbindung;
			zjBez = new ZJson(User.Current.ISO639_2B);
			isnew = true;
		}

		/// <summary>
		/// Write-only; reads go through the display and calculation getters below.
		/// </summary>
		public decimal FaktorEkZuLager
		{
			set { faktorEkZuLager = value; }
		}

		public decimal FaktorEkZuLagerZurAnzeige
		{
			get { return faktorEkZuLager; }
		}

		/// <summary>
		/// Inverts the stored factor when the reverse flag is set. For example, a factor of 4 gives
		/// 0.25 with the flag and 4 without it; a zero factor with the flag throws
		/// DivideByZeroException.
		/// </summary>
		public decimal FaktorEkZuLagerZurBerechnung
		{
			get 
			{
				if(bFaktorLagerZuEk)
				{
					return 1 / faktorEkZuLager;
				}
				else
				{
					return faktorEkZuLager;
				}
			}
		}

		public string Bez
		{
			get { return zjBez.GetString(); }
			set { zjBez.SetString(value); }
		}

		/// <summary>
		/// Any failure rolls back, and the original message is replaced by the translated one.
		/// </summary>
		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();
				dbConn.nonquery("DELETE FROM einheitenumrechnung WHERE EinheitenumrechnungID=" + this.EinheitenumrechnungsID.ToString());
				dbConn.Commit();
			}
			catch (System.Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Einheitenumrechnung #{0} aufgetreten.", this.EinheitenumrechnungsID ));
			}
		}

		/// <summary>
		/// The next free ID is taken inside the same transaction as the insert. The field is
		/// assigned before the insert, so after a failure it still holds that ID.
		/// </summary>
		private void Insert()
		{
				
			try
			{
				dbConn.BeginTransaction();

				EinheitenumrechnungsID=dbConn.NextAvailableID("einheitenumrechnung", "EinheitenumrechnungID");
				dbConn.InsertValues("einheitenumrechnung",new Parameter("EinheitenumrechnungID",this.EinheitenumrechnungsID),
					new Parameter("aBezeichnung",zjBez.JSON),
					new Parameter("fpMengeEK",MengeEK),
					new Parameter("fpMengeVK",MengeVK),
					new Parameter("bFaktorVkZuEk",bFaktorLagerZuEk),
					new Parameter("fpFaktor",FaktorEkZuLagerZurAnzeige),
					new Parameter("eEkEinheitModus",EinheitEK.Modus),
					new Parameter("eVkEinheitModus",EinheitVK.Modus),
					new Parameter("VkEinheitID",EinheitVK.ID),
					new Parameter("EkEinheitID",EinheitEK.ID));

				dbConn.Commit();
			}
			catch (System.Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Einfügen in die Tabelle Einheitenumrechnung aufgetreten."));
			}
		}

		/// <summary>
		/// A missing row throws inside the try. That exception is caught below and thrown again
		/// with the same translated message.
		/// </summary>
		public void Load()
		{
			try
			{
				using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM einheitenumrechnung WHERE EinheitenumrechnungID=" + EinheitenumrechnungsID.ToString()))
				{
					if (!dr.Read())
						throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Einheitenumrechnung #{0} aufgetreten.", this.EinheitenumrechnungsID));

					zjBez = new ZJson(User.Current.ISO639_2B,dr.GetString("aBezeichnung"));
					MengeEK = dr.GetDecimal("fpMengeEK");
					MengeVK = dr.GetDecimal("fpMengeVK");
					// Goes through the write-only property, which sets faktorEkZuLager.
					FaktorEkZuLager = dr.GetDecimal("fpFaktor");
					bFaktorLagerZuEk = dr.GetBoolean("bFaktorVkZuEk");
					// Builds each unit from the unit table by ID, using the mode cast from its
					// stored integer.
					EinheitEK = new WaWiEinheit(EinheitenTabelle.GetEinheitByID(dr.GetInt32("EkEinheitID")),(WaWiEinheitModus)(dr.GetInt32("eEkEinheitModus")));
					EinheitVK = new WaWiEinheit(EinheitenTabelle.GetEinheitByID(dr.GetInt32("VkEinheitID")),(WaWiEinheitModus)(dr.GetInt32("eVkEinheitModus")));
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Einheitenumrechnung #{0} aufgetreten.", this.EinheitenumrechnungsID));
			}
		}

		/// <summary>
		/// For a new record, Insert writes the row and the update then writes the same values in a
		/// second transaction. isnew is cleared only after Insert succeeds.
		/// </summary>
		public void Save()
		{
			try
			{
				if (isnew)
				{
					Insert();
					isnew = false;
				}

				dbConn.BeginTransaction();
				dbConn.UpdateValues("einheitenumrechnung",
					"EinheitenumrechnungID=" + this.EinheitenumrechnungsID.ToString(),
					new Parameter("aBezeichnung",zjBez.JSON),
					new Parameter("fpMengeEK",MengeEK),
					new Parameter("fpMengeVK",MengeVK),
					new Parameter("bFaktorVkZuEk",bFaktorLagerZuEk),
					new Parameter("fpFaktor",FaktorEkZuLagerZurAnzeige),
					new Parameter("eEkEinheitModus",EinheitEK.Modus),
					new Parameter("eVkEinheitModus",EinheitVK.Modus),
					new Parameter("EkEinheitID",EinheitEK.ID),
					new Parameter("VkEinheitID",EinheitVK.ID)
					);
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Update der Einheitenumrechnung #{0} aufgetreten.", this.EinheitenumrechnungsID));
			}
		}

		/// <summary>
		/// Returns the IDs as boxed ints in an ArrayList; an empty table gives an empty list.
		/// </summary>
		public static IList LadeIDList(User User)
		{
			DB_Connection DBC = User.Datenbankverbindung;
			IList lResult = new ArrayList();
			try
			{
				using (IDataReaderEx dr = DBC.getResultReaderEx("SELECT EinheitenumrechnungID FROM einheitenumrechnung"))
				{
					int iEinheitenumrechnungsID;
					while (dr.Read())
					{
						iEinheitenumrechnungsID = dr.GetInt32("EinheitenumrechnungID");
						lResult.Add(iEinheitenumrechnungsID);
					}
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Einheitenumrechnung-ID's aufgetreten."));
			}
			return lResult;
		}
	}
}
