/*
 * Imports graduated prices into rabatte by combining the transfer file with the definitions that
 * Staffeldefinition reads. For each record of the mandant, every definition whose text contains
 * column 15 applies. Each usable quantity entry j of that definition yields one row: the entry
 * supplies fpAbMenge, and record column 5+j supplies the amount, placed in the slot that column 4
 * selects. Staffeldefinition.Transferdateilesen must run before Datenbanktransaktion, because it
 * creates the list. All rows go into one INSERT executed in a transaction.
 */
using WindowsControlLibrary.Base;
using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;

using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Strukturen;
using Microsoft.Win32;
using WindowsControlLibrary.Benutzerverwaltung;

using DatabaseLibrary;

namespace Import
{
	public class StaffelpreisImport : BasisImport
	{
		/// <summary>
		/// Definitions for the current mandant. Its list l stays null until
		/// Staffeldefinition.Transferdateilesen has run.
		/// </summary>
		Staffeldefinition define;
		public int anzahl=0;
		int	rabattid=0;

		int DBS;
		int	l1;

		StringBuilder DatenbankUpdatequeryStaffelpreise;
		StringBuilder DatenbankqueryStaffelpreise;
		
		int PPS_WE_Tage=14;

		public StaffelpreisImport( User user,string Transferdatei	//* der Name der zu importierenden Datei
									,string Zuordnung				//* der Name der Datei in der die alten Zahlen zu den neuen Zuordnungen zu finden sind
									,string Struk					//* die Struktur wie die Datei aufgebaut ist
									,string mdnr					//* die Nummer des Mandanten 
									,string[] tableNames			//* die Namen der Tabellen die verändert werden
									,Staffeldefinition d)			//* die Staffeldefinitionen
		: base(user,Transferdatei,Zuordnung,Struk,mdnr,tableNames) 
		{
			define=d;
			error = new ErrorLog("Staffelpreise");
    		error.ErrologSchreiben("//Staffelpreise");
			rabattid=0;
			stat  = new Statusdialog();
			stat.Show();
			stat.UpdateTextBox("Staffelpreise");
			stat.ProgressbarWerteSetzen(Transferdatei,"SP");
		}

		protected override void ImportVorbereiten()
		{
			dbConn=user.Datenbankverbindung;
	
			System.Collections.IList daten=dbConn.getSingleRow_Raw("SELECT EinheitID FROM PPSEinheit WHERE aBez='Tage'");
			PPS_WE_Tage=daten!=null?(int)daten[0]:14;

			rabattid=GetMaxID("rabatte","rabattid");
			
			DatenbankqueryStaffelpreise = new StringBuilder(10000);
			DatenbankUpdatequeryStaffelpreise = new StringBuilder(10000);
			DatenbankqueryStaffelpreise.Append("insert into rabatte (RabattID,VariantenID,fpAbMenge,eWaWiBereich,lieferzeitWE");
			DatenbankUpdatequeryStaffelpreise.Append("update rabatte set ");
			DatenbankqueryStaffelpreise = FieldNamesBuild(DatenbankqueryStaffelpreise,0);
			DBS =DatenbankqueryStaffelpreise.Length;
			l1 = DatenbankUpdatequeryStaffelpreise.Length;
			

			Transferdateilesen();

		}
	
