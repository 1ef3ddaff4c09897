/*
 * Imports bill-of-materials positions from a transfer file into stklst_positionen as one multi-row
 * insert. ImportVorbereiten seeds the id counter from the table maximum, builds the insert prefix
 * with the mapped columns and then reads the file. Datenbanktransaktion maps each record's article
 * and parent list, derives type, flag bits and position number, appends one value tuple and
 * finally runs the whole batch in one transaction. Records that cannot be mapped go to the error
 * log, which AllesSchließen closes along with the status dialog.
 */
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Text;
using System.Collections.Specialized;

namespace Import
{
	public class StücklistenPositionImport:BasisImport
	{
		/// <summary>
		/// Single-bit masks combined in a BitVector32 into the DSZ value; e.g. KalkulationsSperre
		/// plus Markierung gives 524288 + 262144 = 786432.
		/// </summary>
		private const int KalkulationsSperre = 524288;
		private const int UF = 33554432;
		private const int RäZ = 4194304;
		private const int Markierung = 262144;

		/// <summary>
		/// Counts appended positions.
		/// </summary>
		public int anzahl;
		/// <summary>
		/// pos and h persist across records: h holds the source list number of the previous
		/// position and pos its running position number.
		/// </summary>
		private int pos;

        private StringBuilder DatenbankqueryStücklistenPosition;
		
		private Info i;
        private string h;
		/// <summary>
		/// Last used position id; SL is the insert prefix length, so a longer builder holds rows.
		/// </summary>
		private int Stuecklisten_Pos_id;
        private int SL;
		
		public  StücklistenPositionImport(User user, string Transferdatei,string Zuordnungsdatei,string Struktur, string mdnr, string[] tableNames):base(user,Transferdatei,Zuordnungsdatei,Struktur,mdnr,tableNames)
		{
			anzahl=0;
            Stuecklisten_Pos_id = 0;
            SL = 0;
            pos = 1;
			error=new ErrorLog("StücklistenPositionen");
			error.ErrologSchreiben("//Stücklisten Positionen");
			stat=new Statusdialog();
			stat.Show();
			stat.UpdateTextBox("Stücklistenpositionen");
			stat.ProgressbarWerteSetzen(Transferdatei,"SLP");
		}
		
		
		//Part 02: Class methods
		//***********************************************************************************
		protected override void ImportVorbereiten()
		{
			dbConn=user.Datenbankverbindung;
            Stuecklisten_Pos_id = this.GetMaxID("stklst_positionen", "Stklst_PosID");
			
			DatenbankqueryStücklistenPosition=new StringBuilder(10000);
			DatenbankqueryStücklistenPosition.Append("insert into stklst_positionen (Stklst_PosID,Stuecklistenid,Art,artikelid,aArtikelnummer,StSchl_VK,tRichtext,aBezeichnung,DSZ,Position");
			DatenbankqueryStücklistenPosition=this.FieldNamesBuild(DatenbankqueryStücklistenPosition,0);
            SL = DatenbankqueryStücklistenPosition.Length;

			Transferdateilesen();
		}



