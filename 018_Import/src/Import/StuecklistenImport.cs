/*
 * Imports bills of materials from a transfer file into stuecklisten as one multi-row insert.
 * ImportVorbereiten seeds the id from the table maximum and builds the insert prefix before
 * reading the file. Datenbanktransaktion appends one tuple per record of this client with column
 * 13 equal to 0 and runs the batch in one transaction. It writes each new id to the id mapping
 * that AllesSchließen closes.
 */
using System;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Import
{
	//	Part 01: Definition of class, fields and constructor
	//************************************************************************************
	public class StücklistenImport: BasisImport
	{
		private IdZuordnung idzuordnung;
		public int anzahl;
		private int Stuecklistenid;
        private int SL;

		private StringBuilder DatenbankqueryStücklisten;
		
		public  StücklistenImport(User user, string Transferdatei,string Zuordnung,string Struk, string mdnr, string[] tableNames):base(user,Transferdatei,Zuordnung,Struk,mdnr,tableNames)
		{
			anzahl=0;
            SL = 0;
            Stuecklistenid = 0;
			idzuordnung=new IdZuordnung(MDNr,"Stücklisten",true);
			stat=new Statusdialog();
			stat.Show();
			stat.UpdateTextBox("Stücklisten");
			stat.ProgressbarWerteSetzen(Transferdatei,"S");
		}
		
		
		
		//Part 02: Class methods
		//***********************************************************************************
		protected override void ImportVorbereiten()
		{
			dbConn=user.Datenbankverbindung;
            Stuecklistenid = this.GetMaxID("stuecklisten", "stuecklistenid");
			
			DatenbankqueryStücklisten=new StringBuilder(10000);
			DatenbankqueryStücklisten.Append("insert into stuecklisten (stuecklistenid,StSchl_VK,fpEKpreis,dateDatum,ImportOptionen");
			DatenbankqueryStücklisten=this.FieldNamesBuild(DatenbankqueryStücklisten,0);
            SL = DatenbankqueryStücklisten.Length;

			Transferdateilesen();
		}



		protected override void Datenbanktransaktion()
		{
			try
			{
				bool a=true;
				for(int i=0; i<anzdatensaetze;i++)
				{
					if(MDNr==list[i,1] && list[i,13]=="0")
					{
					    anzahl++;
                        Stuecklistenid++;
                        if (!a)
                    	{
                            DatenbankqueryStücklisten.Append(",");
                    		DatenbankqueryStücklisten.Append("(");
                    	}
                        a = false;	
                        DatenbankqueryStücklisten.Append(Stuecklistenid);
						DatenbankqueryStücklisten.Append(",");
						// Column 10 is mapped through SM; without a mapping id 1 is used, and that
						// id is also stored in the id mapping.
						Info ii=Zuordnung("SM",list[i,10]);
						if(ii.neuID=="NULL")
						{
							ii.neuID="1";
						}
						DatenbankqueryStücklisten.Append(ii.neuID);
						DatenbankqueryStücklisten.Append(",");
                        // Decimal values arrive with a dot (a comma is read as one too) and are
                        // parsed with the invariant culture, the same under every culture.
                        decimal spfp = decimal.Parse(list[i, 7].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						decimal fpShingle=decimal.Parse(list[i,21].Replace(',','.'), System.Globalization.CultureInfo.InvariantCulture);
                        // The purchase price is column 7 minus column 21, e.g. '12,50' and '2,5'
                        // give 10.00.
                        decimal fp = spfp - fpShingle;
                        DatenbankqueryStücklisten.Append("'" + fp + "'");
                        DatenbankqueryStücklisten.Append(",");
                        DatenbankqueryStücklisten.Append("'" + DatabaseLibrary.DB_Connection.DateToDBString(DateTime.Today) + "'");
                        DatenbankqueryStücklisten.Append(",");
                        // ImportOptionen is fixed at 4.
                        DatenbankqueryStücklisten.Append(4);

                        // Maps the source number in column 2 to the new id and the StSchl_VK id.
                        idzuordnung.Schreiben_(list[i, 2],Stuecklistenid.ToString(),ii.neuID);
                        DatenbankqueryStücklisten=this.FieldContentsAppend(DatenbankqueryStücklisten,0,i);
                    }
                }
                stat.Schritt(this.anzdatensaetze, 0);
                // Runs only if at least one tuple was appended; the builder is then reset to the
                // prefix length for a further call.
                if (DatenbankqueryStücklisten.Length > SL)
                {
                    this.dbConn.BeginTransaction();
                    this.dbConn.nonquery(DatenbankqueryStücklisten.ToString());
                    this.dbConn.Commit();
                    DatenbankqueryStücklisten.Length = SL;
                }
			}
			catch(Exception e)
			{
                dbConn.Rollback();
                throw e;
			}
		}
		//Part 03: Releasing the resources
		public override void AllesSchließen()
		{
			idzuordnung.SchreibenSchließen();
			stat.Close();
		}
	}
}
