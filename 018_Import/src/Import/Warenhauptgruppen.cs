using System;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;
using Microsoft.Win32;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.KategorienControls;


namespace Import
{
	/// <summary>
	/// Zusammenfassung für Warenhauptgruppen.
	/// </summary>
	public class Warenhauptgruppen: BasisImport
	{

		IdZuordnung warenzuA;
		public int anzahl;

		StringBuilder DatenbankqueryArtikelKategorien;

		int DBAK;

		int KategorienID = 0;
		
		public Warenhauptgruppen(	User user,
						string Transferdatei,	//* der Name der zu importierenden Datei
						string Zuordnung,	//* der Name der Datei in der die alten Zahlen zu den neuen Zuordnungen zu finden sind
						string Struk,		//* die Struktur wie die Datei aufgebaut ist
						string mdnr,		//* die Nummer des Mandanten 
						string[] tableNames)
				: base(user,Transferdatei,Zuordnung,Struk,mdnr,tableNames) 
				{

					anzahl=0;
					//Vorbereitung Zuordnungsdatei
					warenzuA = new IdZuordnung(this.MDNr,"Warenhauptgruppen",true);
					
					//Statusfenter starten	
					stat  = new Statusdialog();
					stat.Show();
					stat.UpdateTextBox("Warenhauptgruppen");
					stat.ProgressbarWerteSetzen(Transferdatei,"W");		
				}

	

		protected override void ImportVorbereiten()
		{
			dbConn = user.Datenbankverbindung;
			
			//Letzte Artikelkategorienid holen
			this.KategorienID = this.GetMaxID("kategorien","kategorienid");
			
			// Querys für Datenbank vorbereiten

			DatenbankqueryArtikelKategorien = new StringBuilder(10000);
			DatenbankqueryArtikelKategorien.Append("insert into kategorien (kategorienid,root");
			DatenbankqueryArtikelKategorien = FieldNamesBuild(DatenbankqueryArtikelKategorien,0);
			DBAK = DatenbankqueryArtikelKategorien.Length;
			  
			Transferdateilesen();
		}
	
		protected override void Datenbanktransaktion()
		{
			bool startzeichen = true;
		
			try
			{
				//Fuer jeden Datensatz
				for (int i=0;i<anzdatensaetze;i++)
				{
					if ( MDNr == list[i,1])
					{
						//Prüfung ob zum entsprechenden Mandanten gehörend, null jener bei denen es Waren ohne Nummerkreis werden gesondert importiert
						if (list[i,2]=="0" || int.Parse(list[i,2]) >69999 )
						{
							KategorienID++;

							if ( startzeichen == false) 
							{
								DatenbankqueryArtikelKategorien.Append(",");
								DatenbankqueryArtikelKategorien.Append("(");
							}
							startzeichen = false;
								
							DatenbankqueryArtikelKategorien.Append(KategorienID);
							DatenbankqueryArtikelKategorien.Append(",");
							DatenbankqueryArtikelKategorien.Append(1);	
						
							DatenbankqueryArtikelKategorien = FieldContentsAppend(DatenbankqueryArtikelKategorien,0,i);
							
							//Zuordnung schreiben
							if(list[i,2]=="0")  warenzuA.Schreiben_(list[i,3],KategorienID.ToString(),"No use");
							else				warenzuA.Schreiben_(list[i,2] + "-" + list[i,3],KategorienID.ToString(),"No use");
							anzahl++;
							} // Ende if zugehörige Nummer
						}// Ende if zugehörige Nummer
				}// Ende For

				//--------------------Importieren -------------------
				stat.Schritt(anzdatensaetze,0);
				if (DatenbankqueryArtikelKategorien.Length > DBAK)
				{
					dbConn.BeginTransaction();
					dbConn.nonquery(DatenbankqueryArtikelKategorien.ToString());
					dbConn.Commit();
					DatenbankqueryArtikelKategorien.Length = DBAK;
				}
				
				//***** Kategorien aktualisieren
				ImportNachbearbeitung.KategorienUpdate(KategorienTyp.WarenKategorien);
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw (ex);
			}
			
		}

		public override void AllesSchließen()
		{
			warenzuA.SchreibenSchließen();
			stat.Close();
		}

	}

}
