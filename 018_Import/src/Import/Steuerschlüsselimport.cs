/*
 * Imports tax keys in two passes chosen by a flag, 'M' or 'V', and can afterwards point Sachkonten
 * at the imported keys. Laden picks the transfer and structure file for the pass.
 * ImportVorbereiten creates the ID-mapping writer and progress dialog only on the 'M' pass, so a
 * 'V' pass uses those left by an earlier 'M' pass on the same instance, and AllesSchließen closes
 * them only after 'V'. Datenbanktransaktion reuses or creates one tax key per row of this mandate
 * and writes its mapping.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using Fenvito;
using DatabaseLibrary;
using System.IO;

namespace Import
{
	/// <summary>
	/// Summary description for Steuerschlüsselimport.
	/// </summary>
	public class Steuerschlüsselimport : BasisImport
	{
		private IdZuordnung		idzuordnung;
		private FiBuModul.Steuerschlüssel.Steuerschlüssel steuerschlüssel;
		/// <summary>
		/// Counts only newly created tax keys; rows that match an existing key are mapped but not
		/// counted.
		/// </summary>
		public int				anzahl;
		private char flag;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="user">die User mit dem die Datei importiert wird.</param>
		/// <param name="mdnr">die Mandatennummer</param>
		public Steuerschlüsselimport(Benutzerverwaltung.User user, string mdnr) : base(user,mdnr,null,null)
		{
		}

		/// <summary>
		/// nötige Vorbereitungen zum Importieren der Steuerschlüsseldatei ausführen
		/// </summary>
		public void Laden(char s, string T1, string s1, string t2, string s2 )
		{
			flag=s;
			
			// Any flag other than 'M' or 'V' leaves Transferdatei and Struk as they were before
			// Hashtabelleanlegen runs.
			if (flag=='M')
			{
				Transferdatei=T1;
				Struk=s1;
			}
			else if (flag=='V') 
			{
				Transferdatei=t2;
				Struk=s2;
			}
			Hashtabelleanlegen();
		}


		/// <summary>
		/// nötige Vorbereitungen zum Importieren der Steuerschlüsseldatei ausführen
		/// </summary>
		protected override void ImportVorbereiten()
		{
			if (this.flag=='M')
			{
				idzuordnung = new IdZuordnung(MDNr,"Steuerschlüssel",true);
				stat = new Statusdialog();

				stat.Show();
				stat.UpdateTextBox("Steuerschlüssel");
				stat.ProgressbarWerteSetzen(this.Transferdatei,"ST");
			}
            Transferdateilesen();
		}

		/// <summary>
		/// alle Datein schließen
		/// </summary>
		public override void AllesSchließen()
		{
			if (this.flag=='V') {
				idzuordnung.SchreibenSchließen();
				stat.Close();
			}
		}
		#region Import

		/// <summary>
		/// Den Import in der Datenbank durchführen.
		/// </summary>
		protected override void Datenbanktransaktion()
		{

			try
			{
				string id = null;
				for(int i = 0; i<this.anzdatensaetze;i++)
				{

					try {
						// Column 3 holds the mandate number here; column 1 is the key number.
						if (this.list[i,3]==this.MDNr.ToString())
						{ 
							if (this.flag=='M') {
								id=this.dbConn.gettext("select steuerschluesselid from steuerschluessel where Nummer=?", new Parameter("", list[i,1]));
							
							} 
							else if (this.flag=='V') {
								// The 'V' pass shifts the key number by 450: source number 3 is
								// looked up and saved as 453, while the mapping below is still
								// written under the unshifted 3.
								id=this.dbConn.gettext("select steuerschluesselid from steuerschluessel where Nummer=?", new Parameter("", (int.Parse(list[i,1])+450).ToString()));
							
							}
							if (id==null)
							{
								steuerschlüssel = new FiBuModul.Steuerschlüssel.Steuerschlüssel(user);
								// 'M' keys get MwStKonto, Erlöskonto and MwStNFKonto from columns
								// 4, 5 and 12; 'V' keys get VstKonto and Kostenkonto from columns
								// 4 and 5. Both passes then set name, rate, discount account and
								// Datev ID.
								if (this.flag=='M') {
									steuerschlüssel.StSchlNr=int.Parse(this.list[i,1]);
									steuerschlüssel.MwStKonto = FiBuModul.Base.KontoFactory.CreateKonto(this.user,int.Parse(this.list[i,4]),FiBuModul.Base.KontoArt.Sachkonto);
									steuerschlüssel.Erlöskonto = FiBuModul.Base.KontoFactory.CreateKonto(this.user,int.Parse(this.list[i,5]),FiBuModul.Base.KontoArt.Sachkonto);
									steuerschlüssel.MwStNFKonto = FiBuModul.Base.KontoFactory.CreateKonto(this.user,int.Parse(this.list[i,12]),FiBuModul.Base.KontoArt.Sachkonto);
								} 
								else if (this.flag=='V')  {
									steuerschlüssel.StSchlNr=int.Parse(this.list[i,1])+450;
									steuerschlüssel.VstKonto = FiBuModul.Base.KontoFactory.CreateKonto(this.user,int.Parse(this.list[i,4]),FiBuModul.Base.KontoArt.Sachkonto);
									steuerschlüssel.Kostenkonto = FiBuModul.Base.KontoFactory.CreateKonto(this.user,int.Parse(this.list[i,5]),FiBuModul.Base.KontoArt.Sachkonto);
								}
								steuerschlüssel.Bezeichnung=this.list[i,8];
								// A comma is replaced by a dot and parsed with the invariant
								// culture. For example, "19.00" or "19,00" both become 19.
								steuerschlüssel.Steuersatz=decimal.Parse (this.list[i,2].Replace(',','.'), System.Globalization.CultureInfo.InvariantCulture);
								steuerschlüssel.SkontoKonto = FiBuModul.Base.KontoFactory.CreateKonto(this.user,int.Parse(this.list[i,6]),FiBuModul.Base.KontoArt.Sachkonto);
								steuerschlüssel.DatevID=int.Parse(this.list[i,11]);
								steuerschlüssel.SchlüsselCheck();
								steuerschlüssel.Save();
								id=steuerschlüssel.ID.ToString();
								anzahl++;
							}
							this.idzuordnung.Schreiben_(this.list[i,1],id,"Not use");
							this.stat.Schritt(1,0);
						}
					}
					catch (System.ApplicationException) {
						// An ApplicationException from any step of this row, SchlüsselCheck
						// included, affects only this row: Delete is called and the loop goes on.
						// Any other exception ends the import with a rollback.
						steuerschlüssel.Delete();
					}

				}
			}
			catch (Exception ex)
			{
				this.dbConn.Rollback();
				throw ex;
			}
		}

		#endregion


		public struct sSachkonto
		{
			public int ID;
			public int StID;
		}
		//Steuerschlüssel zu Sachkonten zuorden 

		public void SteuerschlZuSachkonto ()
		{
			
			#region Deklarationen
			// Sachkonto rows keyed by their ID as a string, so fields read from the file can be
			// used directly as keys; a duplicate ID would make Add throw.
			System.Collections.SortedList nloesung = new System.Collections.SortedList();
			sSachkonto sachkonto = new sSachkonto();
			#endregion

			using(IDataReaderEx r = dbConn.getResultReaderEx("select * from sachkonto"))
			{
				while(r.Read())
				{
					sachkonto.ID=int.Parse(r["Sachkontoid"].ToString());
					sachkonto.StID=int.Parse(r["StSchl"].ToString());
					nloesung.Add(sachkonto.ID.ToString(),sachkonto);
				}
			}

			// Each line is read as Windows-1252 text and split on '='. Field 1 is looked up as a
			// Sachkonto ID and field 2 is translated through Zuordnung with "SM"; a line with
			// fewer than three fields throws IndexOutOfRangeException.
			using (StreamReader st1 = new StreamReader(@"C:\Importtemp\Sachkontenstamm_" + this.MDNr + "" +
				"" +
				".txt" ,System.Text.Encoding.GetEncoding(1252)))
			{
			
				string zaehler = "";
				while (zaehler != null)
				{
					zaehler = st1.ReadLine();
					if ( zaehler != null)
					{
						string s = zaehler;

						string[] s1 = s.Split('=');
						if (s1[2] != "Not use") //Gibt es keinen Vorgang braucht er ja auch nciht geändert werden
						{
							Info Nummer = Zuordnung("SM",s1[2]);

							// Only a translated ID other than the text "NULL" is written. Each
							// update is committed in its own transaction, so earlier lines stay
							// committed if a later one fails.
							if (Nummer.neuID != "NULL")
							{
								// If field 1 is not a key in nloesung, the indexer returns null
								// and the cast to the struct throws.
								sachkonto = (sSachkonto)nloesung[s1[1]];

								try 
								{

									dbConn.BeginTransaction();
									dbConn.UpdateValues("sachkonto","sachkontoid= '" + sachkonto.ID +"'",
										new Parameter("StSchl",Nummer.neuID));
									dbConn.Commit();

								} 
								catch (Exception  ex)
								{
									this.dbConn.Rollback();
									throw ex;
								
								}
		
							} 

						}
					}
				}
			}
		}
	}
}
