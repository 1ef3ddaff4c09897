/*
 * Imports supplier catalogue articles from a transfer file into lieferantenartikelstamm and, where
 * a goods category mapping exists, links each new row to that category in
 * lieferantenartikelkategorienzuordnung. ImportVorbereiten must run before Datenbanktransaktion
 * because it opens the connection, takes the starting IDs, builds both INSERT headers and reads
 * the file. Datenbanktransaktion appends one value tuple per accepted record to the two shared
 * builders and runs both statements in one transaction. AllesSchließen closes the status dialog
 * that the constructor opened.
 */
using WindowsControlLibrary.Base;
using System;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.KategorienControls;

namespace Import
{
	/// <summary>
	/// Zusammenfassung für Artiklekatalog.
	/// </summary>
	public class Artiklekatalog : BasisImport
	{
		/// <summary>
		/// Last used catalogue ID. It is incremented before each row, so the first new row gets the
		/// GetMaxID value plus one.
		/// </summary>
		int Katalogartikelid = 0;
		/// <summary>
		/// Length of the complete catalogue header. It shows whether any tuple was appended, and
		/// the builder is truncated back to it after the commit.
		/// </summary>
		int DBAK = 0;

		public int anzahl=0;

		StringBuilder DatenbankqueryArtikelkatalog;
		StringBuilder DatenbankqueryArtikelKategorienZu;
		int artikelkategorienzuid = 0;

		/// <summary>
		/// Plays the same role as DBAK for the category assignment statement.
		/// </summary>
		int DAKZ;

		SortedList hilf= new SortedList();
		
		int PPS_WE_Tage=14;
	
		public Artiklekatalog  ( User user							//* user für die Datenbank etc.
								,string Transferdatei			//* der Name der zu importierenden Datei
								,string Zuordnung				//* der Name der Datei in der die alten Zahlen zu den neuen Zuordnungen zu finden sind
								,string Struk					//* die Struktur wie die Datei aufgebaut ist
								,string mdnr					//* die Nummer des Mandanten 
								,string[] tableNames)			//* die Namen der Tabellen die verändert werden
			: base(user,Transferdatei,Zuordnung,Struk,mdnr,tableNames) 
			{
				//Statusfenster öffnen
				stat  = new Statusdialog();
				stat.Show();
				stat.UpdateTextBox("Artikelkatalog");
				stat.ProgressbarWerteSetzen(Transferdatei,"AK");
		}

		protected override void ImportVorbereiten()
		{
			dbConn=user.Datenbankverbindung;
			
			System.Collections.IList daten=dbConn.getSingleRow_Raw("SELECT EinheitID FROM PPSEinheit WHERE aBez='Tage'");
			// If no unit named Tage exists, the delivery-time unit falls back to 14.
			PPS_WE_Tage=daten!=null?(int)daten[0]:14;

			// Letzte IDs aus Datenbank holen
			Katalogartikelid = GetMaxID("lieferantenartikelstamm","lieferantenartikelstammid");
			artikelkategorienzuid = GetMaxID("lieferantenartikelkategorienzuordnung","Kategorienid");
			
			// Querys für Datenbank vorbereiten
			DatenbankqueryArtikelkatalog = new StringBuilder(10000);
			DatenbankqueryArtikelKategorienZu = new StringBuilder(1000);
			DatenbankqueryArtikelkatalog.Append("insert into lieferantenartikelstamm (lieferantenartikelstammid,Lieferantid,Variantenid,Warengruppenid,aWaehrung,fpLieferzeitWE");
			DatenbankqueryArtikelKategorienZu.Append("insert into lieferantenartikelkategorienzuordnung (kategorienid,Lieferantenartikelstammid) values (");

			DatenbankqueryArtikelkatalog = FieldNamesBuild(DatenbankqueryArtikelkatalog,0);
			DBAK=DatenbankqueryArtikelkatalog.Length;
			DAKZ=DatenbankqueryArtikelKategorienZu.Length;
			  
			//Einlesen der zu Importierenden Datei
			Transferdateilesen();
		}
	
