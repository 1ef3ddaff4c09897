/*
 * Imports cost centres and cost units from a transfer file into the database and records how each
 * source key maps to a database ID. The constructor opens two IdZuordnung writers, one per kind,
 * and shows a progress dialog. Datenbanktransaktion walks the loaded rows, reuses a matching
 * record or creates one, writes the mapping and advances the dialog. AllesSchließen must follow to
 * close both writers and the dialog.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace Import 
{
	/// <summary>
	/// Import der Kostenstellendatei
	/// </summary>
	public class Kostenstellenimport : BasisImport
	{
		private FiBuModul.Kostenstelle.Kostenstelle kostenstelle;
		private IdZuordnung	idzuordnungKostenstelle;
		private IdZuordnung	idzuordnungKostentraeger;
		/// <summary>
		/// Counts every imported row of this mandate, of both kinds, whether the record was found
		/// or newly created.
		/// </summary>
		public int			anzahl;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="user">die User mit dem die Datei importiert wird.</param>
		/// <param name="Transferdatei">Pfad zur entpackten Datev-Transferdatei</param>
		/// <param name="mdnr">die Mandatennummer</param>
		/// <param name="struk">Pfad zur Strukturdatei der Datei</param>
		public Kostenstellenimport(Benutzerverwaltung.User user, string Transferdatei, string mdnr, string struk) : base(user,mdnr,Transferdatei,struk)
		{
		
			this.idzuordnungKostenstelle = new IdZuordnung(MDNr,"Kostenstelle",true);
			this.idzuordnungKostentraeger = new IdZuordnung(MDNr,"Kostentraeger",true);
			this.stat = new Statusdialog();

			this.stat.UpdateTextBox("Kostenstelle/Kostenträger");
			this.stat.ProgressbarWerteSetzen(Transferdatei,"K");
			this.stat.Show();
			this.anzahl = 0;
		}

		/// <summary>
		/// alle Datein schließen
		/// </summary>
		public override void AllesSchließen()
		{
			this.idzuordnungKostenstelle.SchreibenSchließen();
			this.idzuordnungKostentraeger.SchreibenSchließen();
			this.stat.Close();
		}
        #region Import

        /// <summary>
        /// Den Import in der Datenbank durchführen.
        /// </summary>
        protected override void Datenbanktransaktion()
		{

			try
			{
                string id=null;
                // The lookups and saves below use the user's connection, replacing any connection
                // assigned before.
                dbConn =user.Datenbankverbindung;
				for(int i = 0; i<this.anzdatensaetze;i++)
				{
					// Column 1 holds the mandate number; rows of other mandates are skipped and do
					// not advance the progress dialog.
					if(this.list[i,1]==this.MDNr.ToString())
					{
						if (int.Parse(this.list[i,9])==(int)FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle)
						{
							// An existing record matches on type (column 9), fpSaldo2Vorjahr
							// (column 12) and either turnover field equal to column 3. Only when
							// none matches is a new one saved, with column 7 as its name.
							id=this.dbConn.gettext("select Kostenstelleid from Kostenstelle where eTyp=? and fpSaldo2Vorjahr=? and (fpUmsatzSollAktPeriode=? or fpUmsatzHabenAktPeriode=?)",
								new Parameter("",this.list[i,9]), new Parameter("",this.list[i,12]),
								new Parameter("",this.list[i,3]), new Parameter("",this.list[i,3]));
							if (id==null) 
							{
								kostenstelle = new FiBuModul.Kostenstelle.Kostenstelle(user,FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle);
								this.kostenstelle.Bezeichnung=this.list[i,7];
								kostenstelle.Save();
								id=kostenstelle.ID.ToString();
							}
							// Maps the source key in column 10 to the found or newly saved ID.
							this.idzuordnungKostenstelle.Schreiben_(this.list[i,10],id,"Not use");
							this.anzahl++;
						} 
						else  
						{
							id=this.dbConn.gettext("select Kostenstelleid from Kostenstelle where eTyp=? and fpSaldo2Vorjahr=? and (fpUmsatzSollAktPeriode=? or fpUmsatzHabenAktPeriode=?)",
									new Parameter("",this.list[i,9]), new Parameter("",this.list[i,12]),
									new Parameter("",this.list[i,3]), new Parameter("",this.list[i,3]));
							if (id==null) 
							{
								kostenstelle = new FiBuModul.Kostenstelle.Kostenstelle(user,FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger);
								this.kostenstelle.Bezeichnung=this.list[i,7];
								kostenstelle.Save();
								id=kostenstelle.ID.ToString();
							}
							this.idzuordnungKostentraeger.Schreiben_(this.list[i,10],id,"Not use");
							anzahl++;
						};
						this.stat.Schritt(1,0);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a non-numeric type column rejected by int.Parse, rolls
				// back the connection's transaction and rethrows.
				this.dbConn.Rollback();
				throw ex;
			}
		}

		#endregion
	}
}
