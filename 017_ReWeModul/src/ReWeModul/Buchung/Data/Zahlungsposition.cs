/*
 * Wraps one row of the zahlungsposition table: one constructor inserts a new row tied to a
 * Zahlung, and the other loads an existing row by its ID. The public fields and properties hold
 * bank, name, amount and purpose-text values in memory only, until Save writes them all back to
 * that row. Kunde, OffenePosten and OPZahlungZuordnung load their related objects on first access
 * and then return the cached result. Delete removes the linked opzahlungzuordnung rows and then
 * the position row itself.
 */
using BuchungModul;
using System;
using System.Collections;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WaWi;
using WaWi.Geschäftspartner;
using DatabaseLibrary;

namespace ReWeModul.Buchung.Data
{
	public class Zahlungsposition
	{
		private User user;
		private DB_Connection dbConn;

		private Kunden kunde;
		private IList opList;
		private IList positionList;

		public decimal Betrag;
		public decimal OPBetrag;
		public decimal SkontoBetrag;
		private int zahlungID;
		private int zahlungspositionID;

		#region Kundeninformation
		private string iban;
	    public string KundenNummer;
		public string KundenOrt;
		public string KundenStrasse;
		private string name;
		private string name2;
		private string name3;
		private string swift;
		private long blz;
		private long kontoNr;
		public string VZweck1;
		public string VZweck2;
		public string VZweck3;
		public string VZweck4;
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Inserts a row right away with only ZahlungID filled in, so ID is valid at once. The
		/// other columns stay unset in the database until Save runs.
		/// </summary>
		public Zahlungsposition(User User, Zahlung Zahlung)
		{
			user=User;
			dbConn=user.Datenbankverbindung;
			
			this.zahlungID = Zahlung.ID;
			
			this.zahlungspositionID=dbConn.InsertValues_ID("zahlungsposition", 
				new DatabaseLibrary.Parameter("ZahlungID",zahlungID));
		}

		/// <summary>
		/// Reads every stored column into the fields. If no row has this ID, it throws an
		/// ApplicationException with a translated message instead of leaving an empty object.
		/// </summary>
		public Zahlungsposition(User User, int ID)
		{
			user=User;
			dbConn=user.Datenbankverbindung;
			
			this.zahlungspositionID = ID;
			
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM zahlungsposition WHERE ZahlungspositionID=" + ID, Array.Empty<Parameter>()))
			{
				if (!dr.Read())
					throw new ApplicationException(Sprachtools.Translate("Die Zahlungsposition konnte nicht gefunden werden."));

				this.zahlungID = dr.GetNullsafeInt("zahlungID");
				iban=dr.GetString("aIBAN");
				swift=dr.GetString("aSWIFT");
				kontoNr=dr.GetInt64("Kontonummer");
				blz=dr.GetInt64("BLZ");
				name=dr.GetString("aFirmenname");
				name2=dr.GetString("aFirmenname2");
				name3=dr.GetString("aFirmenname3");
			
				Betrag=(decimal)dr.GetDecimal("fpBetrag");
				OPBetrag=(decimal)dr.GetDecimal("fpOPBetrag");
				SkontoBetrag=(decimal)dr.GetDecimal("fpSkonto");
			
				KundenNummer=(string)dr["aKundenNummer"];
				KundenOrt=(string)dr["aOrt"];
			
				VZweck1=(string)dr["aVerwZweck1"];
				VZweck2=(string)dr["aVerwZweck2"];
				VZweck3=(string)dr["aVerwZweck3"];
				VZweck4=(string)dr["aVerwZweck4"];

				dr.Close();
			}
		}
		#endregion

		#region Eigenschaften

		/// <summary>
		/// The first character of KundenNummer is dropped and the rest is converted to an int for
		/// the lookup. For example, "D1001" becomes 1001. The loaded customer is cached, so later
		/// changes to KundenNummer do not reload it.
		/// </summary>
		public WaWi.Geschäftspartner.Kunden Kunde
		{
			get
			{
				if(kunde==null)
				{
					string str = KundenNummer.Substring(1,KundenNummer.Length-1);
					kunde = Kunden.KundeLaden(Convert.ToInt32(str));
				}
				return kunde;
			}
		}