		protected override void Datenbanktransaktion()
		{
		
			StringBuilder split=new StringBuilder();
			try
			{
				bool startzeichen = true;
				//Für jeden Datensatz den man hat 
				for (int i=0;i<anzdatensaetze;i++)
				{
					// ------ immer die richtige Mandantennummer ist notwendig und natürlich vorhanden -------
					if ( MDNr == list[i,1])
					{
						// anzahl is raised once per record of the mandant, however many rows that
						// record produced.
						for (int k=0;k<define.l.Count;k++)
						{
							// Matching is a substring test: a definition applies when its text
							// contains column 15. An empty column 15 matches every definition,
							// because IndexOf returns 0 for an empty string.
							Def egal=(Def)define.l[k];
							// Definition passend zum Wert in [i,15]
							if (egal.defintition.IndexOf(list[i,15])!=-1)
							{
								for (int j=0;j<egal.mengen.Count;j++)
								{
									//Für jeden Artikel in Staffelpreise diesen einlesen
									string eling= (string)egal.mengen[j];
									// Empty entries and entries containing PS#, RS# or ZS# produce
									// no row. The index j still advances, so entry j always pairs
									// with record column 5+j.
									if ( (eling!="") && (eling.IndexOf("PS#")==-1) && (eling.IndexOf("RS#")==-1) && (eling.IndexOf("ZS#")==-1) )
									{
										// erstes "PM" muss zu €€ umgewandelt werden 
										split.Length=0;
										split.Append(eling);
										// The three replacements add a '#' after a bare PM and
										// leave PM# unchanged. 'PM5' becomes '€€#5' and then
										// 'PM#5'; 'PM#5' goes to '€€#5' and back to 'PM#5'.
										split.Replace("PM#","€€#");
										split.Replace("PM","€€#");
										split.Replace("€€#","PM#");
										eling=split.ToString();
									
							
							// ------ Zuordnungen für Datenbankaufruf -------
						
							// neue Artikelnummer
							Info artikel = this.Zuordnung("A",list[i,3]); 

							// Falls alte Artikelnummer nicht gefunden wird in den Zuordnungen
							if (artikel.neuID == "NULL") 
							{
								// An unmapped article is logged by its old number and skipped for
								// this entry only. The lookup and the log entry repeat for every
								// matching entry of the record.
								error.ErrologSchreiben(list[i,3]);
							}
							else
							{
								// Preis rausholen
										string[] test=eling.Split('#');
										// The quantity is the text after the last '#', with
										// character 0x7F trimmed from both ends, cut at the first
										// '-'. For example, 'PM#10-19' gives '10-19', and hilf[0]
										// is '10'.
										eling=test[test.Length-1].Trim('\x007f');
										string[] hilf=eling.Split('-');

								// --------------------------- Sql Befehle erzeugen ----------------------------------

								rabattid++;
								
								if ( startzeichen == false) 
								{
									DatenbankqueryStaffelpreise.Append(",");
									DatenbankqueryStaffelpreise.Append("(");
								}
								startzeichen = false;

								DatenbankqueryStaffelpreise.Append(rabattid);
								DatenbankqueryStaffelpreise.Append(",");
								DatenbankqueryStaffelpreise.Append(artikel.neuID);
								DatenbankqueryStaffelpreise.Append(",");
								// Commas become points before parsing, so '2,5' is written as 2.5.
								DatenbankqueryStaffelpreise.Append(MengeAlsZahl(hilf[0].Trim('\x007F').Replace(',','.')));
								DatenbankqueryStaffelpreise.Append(",");
								DatenbankqueryStaffelpreise.Append(WaWiBereich.Verkauf.ID);
								DatenbankqueryStaffelpreise.Append(",");
								DatenbankqueryStaffelpreise.Append(PPS_WE_Tage);
								DatenbankqueryStaffelpreise.Append(",");

							//Menge nach weisen                                    
							if(list[i,4] == "1") 
							{
								// Column 4 chooses which of six slot values receives the amount
								// from column 5+j, and the other five are 0. For example, column 4
								// = '3' with j = 2 gives '0,0,', then column 7, then ',0,0,0'. Any
								// other column 4 value writes no slot values.
								DatenbankqueryStaffelpreise.Append(MengeAlsZahl(list[i,5+j]));
								DatenbankqueryStaffelpreise.Append(",");
								DatenbankqueryStaffelpreise.Append("0,0,0,0,0");
							}
							else if(list[i,4] == "2") 
							{
								DatenbankqueryStaffelpreise.Append("0");
								DatenbankqueryStaffelpreise.Append(",");
								DatenbankqueryStaffelpreise.Append(MengeAlsZahl(list[i,5+j]));
								DatenbankqueryStaffelpreise.Append(",");
								DatenbankqueryStaffelpreise.Append("0,0,0,0");
							}
							else if(list[i,4] == "3") 
							{
								DatenbankqueryStaffelpreise.Append("0,0,");
								DatenbankqueryStaffelpreise.Append(MengeAlsZahl(list[i,5+j]));
								DatenbankqueryStaffelpreise.Append(",");
								DatenbankqueryStaffelpreise.Append("0,0,0");
							}
							else if(list[i,4] == "4") 
							{
								DatenbankqueryStaffelpreise.Append("0,0,0,");
								DatenbankqueryStaffelpreise.Append(MengeAlsZahl(list[i,5+j]));
								DatenbankqueryStaffelpreise.Append(",");
								DatenbankqueryStaffelpreise.Append("0,0");
							}
							else if(list[i,4] == "5") 
							{
								DatenbankqueryStaffelpreise.Append("0,0,0,0,");
								DatenbankqueryStaffelpreise.Append(MengeAlsZahl(list[i,5+j]));
								DatenbankqueryStaffelpreise.Append(",");
								DatenbankqueryStaffelpreise.Append("0");
							}
							else if(list[i,4] == "6") 
							{
								DatenbankqueryStaffelpreise.Append("0,0,0,0,0,");
								DatenbankqueryStaffelpreise.Append(MengeAlsZahl(list[i,5+j]));
							}
							DatenbankqueryStaffelpreise.Append(")");
							
							} //Ende if keine Zuordnung.
							} //Ende if Produkt leer.
								
							} //Ende for Produktliste.
						} //Ende if Produkt zutreffend.
						
						} //Ende for Definitionsliste.
					//---------- Steigerung Importdatensätze ----------
					anzahl++;
				}
			}
				//--------------------Importieren -------------------
				stat.Schritt(anzdatensaetze,0);
				// The statement runs only if at least one tuple was added.
				if (DatenbankqueryStaffelpreise.Length > DBS)
				{
					dbConn.BeginTransaction();
					dbConn.nonquery(DatenbankqueryStaffelpreise.ToString());
					dbConn.Commit();
					DatenbankqueryStaffelpreise.Length = DBS;
				}
				
			}
			catch (Exception ex)
			{
				// Before the rollback, the inner and outer exception messages are written to the
				// trace output.
				if (ex.InnerException != null) 
					System.Diagnostics.Trace.WriteLine( ex.InnerException.Message, "Import::BasisImport::Datenbanktransaction");

				System.Diagnostics.Trace.WriteLine(ex.Message,"Import::BasisImport::Datenbanktransaction");
				
				dbConn.Rollback();
				throw (ex);
			}
			
		}


			
		public override void AllesSchließen()
		{
			error.SchreibenSchließen();
		
			stat.Close();
		}

