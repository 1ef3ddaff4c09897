/*
 * Loads, saves and deletes rows of the quellenkategorien table, each row linked to a place (ort)
 * and optionally to a tax key (steuerschluessel). The ID constructor reads the row at once through
 * Laden. Speichern inserts or updates depending on Isnew, and inside the same transaction
 * SpeichernIntervall copies the chosen interval to every category whose place has the same name.
 * The static loaders first read matching IDs and then build one instance per ID, so each result
 * row costs its own Laden query. Every instance method uses the connection captured from
 * User.Current at construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.AuswertungsAufbau.Quellensteuer;
using FiBuModul.Base;
using Stammdaten.Orte;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

	
namespace FiBuModul.Steuerschlüssel.Quellensteuerschlüssel
{
	public class QuellenSteuerschlüsselKategorie
	{
		/// <summary>
		/// Taken from the current user in both constructors, so the object stays bound to the
		/// connection of whoever was logged in when it was created.
		/// </summary>
		private DB_Connection dbConn;

		//Attribute
		private Abrechnungsintervall qStintervall;
		private bool dienstleistung;
		private decimal steuersatz;
		private int ortID;

		private int qStID;
		private int qStKategorieID;
		private int qStNummer;

		private string bezeichnung;
		private string nummer;
		private string ortsbezeichnung;

		/// <summary>
		/// Only the parameterless constructor sets this to true, and only a successful insert in
		/// Speichern clears it, so it decides between insert and update.
		/// </summary>
		public bool Isnew;
		/// <summary>
		/// This class only ever clears it. Outside code must set it to true before assigning OrtID
		/// if the place name should be looked up again.
		/// </summary>
		public bool Ismodified;

		public SchlüsselArt Schlüsselart = SchlüsselArt.QuellensteuerGwSt;

		public QuellenSteuerschlüsselKategorie()
		{
			dbConn = User.Current.Datenbankverbindung;
			Isnew = true;
			ortID = 0;
		}

		/// <summary>
		/// Loads immediately and throws ApplicationException if the row is missing. Isnew stays
		/// false, so a later Speichern updates the row.
		/// </summary>
		public QuellenSteuerschlüsselKategorie( int ID )
		{
			dbConn = User.Current.Datenbankverbindung;

			qStKategorieID = ID;
			Laden();
		}

		public Abrechnungsintervall QStintervall
		{
			get
			{
				// A category without a stored interval falls back to Zweimonatlich on first read,
				// and that value is kept in the field from then on.
				if (qStintervall == null)
				{
					qStintervall = Abrechnungsintervall.Zweimonatlich;
				}
				return qStintervall;
			}
			set { qStintervall = value; }
		}

		public bool Dienstleistung
		{
			get { return dienstleistung; }
			set { dienstleistung = value; }
		}

		public decimal Steuersatz
		{
			get { return steuersatz; }
			set { steuersatz = value; }
		}

		public int ID
		{
			get { return qStKategorieID; }
			set { qStKategorieID = value; }
		}

		public int OrtID
		{
			get { return ortID; }
			set 
			{ 
				ortID = value;
                // While Laden runs, Ismodified is false, so no Ort query happens there; the name
                // comes from the joined aOrt column instead.
                if (DatensatzToolkit.IsValidID(ortID) && Ismodified)
                {
                    Stammdaten.Orte.Ort Ort = new Ort(ortID);
                    ortsbezeichnung = Ort.Ortsname;
                }
			}
		}

		public int QStID
		{
			get { return qStID; }
			set { qStID = value; }
		}

		public int QStNummer
		{
			get { return qStNummer; }
			set { qStNummer = value; }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}

		public string Nummer
		{
			get { return nummer; }
			set { nummer = value; }
		}

		public string Ortsbezeichnung
		{
			get { return ortsbezeichnung; }
			set { ortsbezeichnung = value; }
		}

		/// <summary>
		/// Runs only from Speichern. Any failure, including one in SpeichernIntervall, rolls back
		/// both steps and replaces the original exception with a generic ApplicationException.
		/// </summary>
		private void Einfügen()
		{
			try
			{
				dbConn.BeginTransaction();

				// The generated key replaces qStKategorieID, so later update and delete calls
				// address the new row. Reading QStintervall here also fills the field that
				// SpeichernIntervall relies on.
				qStKategorieID = dbConn.InsertValues_ID("quellenkategorien", new Parameter("ePeriodenintervallQSt", QStintervall), new Parameter("bDienstleistung", dienstleistung),
																					new Parameter("Nummer", DB_Connection.NullsafeString(nummer)),
																					new Parameter("fpSteuersatz", steuersatz), new Parameter("QStID", DB_Connection.NullsafeInt(qStID)),
																					new Parameter("aBezeichnung", bezeichnung), new Parameter("OrtID", ortID));

				SpeichernIntervall();
				dbConn.Commit();
			}
			catch ( Exception )
			{
				dbConn.Rollback();
				throw new ApplicationException( Sprachtools.Translate("Fehler beim Einfügen in die Tabelle Quellenkategorien aufgetreten.") );
			}
		}

		/// <summary>
		/// True when any row matches all four values. Null arguments are compared as "". Because
		/// o.aOrt must match, categories without a place never count. The current record is not
		/// excluded, so a saved record matches itself.
		/// </summary>
		public bool ExistiertDuplikat( bool Dienstleistung, string Ortsname, string Bezeichnung, string Nummer )
		{
			string sql = "SELECT qk.* FROM quellenkategorien qk LEFT JOIN ort o ON o.OrtID = qk.OrtID" +
						" WHERE qk.bDienstleistung = " + (Dienstleistung ? "1" : "0") + 
						" AND qk.aBezeichnung = @Bezeichnung AND o.aOrt = @Ortsname AND qk.Nummer = @Nummer";
			return dbConn.getScalar( sql, new Parameter( "Bezeichnung", Bezeichnung ?? "" ), new Parameter( "Ortsname", Ortsname ?? "" ), new Parameter( "Nummer", Nummer ?? "" ) ) != null;
		}

		public void Laden()
		{
			try
			{
				// The ID is an int, so concatenating it gives a plain number in the SQL.
				using ( IDataReaderEx dr = dbConn.getResultReaderEx( "SELECT qk.*, o.aOrt, s.Nummer AS QStNummer FROM quellenkategorien qk" +
																	" LEFT JOIN ort o ON o.OrtID = qk.OrtID LEFT JOIN steuerschluessel s ON s.SteuerschluesselID = qk.QStID" +
																	" WHERE qk.QuellenkategorieID=" + qStKategorieID.ToString() ) )
				{
					// This exception is caught below and rethrown with a slightly different
					// message.
					if ( !dr.Read() )
					{
						throw new ApplicationException( Sprachtools.Translate( "Fehler beim Laden der Quellenkategorie #{0} aufgetreten.", new object[] { qStKategorieID } ) );
					}

					QStintervall = Abrechnungsintervall.GetByID( dr.GetInt32( "ePeriodenintervallQSt" ) );
					Dienstleistung = dr.GetBoolean( "bDienstleistung" );
					QStID = dr.GetNullsafeInt( "QStID" );
					OrtID = dr.GetNullsafeInt( "OrtID" );
					// OrtID is assigned before Ortsbezeichnung, so the joined name always wins
					// over anything the OrtID setter may have produced.
					Bezeichnung = dr.GetString( "aBezeichnung" );
					Ortsbezeichnung = dr.GetNullsafeString( "aOrt" );
					Nummer = dr.GetNullsafeString( "Nummer" );
					Steuersatz = dr.GetNullsafeDecimal( "fpSteuersatz" );
					// Comes from the linked tax key's Nummer through QStID and is not the
					// category's own Nummer column.
					QStNummer = dr.GetNullsafeInt( "QStNummer" );
				}
			}
			catch ( Exception )
			{
				throw new ApplicationException( Sprachtools.Translate( "Fehler beim Laden der QuellenkategorieID #{0} aufgetreten.", new object[] { qStKategorieID } ) );
			}
		}

		/// <summary>
		/// Removes only the row; the object keeps its fields and its Isnew value.
		/// </summary>
		public void Löschen()
		{
			try
			{
				dbConn.BeginTransaction();

				dbConn.nonquery( "delete from quellenkategorien where QuellenkategorieID=" + qStKategorieID.ToString() );

				dbConn.Commit();
			}
			catch ( Exception )
			{
				dbConn.Rollback();
				throw new ApplicationException( Sprachtools.Translate( "Fehler beim Löschen der QuellenkategorieID #{0} aufgetreten.", new object[] { qStKategorieID } ) );
			}
		}

		/// <summary>
		/// Ismodified is cleared after a successful update and also on failure, but not on the
		/// insert path.
		/// </summary>
		public void Speichern()
		{
			try
			{
				if ( Isnew == true )
				{
					Einfügen();
					Isnew = false;
				}
				else
				{
					dbConn.BeginTransaction();

					dbConn.UpdateValues( "quellenkategorien", "QuellenkategorieID = " + qStKategorieID.ToString(), new Parameter("ePeriodenintervallQSt", QStintervall), new Parameter("bDienstleistung", dienstleistung),
																												new Parameter("Nummer", DB_Connection.NullsafeString(nummer)),
																												new Parameter("fpSteuersatz", steuersatz), new Parameter("QStID", DB_Connection.NullsafeInt(qStID)),
																												new Parameter("aBezeichnung", bezeichnung), new Parameter("OrtID", ortID)  );


					SpeichernIntervall();

					dbConn.Commit();
					Ismodified = false;
				}	
			}
			catch ( Exception )
			{
				Ismodified = false;
				dbConn.Rollback();
				throw new ApplicationException( Sprachtools.Translate( "Fehler beim Anlegen der Quellenkategorie #{0} aufgetreten.", new object[] { qStKategorieID } ) );
			}
		}

		/// <summary>
		/// Runs inside the caller's open transaction. Example: if Ortsbezeichnung "A" matches Ort
		/// rows 3 and 7, ortsIDs becomes "(3,7)" and every category with OrtID 3 or 7 receives this
		/// interval.
		/// </summary>
		private void SpeichernIntervall()
		{
			try
			{
				string ortsIDs = "";
				bool addKlammerOrtsIDs = false;
				using ( IDataReaderEx dr = dbConn.getResultReaderEx( "SELECT DISTINCT o.OrtID  FROM Ort o WHERE o.aOrt = @Ortsname", new Parameter( "Ortsname", ortsbezeichnung ?? "" ) ) )
				{
					while ( dr.Read() )
					{
						if (addKlammerOrtsIDs == false)
						{
							addKlammerOrtsIDs = true;
							ortsIDs += "(" + dr.GetInt32( "OrtID" ).ToString();
						}
						else
						{
							ortsIDs += "," + dr.GetInt32( "OrtID" ).ToString();
						}
					}
				}
				// The bracket is closed only if at least one ID was read. With no match nothing is
				// updated, because "IN" without a list would not be valid SQL.
				if (addKlammerOrtsIDs)
				{
					ortsIDs += ")";
				}

				if (addKlammerOrtsIDs)
				{
					dbConn.nonquery( "UPDATE quellenkategorien SET ePeriodenintervallQSt = " + qStintervall.ID.ToString() + " WHERE OrtID IN " + ortsIDs );
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Defaults to Zweimonatlich when no category matches. Without ORDER BY, LIMIT 1 returns
		/// whichever matching row the database yields first.
		/// </summary>
		public static Abrechnungsintervall IntervallLaden( int OrtID )
		{
			//default ist 2monatlich
			Abrechnungsintervall qStintervall = Abrechnungsintervall.Zweimonatlich;

			// The helper's result is appended directly after k.OrtID, so it has to supply the
			// comparison itself.
			string sql = "SELECT k.ePeriodenintervallQSt FROM quellenkategorien k WHERE k.OrtID" + QStPosition.OrtIDListeAusgeben(OrtID) + " LIMIT 1" ;
			IList Liste = User.Current.Datenbankverbindung.getSingleColumn_Int32( sql );

			if ( ( Liste != null ) && ( Liste.Count > 0 ) )
			{
				qStintervall = Abrechnungsintervall.GetByID( (int)Liste[ 0 ] );
			}

			return qStintervall;
		}

		/// <summary>
		/// A failure while loading any single category aborts the whole list with one generic
		/// message.
		/// </summary>
		public static List<QuellenSteuerschlüsselKategorie> QuellenkategorienLaden()
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;

			List<QuellenSteuerschlüsselKategorie> Ergebnis = new List<QuellenSteuerschlüsselKategorie>();
			try
			{
				using ( IDataReaderEx dr = dbConn.getResultReaderEx( "SELECT QuellenkategorieID FROM quellenkategorien" ) )
				{
					while ( dr.Read() )
					{
						QuellenSteuerschlüsselKategorie qstkat = new QuellenSteuerschlüsselKategorie( dr.GetInt32( "QuellenkategorieID" ) );
						Ergebnis.Add( qstkat );
					}
				}
			}
			catch ( Exception )
			{
				throw new ApplicationException( Sprachtools.Translate( "Fehler beim Laden der Quellenkategorie ist aufgetreten." ) );
			}

			return Ergebnis;
		}

		/// <summary>
		/// Matches by place name rather than OrtID, so categories of every Ort row sharing that
		/// name are returned.
		/// </summary>
		public static List<QuellenSteuerschlüsselKategorie> QuellenkategorienLadenOrt(Ort Ort)
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;

			List<QuellenSteuerschlüsselKategorie> Ergebnis = new List<QuellenSteuerschlüsselKategorie>();
			try
			{
				string sql = "SELECT qk.QuellenkategorieID FROM quellenkategorien qk JOIN ort o ON o.OrtID = qk.OrtID AND o.aOrt = @Ortsname";
				using ( IDataReaderEx dr = dbConn.getResultReaderEx( sql, new Parameter( "Ortsname", Ort.Ortsname ?? "" ) ) )
				{
					while ( dr.Read() )
					{
						QuellenSteuerschlüsselKategorie qstkat = new QuellenSteuerschlüsselKategorie( dr.GetInt32( "QuellenkategorieID" ) );
						Ergebnis.Add( qstkat );
					}
				}
			}
			catch ( Exception )
			{
				throw new ApplicationException( Sprachtools.Translate( "Fehler beim Laden der Quellenkategorie ist aufgetreten." ) );
			}

			return Ergebnis;
		}

		/// <summary>
		/// With FreieKategorien, it returns categories at the named place that have no tax key.
		/// Otherwise it returns all categories of QStID regardless of place. Ortsname is passed in
		/// both cases, but only the first query uses it.
		/// </summary>
		public static List<QuellenSteuerschlüsselKategorie> QuellenkategorienLadenQStSchlüssel(int QStID, bool FreieKategorien, string Ortsname)
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;

			List<QuellenSteuerschlüsselKategorie> Ergebnis = new List<QuellenSteuerschlüsselKategorie>();
			try
			{
				string sql = "";

				if (FreieKategorien)
				{
					sql = "SELECT qk.QuellenkategorieID FROM quellenkategorien qk JOIN ort o ON o.OrtID = qk.OrtID AND o.aOrt = @Ortsname WHERE qk.QStID IS NULL";
				}
				else
				{
					sql = "SELECT QuellenkategorieID FROM quellenkategorien WHERE QStID = " + QStID.ToString();
				}
				using (IDataReaderEx dr = dbConn.getResultReaderEx(sql, new Parameter("Ortsname", Ortsname ?? "")))
				{
					while (dr.Read())
					{
						QuellenSteuerschlüsselKategorie qstkat = new QuellenSteuerschlüsselKategorie(dr.GetInt32("QuellenkategorieID"));
						Ergebnis.Add(qstkat);
					}
				}
			}
			catch (Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Quellenkategorie ist aufgetreten."));
			}

			return Ergebnis;
		}
	}
}
