/*
 * Imports payment terms from a transfer file. The constructor opens the ID-mapping writer and the
 * progress dialog; Datenbanktransaktion reuses or creates one payment term per row of this mandate
 * and records the source key against its ID; AllesSchließen closes the writer and the dialog.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace Import
{
	/// <summary>
	/// Import der Zahlungsbedingungsdatei
	/// </summary>
	public class Zahlungsbedinungimport : BasisImport
	{
        private IdZuordnung idzuordnung;
        /// <summary>
        /// Counts each processed row of this mandate, including rows matched to an existing payment
        /// term.
        /// </summary>
        public int anzahl;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="user">die User mit dem die Datei importiert wird.</param>
        /// <param name="Transferdatei">Pfad zur entpackten Datev-Transferdatei</param>
        /// <param name="mdnr">die Mandatennummer</param>
        /// <param name="struk">Pfad zur Strukturdatei der Datei</param>
        public Zahlungsbedinungimport(Benutzerverwaltung.User user, string Transferdatei, string mdnr, string struk) : base(user, mdnr, Transferdatei, struk)
		{
            this.idzuordnung = new IdZuordnung(MDNr,"Zahlungsbedingung",true);
            this.anzahl = 0;
            this.stat = new Statusdialog();
            this.stat.Show();

            this.stat.UpdateTextBox("Zahlungsbedingung");
            this.stat.ProgressbarWerteSetzen(Transferdatei, "Z");
        }

		/// <summary>
		/// alle Datein schließen
		/// </summary>
		public override void AllesSchließen()
		{
            this.idzuordnung.SchreibenSchließen();
            this.stat.Close();
		}
        #region Import

        /// <summary>
        /// Den Import in der Datenbank durchführen.
        /// </summary>
        protected override void Datenbanktransaktion()
		{
            #region Deklarationen
            string id = null;
            #endregion
            try 
            {

				for(int i = 0; i<this.anzdatensaetze;i++)
				{
					// Column 9 holds the mandate number; column 1 is the source key written to the
					// mapping.
					if(this.list[i,9]==this.MDNr.ToString())
					{
                        FiBuModul.Zahlungsbedingungen.Zahlungsbedingung Buchung;

						// A payment term is reused when text (column 2), discount days (column 3),
						// net days (column 5) and discount rate (column 4) all match.
						id=this.dbConn.gettext("select ZBedid from Zahlungsbedingungen where aBezeichnung=? and SkontoTage=? and NettoTage=? and fpSkonto=?",
							new Parameter("",this.list[i,2]), new Parameter("",this.list[i,3]),
							new Parameter("",this.list[i,5]), new Parameter("",this.list[i,4]));
						if (id ==null)
						{
                            Buchung = new FiBuModul.Zahlungsbedingungen.Zahlungsbedingung(user);
                            Buchung.Bezeichnung_Text=this.list[i,2];
                            Buchung.SkontoTage=int.Parse(this.list[i,3]);
                            Buchung.NettoTage=int.Parse(this.list[i,5]);
                            // decimal.Parse here uses the current culture, so the rate's decimal
                            // separator must match that culture.
                            Buchung.SkontoSatz=decimal.Parse(this.list[i,4]);
                            Buchung.Matchcode = Buchung.ID.ToString();
                            Buchung.MehrsprachenText = new WindowsControlLibrary.SpecialControls.MehrsprachenText();
                            Buchung.Save();
                            id=Buchung.ID.ToString();
							
						}

						this.idzuordnung.Schreiben_(this.list[i,1],id,"Not use");
						this.anzahl++;
						this.stat.Schritt(1,0);
					}
				}
			} 
			catch (Exception ex)
			{
				// Any failure, such as a non-numeric day or rate column, rolls back the
				// transaction and rethrows, which ends the import.
				this.dbConn.Rollback();
				throw ex;
			}
		}
		#endregion
	}
}
