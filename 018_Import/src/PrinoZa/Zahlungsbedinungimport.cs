/*
 * Imports payment terms for the current client, picked by column 9. A term that matches an
 * existing one in name, skonto days, net days and skonto rate is reused; otherwise a new one is
 * created and saved. Either way the old number in column 1 is mapped to the ID, and AllesSchließen
 * closes the mapping and the status dialog.
 */
using System;

using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul.Zahlungsbedingungen;

namespace PrinoZa
{
	public class Zahlungsbedinungimport : BasisImport
	{
		private IdZuordnung idzuordnung;
		public int anzahl;

		public Zahlungsbedinungimport(User user, string Transferdatei, string mdnr, string struk)
			:base(user, mdnr, Transferdatei, struk)
			{
				this.idzuordnung = new IdZuordnung(this.MDNr, "Zahlungsbedingung", true);
				this.anzahl = 0;
				this.stat = new Statusdialog();
                stat.Show(ZephirBaseForm4.MainWindow);
                stat.UpdateTextBox("Zahlungsbedingung");
				this.stat.ProgressbarWerteSetzen(this.Transferdatei, "Z");
			}

		public override void AllesSchließen()
		{
			this.idzuordnung.SchreibenSchließen();
			this.stat.Close();
		}
		protected override void Datenbanktransaktion()
		{
			try
			{
				string ZBid = null;
				for (int i = 0; i < this.anzdatensaetze; i++)
				{
					if(this.list[i,9] == this.MDNr.ToString())
					{
						ZBid = this.dbConn.gettext("select ZBedid from Zahlungsbedingungen where aBezeichnung='" + DbTools.Escape(this.list[i,2]) + "' and SkontoTage='" + DbTools.Escape(this.list[i,3]) + "' and NettoTage='" + DbTools.Escape(this.list[i,5]) + "' and fpSkonto='" + DbTools.Escape(this.list[i,4]) + "'");
						// Numbers are parsed only for new terms, so a malformed value throws only
						// then, rolling back and ending the import.
						if(ZBid == null)
						{
							Zahlungsbedingung ZB = new Zahlungsbedingung(this.user);
							ZB.Bezeichnung = list[i,2];
							ZB.SkontoTage = int.Parse(list[i,3]);
							ZB.NettoTage = int.Parse(list[i,5]);
							ZB.SkontoSatz = decimal.Parse(list[i,4]);
							ZB.Matchcode = ZB.ID.ToString();
							ZB.MehrsprachenText = new WindowsControlLibrary.SpecialControls.MehrsprachenText();
							ZB.Save();
							ZBid = ZB.ID.ToString();
						}
						this.idzuordnung.Schreiben_(list[i,1] , ZBid , "Not use");
						// Counts every mapped row, whether reused or newly created, and advances
						// the bar one step per row.
						this.anzahl++;
						this.stat.Schritt(1, 0);
					}
				}
			}
			catch(Exception e)
			{
				this.dbConn.Rollback();
				throw(e);
			}
		}
	}
}
