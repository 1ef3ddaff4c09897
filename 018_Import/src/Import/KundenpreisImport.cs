/*
 * Imports customer-specific prices from a transfer file as rows of the rabatte table, built into
 * one multi-row INSERT. ImportVorbereiten takes the starting rabattid, reads the delivery-time
 * unit, builds the INSERT header and reads the file. Datenbanktransaktion then filters and maps
 * each record and executes the statement in a transaction. Records whose article or customer
 * number has no mapping go to the Kundenpreise error log, which AllesSchließen closes together
 * with the status dialog.
 */
using WindowsControlLibrary.Base;
using System;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Collections;

using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Strukturen;
using DatabaseLibrary;

namespace Import
{
	/// <summary>
	/// Zusammenfassung für KundenpreisImport.
	/// </summary>
	public class KundenpreisImport : BasisImport
	{
	
		public int anzahl=0;
		/// <summary>
		/// Last used rabatte ID. It is incremented before each row, so new rows continue after the
		/// GetMaxID value.
		/// </summary>
		int	kundenpreisid;

		int	l1;
		/// <summary>
		/// Header length after FieldNamesBuild. A longer builder means at least one row was added.
		/// </summary>
		int DBL;

		StringBuilder DatenbankUpdatequeryKundenpreise;
		StringBuilder DatenbankqueryKundenpreise;
		
		int PPS_WE_Tage=14;
		
		public KundenpreisImport( User user							//* user für die Datenbank etc.
									,string Transferdatei			//* der Name der zu importierenden Datei
									,string Zuordnung				//* der Name der Datei in der die alten Zahlen zu den neuen Zuordnungen zu finden sind
									,string Struk					//* die Struktur wie die Datei aufgebaut ist
									,string mdnr					//* die Nummer des Mandanten 
									,string[] tableNames)			//* die Namen der Tabellen die verändert werden
		: base(user,Transferdatei,Zuordnung,Struk,mdnr,tableNames) 
		{
			//Vorbereitung Fehlerprotokoll
			error = new ErrorLog("Kundenpreise");
			error.ErrologSchreiben("//Kundenpreise");
			kundenpreisid = 0;
			// Statusfenster starten
			stat  = new Statusdialog();
			stat.Show();
			stat.UpdateTextBox("Kundenpreise");
			stat.ProgressbarWerteSetzen(Transferdatei,"KLP");
		}

		protected override void ImportVorbereiten()
		{
			dbConn = user.Datenbankverbindung;
			
			//Erste Kundenpreisid holen
			kundenpreisid = GetMaxID("rabatte","rabattid");
			
				
			System.Collections.IList daten=dbConn.getSingleRow_Raw("SELECT EinheitID FROM PPSEinheit WHERE aBez='Tage'");
			// If no unit named Tage exists, the delivery time falls back to 14.
			PPS_WE_Tage=daten!=null?(int)daten[0]:14;

			// Querys für Datenbank vorbereiten
			DatenbankqueryKundenpreise = new StringBuilder(10000);
			DatenbankUpdatequeryKundenpreise = new StringBuilder(10000);
			DatenbankqueryKundenpreise.Append("insert into rabatte (rabattid,variantenid,kundenid,eRabattTyp,fpAbMenge,dateVon,dateBis,lieferzeitWE,eWaWiBereich");
			DatenbankUpdatequeryKundenpreise.Append("update rabatte set ");
			DatenbankqueryKundenpreise = FieldNamesBuild(DatenbankqueryKundenpreise,0);
			DBL =DatenbankqueryKundenpreise.Length;
			l1 = DatenbankUpdatequeryKundenpreise.Length;
			  
			//Datei einlesen
			Transferdateilesen();
		}
	