		protected override void Datenbanktransaktion()
		{
			try
			{
				string a;
                int g = 0;
                string aid = null;
                string abez = null;
                bool dummy = true;
                string p = "";
				for(int i=0; i<anzdatensaetze;i++)
				{
					// Only this client's records with column 14 equal to 0 are imported.
					if(MDNr==list[i,1] && list[i,14]=="0")
					{
						// The article number in column 4 is mapped to an article id; an unmapped
						// number that is neither empty nor * is logged as list-->article, and the
						// position gets NULL article fields.
						this.i=Zuordnung("A", list[i,4]);
						string e;
						if (this.i.neuID!="NULL")
						{
							aid=this.i.neuID;
							abez = "'"+DatabaseLibrary.DbTools.Escape(list[i, 4].ToString())+"'";
        				}
						else
						{
							if (list[i,4]!="" && list[i,4]!="*")
							{
							    e = list[i,2] + "-->"+list[i,4];
								error.ErrologSchreiben(e);								
							}
							aid="NULL";
							abez="NULL";
						}
                        // The parent list number in column 2 must map, or the record is logged and
                        // skipped; the mapping's Text is written as StSchl_VK.
                        this.i=Zuordnung("SUE",list[i,2]);
						if(this.i.neuID!="NULL")
						{
							a=this.i.neuID;
                            p = this.i.Text;
						}
						else
						{
							error.ErrologSchreiben(list[i,2]);	
							continue;
						}
						
						anzahl++;
                        Stuecklisten_Pos_id++;
                        if (!dummy)
                        {
                            DatenbankqueryStücklistenPosition.Append(",");
                            DatenbankqueryStücklistenPosition.Append("(");
                        }
                        dummy = false;
                        DatenbankqueryStücklistenPosition.Append(Stuecklisten_Pos_id);
						
						DatenbankqueryStücklistenPosition.Append(",");
						DatenbankqueryStücklistenPosition.Append(a);
						
						DatenbankqueryStücklistenPosition.Append(",");
                        string rtf = "";
                        string artt = "";
                        // Type 1 is an article line (Art 10, text from column 15); type 3 is a
                        // heading (Art 30, text and RTF from column 10, no article and no
                        // StSchl_VK). For any other type g keeps the previous record's value, 0
                        // for the first.
                        if (list[i, 3] == "1"){
                            // Artikel
                            g = 10;
                            a = "NULL";
                            artt = DatabaseLibrary.DbTools.Escape(list[i, 15]);
                        }
                        if (list[i, 3] == "3")
                        {
                            // Überschrift
                            g = 30;
                            rtf = WindowsControlLibrary.Misc.Converter.ConvertTextToRtf(list[i, 10]);
                            artt = DatabaseLibrary.DbTools.Escape(list[i, 10]);
                            aid = "NULL";
                            abez = "NULL";
                            p = "NULL";
                        }
						DatenbankqueryStücklistenPosition.Append("'" + g + "'");
						DatenbankqueryStücklistenPosition.Append(",");	
						DatenbankqueryStücklistenPosition.Append(aid);
						DatenbankqueryStücklistenPosition.Append(",");
						DatenbankqueryStücklistenPosition.Append(abez);
						DatenbankqueryStücklistenPosition.Append(",");

                        // The string NULL is written as SQL NULL, anything else quoted.
                        if (p == "NULL")
                        {
                            DatenbankqueryStücklistenPosition.Append(p);
                        }
                        else
                        {
                            DatenbankqueryStücklistenPosition.Append("'" + DatabaseLibrary.DbTools.Escape(p) + "'");
                        }
                        DatenbankqueryStücklistenPosition.Append(",");
						DatenbankqueryStücklistenPosition.Append("'"+DatabaseLibrary.DbTools.Escape(rtf)+"'");
						DatenbankqueryStücklistenPosition.Append(",");
						DatenbankqueryStücklistenPosition.Append("'" + artt + "'");
						DatenbankqueryStücklistenPosition.Append(",");
						
                        BitVector32 bv = new BitVector32();
                        int iv=0;
						// The calculation lock is set only for J and never on headings; values
						// other than J or N are logged. UF and RZ are substring tests on column
						// 19, and a value holding both sets both bits and is logged.
						if(list[i,18]=="J" && list[i,3]!="3")
						{
							bv[KalkulationsSperre]=true;
						}
						if(list[i,18]!="J" && list[i,18]!="N")
						{
							error.ErrologSchreiben("Kalkulationssperre:-->"+list[i,18]);
						}												
						if(list[i,19].IndexOf("UF")!=-1)
						{
							bv[UF]=true;
						}
						if(list[i,19].IndexOf("RZ")!=-1)
						{
							bv[RäZ]=true;
						}
						if(list[i,19].IndexOf("RZ")!=-1 &&  list[i,19].IndexOf("UF")!=-1)
						{
							error.ErrologSchreiben("andere DSZ:-->"+list[i,19]);						
						}
						if(list[i,21]=="J")
						{
							bv[Markierung]=true;
						}
						if(list[i,21]!="J" && list[i,21]!="N")
						{
							error.ErrologSchreiben("Markierung:-->"+list[i,21]);						
						}
						iv= bv.Data;
						DatenbankqueryStücklistenPosition.Append(iv);	
						DatenbankqueryStücklistenPosition.Append(",");
						
                        // Positions count from 1 within a run of consecutive records of the same
                        // list, e.g. lists X, X, Y give 1, 2, 1, so records have to arrive grouped
                        // by list.
                        if (h == list[i, 2])
                        {
                            pos++;
                        }
                        else
                        {
                            h = list[i, 2];
                            pos = 1;
                        }
                        DatenbankqueryStücklistenPosition.Append(pos);
						DatenbankqueryStücklistenPosition=this.FieldContentsAppend(DatenbankqueryStücklistenPosition,0,i);
					}
				}
				
				stat.Schritt(this.anzdatensaetze,0);
                // The whole batch is one statement in one transaction; the builder is then reset
                // to the prefix.
                if (DatenbankqueryStücklistenPosition.Length > SL)
                {
                    this.dbConn.BeginTransaction();
                    this.dbConn.nonquery(DatenbankqueryStücklistenPosition.ToString());
                    this.dbConn.Commit();
                    DatenbankqueryStücklistenPosition.Length = SL;
                }
			}
			catch(Exception e)
			{
                dbConn.Rollback();
                throw e;
			}
		}
		
		
		
		//Part 03: finishing up
		//***********************************************************************************
		public override void AllesSchließen()
		{
			error.SchreibenSchließen();
			stat.Close();
		}
	}
}