		protected override void Datenbanktransaktion()
		{
		
			try
			{
                //zur Prüfung ob es sich um das erste Feld handelt, Änderung der Struktur für die MS SQL Datenbank	
				bool startzeichen = true;
				bool startzeichenKategorienZuordnung = true;
				
				Info artikel;

				for (int i=0;i<anzdatensaetze;i++)
				{
					// Only records whose second column equals the mandant number are imported. All
					// others are skipped silently.
					if ( MDNr == list[i,1])
					{
						//----- Lieferantennummer die Richtige? -----

						artikel = this.Zuordnung("L",list[i,3]);
						// A record whose supplier number has no mapping is dropped without a log
						// entry and does not use up an ID.
						if (!(artikel.neuID == "NULL")) 
						{
							Katalogartikelid++;
							
							// The first tuple follows the header directly. Every later tuple is
							// prefixed with ',(' so that all rows form one multi-row INSERT.
							if ( startzeichen == false) 
							{
								DatenbankqueryArtikelkatalog.Append(",");
								DatenbankqueryArtikelkatalog.Append("(");
							}
							startzeichen = false;

							DatenbankqueryArtikelkatalog.Append(Katalogartikelid);
							DatenbankqueryArtikelkatalog.Append(",");
							DatenbankqueryArtikelkatalog.Append(artikel.neuID);
							DatenbankqueryArtikelkatalog.Append(",");

							// The article mapping is not checked, so an unmapped article writes
							// the text NULL into Variantenid.
							artikel = this.Zuordnung("A",list[i,2]);
							DatenbankqueryArtikelkatalog.Append(artikel.neuID);
							DatenbankqueryArtikelkatalog.Append(",");
							
							//Artikelkategorie in die Kategorienzuordnung einfügen
							if (list[i,16]!="" && list[i,2]!="")
							{
								// The category key joins the supplier number and column 16. For
								// example, supplier 70010 with group 5 gives '70010-5'.
								artikel = this.Zuordnung("WA",list[i,3]+"-"+list[i,16]);
								
								if(artikel.neuID!="NULL")
								{
									if ( startzeichenKategorienZuordnung == false ) 
									{
										DatenbankqueryArtikelKategorienZu.Append(",");
										DatenbankqueryArtikelKategorienZu.Append("(");
									}
									startzeichenKategorienZuordnung = false;
							
									DatenbankqueryArtikelKategorienZu.Append(artikel.neuID);
									DatenbankqueryArtikelKategorienZu.Append(",");
									DatenbankqueryArtikelKategorienZu.Append(Katalogartikelid);
									DatenbankqueryArtikelKategorienZu.Append(")");
									// The found category ID becomes both the assignment row and
									// the Warengruppenid of the catalogue row.
									DatenbankqueryArtikelkatalog.Append(artikel.neuID);
							
								}
								else
								{
									// Without a mapping, Warengruppenid gets the integer value of
									// KategorienTyp.WarenKategorien and no assignment row is
									// written.
									DatenbankqueryArtikelkatalog.Append((int)(EnumWrapper)KategorienTyp.WarenKategorien);
								}
							}
							else
							{
								DatenbankqueryArtikelkatalog.Append((int)(EnumWrapper)KategorienTyp.WarenKategorien);
							}
							DatenbankqueryArtikelkatalog.Append(",");
					
							DatenbankqueryArtikelkatalog.Append("'EURO'");
							DatenbankqueryArtikelkatalog.Append(",");
							DatenbankqueryArtikelkatalog.Append(PPS_WE_Tage);
							// Artikelstammdatenfelder
							DatenbankqueryArtikelkatalog = FieldContentsAppend(DatenbankqueryArtikelkatalog,0,i);
							
							this.anzahl++;
						}
					}

			}

				//--------------------Importieren -------------------
				stat.Schritt(anzdatensaetze,0);
				// Either statement may have stayed empty, for example when no record had a mapped
				// category. Each statement runs only if it grew past its header, and both share
				// one transaction.
				if (DatenbankqueryArtikelkatalog.Length > DBAK || DatenbankqueryArtikelKategorienZu.Length > DAKZ)
				{
					dbConn.BeginTransaction();
					if (DatenbankqueryArtikelkatalog.Length > DBAK)
					{
						dbConn.nonquery(DatenbankqueryArtikelkatalog.ToString());
					}
					if (DatenbankqueryArtikelKategorienZu.Length > DAKZ)
					{
						dbConn.nonquery(DatenbankqueryArtikelKategorienZu.ToString());
					}
					dbConn.Commit();
					DatenbankqueryArtikelkatalog.Length = DBAK;
					DatenbankqueryArtikelKategorienZu.Length = DAKZ;
				}
		
			}
			catch (Exception ex)
			{
				// A failure while building or executing rolls back the open transaction and
				// rethrows the exception to the caller.
				dbConn.Rollback();
				throw (ex);
			}
			
		}
		
		public override void AllesSchließen()
		{
			stat.Close();
		}
		
	}
}
