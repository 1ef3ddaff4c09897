/*
 * Imports tax keys in two passes on the same instance. Laden picks the transfer file and structure
 * for pass 'M' or 'V', and then the inherited import runs. Pass 'M' creates the ID mapping and
 * status dialog, and only pass 'V' closes them, so 'M' must run first. Each pass looks up a key by
 * number, creates and saves it when it is missing, and records the old number with the ID.
 * SteuerschlZuSachkonto then sets the tax key of sachkonto rows from an account mapping file.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Sachkonto;



namespace PrinoZa
{
	public class Steuerschlüsselimport : BasisImport
	{
		private IdZuordnung idzuordnung;
		private Steuerschlüssel steuerschlüssel;

		public int anzahl;
		char flag;

		public Steuerschlüsselimport(User user, string mdnr)
			:base(user,mdnr, null,null)
		{
		
		}
		public void Laden(char s,string T1,string s1, string t2, string s2)
		{
			flag = s;
			// A flag other than 'M' or 'V' leaves the transfer file and structure unchanged.
			if(flag == 'M')
			{
				this.Transferdatei = T1;
				this.Struk = s1;
			}
			else if(flag == 'V')
			{
				this.Transferdatei = t2;
				this.Struk = s2;
			}
			this.Hashtabelleanlegen();
		}

		protected override void ImportVorbereiten()
		{
			if(this.flag == 'M')
			{
				this.idzuordnung = new IdZuordnung(this.MDNr, "Steuerschlüssel", true);
				stat = new Statusdialog();
                stat.Show(ZephirBaseForm4.MainWindow);
                stat.UpdateTextBox("Steuerschlüssel");
				this.stat.ProgressbarWerteSetzen(this.Transferdatei, "ST");
			}
			this.Transferdateilesen();
		}
		public override void AllesSchließen()
		{
			if(this.flag == 'V')
			{
				this.idzuordnung.SchreibenSchließen();
				this.stat.Close();
			}
		}
		protected override void Datenbanktransaktion()
		{
			try
			{
				string SteueID = null;
				for(int i = 0; i < this.anzdatensaetze; i++)
				{
					try
					{
						if(this.list[i,3] == this.MDNr.ToString())
						{
							if(flag == 'M')
							{
								SteueID = this.dbConn.gettext("select steuerschluesselid from steuerschluessel where Nummer='" + DbTools.Escape(this.list[i,1]) + "'");
							}
							else if(flag == 'V')
							{
								// Pass 'V' stores its keys 450 numbers higher, so old number 3 is
								// looked up and saved as 453; the mapping still records the old
								// number.
								SteueID = this.dbConn.gettext("select steuerschluesselid from steuerschluessel where Nummer='" + (int.Parse(this.list[i,1])+450).ToString() + "'");
							}
							// A key found by number is reused unchanged; only missing keys are
							// filled from the row and saved, and only those are counted.
							if(SteueID == null)
							{
								steuerschlüssel = new Steuerschlüssel(this.user);
								if(flag == 'M')
								{ 
									steuerschlüssel.StSchlNr = int.Parse(this.list[i,1]);
									steuerschlüssel.MwStKonto = SachKonto.SachKontoLaden(int.Parse(list[i,4]));
									steuerschlüssel.Erlöskonto = SachKonto.SachKontoLaden(int.Parse(list[i,5]));
									steuerschlüssel.MwStNFKonto = SachKonto.SachKontoLaden(int.Parse(list[i,12]));
								}
								else if(flag == 'V')
								{
									steuerschlüssel.StSchlNr = int.Parse(this.list[i,1])+450;
									steuerschlüssel.VstKonto = SachKonto.SachKontoLaden(int.Parse(list[i,4]));
									steuerschlüssel.Kostenkonto = SachKonto.SachKontoLaden(int.Parse(list[i,5]));
								}
								steuerschlüssel.Bezeichnung = this.list[i,8];
								// The file uses '.' as decimal point, and a comma is read as one too.
								// Parsing with the invariant culture reads it the same under every culture.
								steuerschlüssel.Steuersatz = decimal.Parse(list[i,2].Replace(',','.'), System.Globalization.CultureInfo.InvariantCulture);
								steuerschlüssel.SkontoKonto = SachKonto.SachKontoLaden(int.Parse(list[i,6]));
								steuerschlüssel.DatevID = int.Parse(list[i,11]);
								steuerschlüssel.SchlüsselCheck();
								steuerschlüssel.Save();
								SteueID = steuerschlüssel.ID.ToString();
								anzahl++;
							}
							this.idzuordnung.Schreiben_(list[i,1] , SteueID , "Not use");
							this.stat.Schritt(this.anzdatensaetze, 0);
						}

					}
					catch(ApplicationException)
					{
						// An ApplicationException while building or saving one key deletes the
						// object held in steuerschlüssel and moves on to the next row; any other
						// exception rolls back and ends the import.
						this.steuerschlüssel.Delete();
					}
				}
			}
			catch(Exception e)
			{
				this.dbConn.Rollback();
				throw(e);
			}
		}
		public void SteuerschlZuSachkonto()
		{
			sSachkonto sSK = new sSachkonto();
			SortedList SK = new SortedList();
			IDataReaderEx idreader = dbConn.getResultReaderEx("select * from sachkonto");
			try
			{
			while(idreader.Read())
			{
				sSK.ID = int.Parse(idreader["Sachkontoid"].ToString());
				sSK.StID = int.Parse(idreader["StSchl"].ToString());
				// sSachkonto is a struct, so each Add stores its own copy and reusing sSK for
				// every row leaves earlier entries intact.
				SK.Add(sSK.ID.ToString(), sSK);
			}
			}
			finally
			{
				idreader.Close();
			}

			// Each line is split on '='. The second part is the account ID used as key, and the
			// third is the old tax key or "Not use" for none. An old key with no mapped new key
			// leaves the account unchanged.
			StreamReader SRTransfer = new StreamReader(@"C:\Importtemp\Sachkontenstamm_" + MDNr + ".txt", System.Text.Encoding.GetEncoding(1252));
			string linesT = "";
			string[] piecesT;
			try
			{
				while(linesT != null)
				{
					linesT = SRTransfer.ReadLine();
					if(linesT != null)
					{
						piecesT = linesT.Split('=');	
						if(piecesT[2] != "Not use")
						{
							Info i = this.Zuordnung("SM",piecesT[2]);
							if(i.neuID != "NULL")
							{
								sSachkonto sSKo = (sSachkonto)(SK[piecesT[1]]);
								try
								{
									// Each account is updated in its own transaction, so a failure
									// rolls back only that update while earlier ones stay
									// committed.
									dbConn.BeginTransaction();
									dbConn.UpdateValues("sachkonto","sachkontoid= '" + sSKo.ID.ToString() + "'", new Parameter("StSchl",i.neuID));
									dbConn.Commit();
								}
								catch(Exception e)
								{
									dbConn.Rollback();
									throw(e);
								}
							}
						}
					}
				}
			}
			finally
			{
				SRTransfer.Close();
			}
		}
		public struct sSachkonto
		{
			public int ID;
			public int StID;
		}
	}
}