		protected override void Datenbanktransaktion()
		{
			try
			{
				bool startzeichen = true;
				//Fuer jeden Datensatz
				for (int i=0;i<this.anzdatensaetze;i++)
				{
					//Überprüfung für Datei
					if ( (MDNr == list[i,1]) && (int.Parse(list[i,2]) <70000 )) 
					{
						//------ Zuordnungen für den Datenbankbefehl holen -------

						Info artikel = this.Zuordnung("A",list[i,3]); 
						// Falls alte Artikelnummer nicht gefunden wird in den Zuordnungen
						if (artikel.neuID == "NULL") 
						{
							// The log line shows the old article number, then the customer number.
							error.ErrologSchreiben("Artikelnummer did not find " + list[i,3] + "->" +list[i,2]);
						}
						else
						{
							// Column 2 counts as a customer number because the filter above admits
							// only values below 70000. LieferantenpreisImport takes the rest. A
							// non-numeric value already throws in that filter and rolls back the
							// whole run.
							Info kunde = this.Zuordnung("KU",list[i,2]); 
							// Falls alte KundenNummer nicht gefunden wird in den Zuordnungen
							if (kunde.neuID == "NULL") 
							{	
								error.ErrologSchreiben("Kundennummer did not find" + list[i,2] + "->" +list[i,3]); 
							}
							else
							{
								// --------------------------- Sql Befe+hl erzeugen ----------------------------------

								kundenpreisid++;
								// The first tuple follows the header directly. Later tuples are
								// joined with ',(' into the same INSERT.
								if ( startzeichen == false) 
								{
									DatenbankqueryKundenpreise.Append(",");
									DatenbankqueryKundenpreise.Append("(");	
								}
								startzeichen = false;

								DatenbankqueryKundenpreise.Append(kundenpreisid);
								DatenbankqueryKundenpreise.Append(",");
								DatenbankqueryKundenpreise.Append(artikel.neuID);
								DatenbankqueryKundenpreise.Append(",");
								DatenbankqueryKundenpreise.Append(kunde.neuID);
								DatenbankqueryKundenpreise.Append(",");
								// eRabattTyp is written as 1 for every customer price.
								DatenbankqueryKundenpreise.Append(1);
								DatenbankqueryKundenpreise.Append(",");
								// fpAbMenge comes from column 13 as a quoted string with
								// apostrophes doubled. A value of exactly '0' is replaced by '1'.
								if (list[i,13]=="0")	{ DatenbankqueryKundenpreise.Append("'"+1+"'"); }
								else					{ DatenbankqueryKundenpreise.Append("'"+list[i,13].Replace("'","''")+"'");}
								DatenbankqueryKundenpreise.Append(",");
						
								// A field of exactly ten spaces means no date and becomes NULL.
								// Anything else is parsed with the current culture and formatted
								// by DateToDBString, so an empty or unparsable date throws.
								if (list[i,14]!="          " ) DatenbankqueryKundenpreise.Append(DB_Connection.DateToDBString(DateTime.Parse(list[i,14])));
								else DatenbankqueryKundenpreise.Append("NULL");
								DatenbankqueryKundenpreise.Append(",");
								if (list[i,15]!="          " ) DatenbankqueryKundenpreise.Append(DB_Connection.DateToDBString(DateTime.Parse(list[i,15])));
								else DatenbankqueryKundenpreise.Append("NULL");
								DatenbankqueryKundenpreise.Append(",");
								DatenbankqueryKundenpreise.Append(PPS_WE_Tage);
								DatenbankqueryKundenpreise.Append(",");
								// Marks the row as a sales price. LieferantenpreisImport writes
								// the purchasing ID instead.
								DatenbankqueryKundenpreise.Append(WaWiBereich.Verkauf.ID);

								DatenbankqueryKundenpreise = FieldContentsAppend(DatenbankqueryKundenpreise,0,i);
								
								// anzahl counts only the rows actually added to the statement.
								anzahl++;
							}
						}
					}
				}

				//--------------------Importieren -------------------
				stat.Schritt(this.anzdatensaetze,0);
				// Nothing is executed when no record passed the filters and mappings.
				if (DatenbankqueryKundenpreise.Length > DBL)
				{
					dbConn.BeginTransaction();
					dbConn.nonquery(DatenbankqueryKundenpreise.ToString());
					dbConn.Commit();
					DatenbankqueryKundenpreise.Length = DBL;
				}
				
			}
			catch (Exception ex)
			{
				// Rolls back the open transaction and passes the exception on to the caller.
				dbConn.Rollback();
				throw (ex);
			}
			
		}
		
		public override void AllesSchließen()
		{
			error.SchreibenSchließen();
			stat.Close();
		}

	}
}