		/// <summary>
		/// Parses with NumberStyles.Float and the invariant culture, so a point is the decimal
		/// separator and exponents are allowed. '1e3' gives '1000', and '2.50' stays '2.50'. Comma
		/// decimals and thousands separators throw, which rolls back the run.
		/// </summary>
		private static string MengeAlsZahl(string wert)
		{
			decimal menge = decimal.Parse(wert, NumberStyles.Float, CultureInfo.InvariantCulture);
			return menge.ToString(CultureInfo.InvariantCulture);
		}
		

	}
	
	/// <summary>
	/// Holds the tier definitions of one mandant, read from a comma-separated file.
	/// </summary>
	public class Staffeldefinition
	{
		string pfad;
		public ArrayList l;
		string mdnr;
		
		public Staffeldefinition(string p, string m)
		{
			pfad=p;
			mdnr=m;
		}



		public void Transferdateilesen()
		{
			using (StreamReader sr1 = new StreamReader(pfad,Encoding.GetEncoding(1252)))
			{
			l = new ArrayList();
			string zeile="";
			while (zeile!=null)
			{
				zeile = sr1.ReadLine();
				if (zeile==null) break;

				// bei Defintionsdatei wird in eine FelderStruktur abgespeichert
				string[] felderVerschluesselt = zeile.Split(',');
				// Only lines whose first field equals the mandant number are kept. Field 1 is the
				// definition text and fields 2 to 11 are the ten quantity entries, so a kept line
				// with fewer than twelve fields throws IndexOutOfRangeException.
				if (felderVerschluesselt[0]==this.mdnr)
				{			
					Def define= new Def();
					define.defintition=felderVerschluesselt[1];
					define.mengen=new ArrayList();
					for (int i=0;i<10;i++)
					{	
						define.mengen.Add(felderVerschluesselt[2+i]);
					}
				
					l.Add(define);
				}
			}
			}

		}
		
	}
}
