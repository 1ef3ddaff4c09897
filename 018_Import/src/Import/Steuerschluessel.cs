/*
 * Maps tax keys found in import documents to tax key IDs in the database, and creates a new key
 * when a document's rate differs from the stored one. The constructor loads all keys into StSchl.
 * GetSteuerschluessel looks a key up there, then in HStSchl, which holds keys created during this
 * run, then through the "HS" ID mapping. It calls Create when none of these has the requested
 * rate. Create records each new key in HStSchl and in the hilfssteuerschlüssel mapping. Schließen
 * closes that mapping together with the error log.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using FiBuModul;


namespace Import   
{
	public class Steuerschluessel:BasisImport
	{
		/// <summary>
		/// Der Steuerschlüsselteil der Zuordnung eines Belegkopfs, wie Belegimport ihn schreibt:
		/// "alter Schlüssel 1-neue ID 1-Satz 1-alter Schlüssel 2-neue ID 2-Satz 2" (BelegPositionenImport teilt ihn an "-").
		/// </summary>
		public enum ST
		{
			STID = 0,
			NeueIDKomma = 1,
			Satz = 2,
			Code = 3,
			NeueIDDot = 4,
			Satz2 = 5,
		}
		/// <summary>
		/// Keys read from the database, keyed by their ID.
		/// </summary>
		SortedList StSchl;
		/// <summary>
		/// Keys made by Create in this run, keyed by the ID of the key each was derived from.
		/// </summary>
		SortedList HStSchl;

		Info i;
		IdZuordnung hilfssteuerschlüssel;


		/*=========================================================================
			Konstruktor
		=========================================================================*/
		public Steuerschluessel(Benutzerverwaltung.User user, string MDNr):base(user,MDNr) 
		{

			this.user = user;
			StSchl = new SortedList();
			HStSchl = new SortedList();
			
			// Runs before the log and mapping are set up, and sets dbConn from the user.
			ReadSteuerschluessel();
			
			//Erzeugen der Fehlerdatei
			error = new ErrorLog("Steuerschlüssel");
			error.ErrologSchreiben("//STEUERSCHLÜSSEL");
			

			try
			{
				// The result is kept in i; on failure, neuID is set to "NULL".
				this.i = Zuordnung("HS",null);
			}
			catch
			{
				i.neuID = "NULL";
			}

			// Create writes each old-to-new key pair here, and Schließen closes it.
			hilfssteuerschlüssel = new IdZuordnung(MDNr, "HilfsSteuerschlüssel", true);

		}


		/*=========================================================================
			Lesen der Steuerschlüssel aus der Datenbank
		=========================================================================*/
		private void ReadSteuerschluessel()
		{
			Steuer smStSchl = new Steuer();

			dbConn = user.Datenbankverbindung;

			string query = "select * from Steuerschluessel";
			using (IDataReaderEx reader = dbConn.getResultReaderEx(query))
			while(reader.Read() == true)
			{
				smStSchl.ID = Int32.Parse(reader["SteuerschluesselID"].ToString());
				smStSchl.Nummer = Int32.Parse(reader["Nummer"].ToString());
				smStSchl.bez = (string)reader["aBezeichnung"];
				smStSchl.Steuersatz = decimal.Parse(reader["fpSteuersatz"].ToString());
				smStSchl.eSchlüsselart = reader.GetInt32("eSchluesselart");
				smStSchl.Erloeskonto = reader.GetNullsafeInt("Erloeskonto");
				smStSchl.MwStKonto = reader.GetNullsafeInt("MwStKonto");
				smStSchl.MwStNFKonto = reader.GetNullsafeInt("MwStNFKonto");
				smStSchl.Kostenkonto = reader.GetNullsafeInt("KostenKonto");
				smStSchl.VstKonto = reader.GetNullsafeInt("VStKonto");
				smStSchl.SkontoKonto = reader.GetNullsafeInt("SkontoKonto");
				smStSchl.Datev  = reader.GetNullsafeInt("Datev");
				smStSchl.OriginalNummer = new LaufendeNummer(reader["NummerOriginal"].ToString());
				// SortedList.Add throws on a duplicate ID, so a repeated SteuerschluesselID stops
				// construction.
				StSchl.Add(smStSchl.ID , smStSchl);
			}
		}

		/*=========================================================================
			Position des übergebenen Steuerschlüssels suchen und überprüfen ob der 
		Steuersatz mit den Daten aus der Dartdatei übereinstimmt. Ggf. neuen Schlüssel
		anlegen
		=========================================================================*/
		public int GetSteuerschluessel(int StSchlBeleg, int Satz)
		{
			// Satz is compared with the stored decimal rate, so 19 matches 19.00 but a stored 7.5
			// never matches. A key missing from StSchl makes the first lookup throw. The outer
			// catch then logs it and returns 1, and the same happens for any failure inside
			// Create.
			Steuer test;

			try
			{
				test = (Steuer)this.StSchl[StSchlBeleg];
				if( test.Steuersatz == Satz )
					return test.ID;
				else
				{
					try
					{
						test = (Steuer)this.HStSchl[StSchlBeleg];
					}
					catch
					{
						// Makes the comparison below fail for any rate but -1, moving on to the
						// mapping lookup.
						test.Steuersatz = -1;
					}
				
					if( test.Steuersatz == Satz )
						return test.ID;

					// HIER: Die Positionen haben unterschiedliche Steuersätze

					try
					{
						// If this lookup throws, or its result is "NULL", Create is called with
						// the key found so far.
						i = Zuordnung("HS", StSchlBeleg.ToString());
					}
					catch
					{
						return Create(test, Satz, StSchlBeleg);
					}

					// Der hilfssteuerschlüsselkatalog wird durchsucht

					if(i.neuID != "NULL")
					{
						try
						{
							test = (Steuer)this.StSchl[Int32.Parse(i.neuID)];

						}
						catch
						{
							// Falls back to HStSchl when the mapped ID is not among the database
							// keys.
							test = (Steuer)this.HStSchl[Int32.Parse(i.neuID)];
						}
						
						if( test.Steuersatz == Satz )
							return test.ID;

						// HIER: Der Steuersatz stimmt nicht überein

					else
					{
						return Create(test, Satz, StSchlBeleg);
					}
				}
					else
					{	
						return Create(test, Satz, StSchlBeleg);
					}
				}
			}
			catch
			{
				// The key is written to the error log and appended to a text file. A failure
				// writing that file is ignored, and 1 is returned as the key ID.
				this.error.ErrologSchreiben("'" +StSchlBeleg+ "'");
				StreamWriter erro;
				try
				{
					erro = new StreamWriter ("d:\\import_stschl.txt", true);
					erro.Write("Fehler beim Generieren: StSchlBeleg=" + StSchlBeleg.ToString() + " ; Satz=" + Satz.ToString());
					erro.Flush();
					erro.Close();
				}
				catch (Exception)
				{
				}
				return 1;
			}
		}
			

		
		/*=========================================================================
			Erzeugen eines Neuen Steuerschlüssels
		=========================================================================*/
		private int Create(Steuer s, int aSatz, int StSchlBeleg)
		{
			// Starts from the key whose rate did not match. Its description, ID, number and rate
			// are then replaced by those of the key CreateImportSchlüssel makes for that ID and
			// the new rate. The HStSchl.Add below throws if a key was already derived from the
			// same ID, and GetSteuerschluessel's catch turns that into 1.
			Steuer n = s;

			FiBuModul.Steuerschlüssel.Steuerschlüssel newSt = FiBuModul.Steuerschlüssel.Steuerschlüssel.CreateImportSchlüssel(s.ID, aSatz);

			n.bez = newSt.Bezeichnung;
			n.ID = newSt.ID;
			n.Nummer = newSt.StSchlNr;
			n.Steuersatz = aSatz;
			
			// AddNeuen Steuerschlüssel in Hilfsteuersatz Hashtable
			HStSchl.Add(s.ID, n);
			
			// Schreibe Zuordnung von ALten zu neuen Steuerschlüsselnnummern
			hilfssteuerschlüssel.Schreiben_(StSchlBeleg.ToString(), newSt.ID.ToString(), "Not use");

			return newSt.ID;	
		}

		/*=========================================================================
			Schließen der Fehlerdatei
		=========================================================================*/
		public new void Schließen()
		{
			// Declared with new, so a call made through a BasisImport reference runs the base
			// Schließen instead of this one.
			error.SchreibenSchließen();
			hilfssteuerschlüssel.SchreibenSchließen();
		}
	}
}
