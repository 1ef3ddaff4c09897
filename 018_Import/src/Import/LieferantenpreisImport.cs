/*
 * Imports supplier prices from a transfer file as rabatte rows for the purchasing area, built into
 * one multi-row INSERT that Datenbanktransaktion executes in a single transaction. It works like
 * KundenpreisImport but keeps only records whose partner number is 70000 or higher, maps that
 * number as a supplier and writes no rebate type. ImportVorbereiten must run first because it
 * creates the builder and reads the file. Unmapped article or supplier numbers go to the
 * Lieferantenpreise error log, which AllesSchließen closes.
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
	public class LieferantenpreisImport : BasisImport
	{
		public int anzahl=0;
		/// <summary>
		/// Last used rabatte ID. Each new row takes the next value.
		/// </summary>
		int	Lieferpreisid=0;
		int	l1;
		/// <summary>
		/// Header length after FieldNamesBuild. It is used to detect appended rows and to reset the
		/// builder.
		/// </summary>
		int DBL;

		StringBuilder DatenbankUpdatequeryLieferantenpreise;
		StringBuilder DatenbankqueryLieferantenpreise;
		
		int PPS_WE_Tage=14;

		public LieferantenpreisImport(User user,string Transferdatei,string Zuordnungsdatei,string Struktur,string mdnr,string[] tableNames)
		: base(user,Transferdatei,Zuordnungsdatei,Struktur,mdnr,tableNames)
   		{
   			error = new ErrorLog("Lieferantenpreise");
    		error.ErrologSchreiben("//Lieferantenpreise");
			Lieferpreisid = 0;
			// Statusfenster starten
		 	stat  = new Statusdialog();
			stat.Show();
			stat.UpdateTextBox("Lieferantenpreise");
			stat.ProgressbarWerteSetzen(Transferdatei,"KLP");
			
		}

		protected override void ImportVorbereiten()
		{
			dbConn=user.Datenbankverbindung;
			
			System.Collections.IList daten=dbConn.getSingleRow_Raw("SELECT EinheitID FROM PPSEinheit WHERE aBez='Tage'");
			// Falls back to 14 when no unit named Tage exists.
			PPS_WE_Tage=daten!=null?(int)daten[0]:14;

			
			Lieferpreisid = GetMaxID("rabatte","rabattid");
			
			DatenbankqueryLieferantenpreise = new StringBuilder(10000);
			DatenbankUpdatequeryLieferantenpreise = new StringBuilder(10000);
			DatenbankqueryLieferantenpreise.Append("insert into rabatte (rabattid,variantenid,lieferantid,fpAbMenge,dateVon,dateBis,lieferzeitWE,eWaWiBereich");
			DatenbankUpdatequeryLieferantenpreise.Append("update lieferantenartikelstamm set ");
			DatenbankqueryLieferantenpreise = FieldNamesBuild(DatenbankqueryLieferantenpreise,0);
			DBL =DatenbankqueryLieferantenpreise.Length;
			l1 = DatenbankUpdatequeryLieferantenpreise.Length;
			  Transferdateilesen();
		}
	
		protected override void Datenbanktransaktion()
		{

			bool startzeichen = true;
			try
			{
				for (int i=0;i<this.anzdatensaetze;i++)
				{
					// Numbers from 70000 upward count as suppliers. Because of &&, the number is
					// parsed only for the current mandant, and a non-numeric value throws and
					// rolls back the run.
					if ( (MDNr == list[i,1]) && (int.Parse(list[i,2]) >69999 )) 
					{
						// ------ Zuordnungen für Datenbankaufruf -------

						// neue Artikelnummer
						Info artikel = this.Zuordnung("A",list[i,3]); 

						// Falls alte Artikelnummer nicht gefunden wird in den Zuordnungen
						if (artikel.neuID == "NULL") 
						{
							// Both log lines have the form article->supplier, for example
							// '4711->70012', without saying which mapping failed.
							error.ErrologSchreiben(list[i,3] + "->" +list[i,2]);
						}
						else
						{
							// neue Lieferantennummer
							Info lieferant = this.Zuordnung("L",list[i,2]); 

							// Falls alte Lieferantennummer nicht gefunden wird in den Zuordnungen
							if (lieferant.neuID == "NULL") 
							{
								error.ErrologSchreiben(list[i,3] + "->" +list[i,2]);
							}
							else
							{
								
								// --------------------------- Sql Befehl erzeugen ----------------------------------

								Lieferpreisid++;

								// The first tuple follows the header directly. Later tuples are
								// prefixed with ',('.
								if ( startzeichen == false) 
								{
									DatenbankqueryLieferantenpreise.Append(",");
									DatenbankqueryLieferantenpreise.Append("(");
								}
								startzeichen = false;

								DatenbankqueryLieferantenpreise.Append(Lieferpreisid);
								DatenbankqueryLieferantenpreise.Append(",");
								DatenbankqueryLieferantenpreise.Append(artikel.neuID);
								DatenbankqueryLieferantenpreise.Append(",");
								DatenbankqueryLieferantenpreise.Append(lieferant.neuID);
								DatenbankqueryLieferantenpreise.Append(",");
		
								// Column 13 becomes the quoted fpAbMenge with apostrophes doubled.
								// A value of exactly '0' is replaced by '1'.
								if (list[i,13]=="0")	{ DatenbankqueryLieferantenpreise.Append("'"+1+"'"); }
								else					{ DatenbankqueryLieferantenpreise.Append("'"+list[i,13].Replace("'","''")+"'");}
								DatenbankqueryLieferantenpreise.Append(",");
						
								// Ten spaces mean no date and give NULL. Any other text is parsed
								// with the current culture and can throw.
								if (list[i,14]!="          ") DatenbankqueryLieferantenpreise.Append(DB_Connection.DateToDBString(DateTime.Parse(list[i,14])));
								else DatenbankqueryLieferantenpreise.Append("NULL");
								DatenbankqueryLieferantenpreise.Append(",");
								if (list[i,15]!="          ") DatenbankqueryLieferantenpreise.Append(DB_Connection.DateToDBString(DateTime.Parse(list[i,15])));
								else DatenbankqueryLieferantenpreise.Append("NULL");
								DatenbankqueryLieferantenpreise.Append(",");
								DatenbankqueryLieferantenpreise.Append(PPS_WE_Tage);
								DatenbankqueryLieferantenpreise.Append(",");
								// Marks the row as a purchasing price.
								DatenbankqueryLieferantenpreise.Append(WaWiBereich.Einkauf.ID);

								// Artikelstammdatenfelder
								DatenbankqueryLieferantenpreise = FieldContentsAppend(DatenbankqueryLieferantenpreise,0,i);
								anzahl++;
							}
						}
					}

				}
				// --------------------Importieren -------------------	
				stat.Schritt(anzdatensaetze,0);
				// The statement runs only if at least one row was appended.
				if (DatenbankqueryLieferantenpreise.Length > DBL)
				{
					dbConn.BeginTransaction();
					dbConn.nonquery(DatenbankqueryLieferantenpreise.ToString());
					dbConn.Commit();
					DatenbankqueryLieferantenpreise.Length = DBL;
				}
				
			}
			catch (Exception ex)
			{
				// Rolls back the open transaction and rethrows the exception to the caller.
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