		/// <summary>
		/// Each OPID in the opzahlungzuordnung rows for this position becomes one OffenePosten. The
		/// list is built once and never refreshed, so assignments added later in the same
		/// instance's lifetime stay invisible.
		/// </summary>
		public System.Collections.IList OffenePosten
		{
			get {
				if( opList==null )
				{
					opList = new System.Collections.ArrayList();

					foreach (string str in dbConn.getSingleColumn("SELECT OPID FROM opzahlungzuordnung WHERE ZahlungspositionID="+ID, Array.Empty<Parameter>()))
					{
						OffenePosten op = new OffenePosten(user, int.Parse(str));
						opList.Add(op);
					}
				}
				return opList;
			}
		}

		/// <summary>
		/// This reads the same assignment rows as OffenePosten but takes the opZahlungID column.
		/// Each value is wrapped as an OPZahlungZuordnung, and the list is cached after the first
		/// access in the same way.
		/// </summary>
		public System.Collections.IList OPZahlungZuordnung
		{
			get {
				if( positionList==null )
				{
					positionList = new System.Collections.ArrayList();

					foreach (string str in dbConn.getSingleColumn("SELECT opZahlungID FROM opzahlungzuordnung WHERE ZahlungspositionID="+ID, Array.Empty<Parameter>()))
					{
						OPZahlungZuordnung op = new OPZahlungZuordnung(user, int.Parse(str));
						positionList.Add(op);
					}
				}
				return positionList;
			}
		}
		
		public string Firmenname
		{
			get { return name; }
			set { name = value; }
		}
		public string Firmenname2
		{
			get { return name2; }
			set { name2 = value; }
		}
		public string Firmenname3
		{
			get { return name3; }
			set { name3 = value; }
		}
		#endregion

		#region Properties

		public string IBAN
		{
			get { return iban; }
			set { iban = value; }
		}

		public long KontoNr
		{
			get { return kontoNr; }
			set { kontoNr = value; }
		}

		public long BLZ
		{
			get { return blz; }
			set { blz = value; }
		}

		public int ID
		{
			get { return zahlungspositionID; }
		}

		public int ZahlungID
		{
			get { return zahlungID; }
		}

		public string SWIFT
		{
			get { return swift; }
			set { swift = value; }
		}
		#endregion

		#region Methoden
		/// <summary>
		/// The assignment rows are removed first so that no opzahlungzuordnung entry is left
		/// pointing at the deleted position.
		/// </summary>
		public void Delete()
		{
			dbConn.DeleteMultipleRows("opzahlungzuordnung", "ZahlungspositionID="+ID);
			dbConn.DeleteRow("zahlungsposition", "ZahlungspositionID="+ID);
		}

		/// <summary>
		/// Overwrites every mapped column of this row with the current in-memory values, including
		/// the name, amount and purpose fields. Anything not set since loading or creation is
		/// written back as it stands.
		/// </summary>
		public void Save()
		{
			dbConn.UpdateValues("zahlungsposition", "ZahlungspositionID="+ID, 
				new DatabaseLibrary.Parameter("ZahlungID", DatabaseLibrary.DB_Connection.NullsafeInt(ZahlungID)),
				new DatabaseLibrary.Parameter("aIBAN", iban),
				new DatabaseLibrary.Parameter("aSWIFT", swift),
				new DatabaseLibrary.Parameter("Kontonummer", kontoNr),
				new DatabaseLibrary.Parameter("BLZ", blz),
				new DatabaseLibrary.Parameter("fpBetrag", Betrag),
				new DatabaseLibrary.Parameter("fpOPBetrag", OPBetrag),
				new DatabaseLibrary.Parameter("fpSkonto", SkontoBetrag),
				new DatabaseLibrary.Parameter("aKundenNummer", KundenNummer),
				new DatabaseLibrary.Parameter("aOrt", KundenOrt),
				new DatabaseLibrary.Parameter("aFirmenname", name),
				new DatabaseLibrary.Parameter("aFirmenname2", name2),
				new DatabaseLibrary.Parameter("aFirmenname3", name3),
				new DatabaseLibrary.Parameter("aVerwZweck1", VZweck1),
				new DatabaseLibrary.Parameter("aVerwZweck2", VZweck2),
				new DatabaseLibrary.Parameter("aVerwZweck3", VZweck3),
				new DatabaseLibrary.Parameter("aVerwZweck4", VZweck4));
		}
		#endregion
	}
}
