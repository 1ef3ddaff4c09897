/*
 * Closes a provision period for one or more sales representatives, given as ID strings. Start
 * stores the period and then runs Abschluss. For each representative, Abschluss loads its
 * provisions and documents, marks each as booked and closed, and links each provision to the
 * period. It then flags each document's source purchase record as settled and saves the
 * representative's totals. Finally a dialog lets the user rename the period.
 */
using System;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary;                       
using WindowsControlLibrary.Base;                   
using WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls;

using ProvisionsgruppenModul;
namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
	public class Periodenabschluss
	{
		#region Datendeklaration

		private User user;

		private DB_Connection dbConn;

		private int vertreterID;

		private Vertreter vertreter;

		private ProvisionBerechnungPeriode pbp;

		private IList IDs;
		#endregion

		#region Konstruktoren
		public Periodenabschluss(User user, int vertreterID)
		{
			this.user = user;
			this.dbConn = this.user.Datenbankverbindung;
			this.vertreterID = vertreterID;
			this.vertreter = new Vertreter(this.user, this.vertreterID);
			// The single ID is stored as a string so that Abschluss parses it the same way as
			// entries from the list constructor.
			this.IDs = new string[] { this.vertreterID.ToString() };
		}

		/// <summary>
		/// Abschluss reads only the IDs list (the single-ID constructor fills it with that one
		/// representative); each entry must be a string holding an integer, or int.Parse throws.
		/// </summary>
		public Periodenabschluss(User user, IList IDs)
		{
			this.user = user;
			this.dbConn = this.user.Datenbankverbindung;
			this.IDs = IDs;
		}

		#endregion

		#region Methoden

		/// <summary>
		/// The period must be stored before Abschluss runs, because Abschluss reads its ID and
		/// Name.
		/// </summary>
		public void Start(ProvisionBerechnungPeriode pbp)
		{
			try
			{
				this.pbp = pbp;
				this.Abschluss();
			}
			catch(ApplicationException aex)
			{
				throw aex;
			}
		}

		#region Abschluss
		private void Abschluss()
		{
			try
			{
				foreach(string i in this.IDs)
				{
					// This reassigns the field, so after Start it holds the last representative
					// processed.
					vertreter = new Vertreter(user, int.Parse(i));
					foreach(VertreterProvision vp in vertreter.Vertreterprovisionen)
					{
						// The zeroing sits inside the loop, so a representative with no provisions
						// keeps its values when saved.
						vertreter.ProvisionAufUmsatz = decimal.Zero;
						vertreter.ProvisionAufRohgewinn = decimal.Zero;
						// For example, booked 100 plus provisions of 20 and 30 gives 150.
						vertreter.Gebuchteprovision = vertreter.Gebuchteprovision + vp.Provision;
						vertreter.Gesamtprovision = vertreter.Gesamtprovision + vp.Provision;
						vp.Verbucht = true;
						vp.Save_verbucht();
						vp.Abgeschlossen = true;
						vp.ProvisionberechnungperiodeID = this.pbp.ID;
						vp.Save_Abschluss();
					}

					foreach(VertreterBelege vb in vertreter.Vertreterbelege)
					{
						vb.Verbucht = true;
						vb.Save_Verbucht();
						vb.Abgeschlossen = true;
						vb.Save_Abschluss();
						this.Belege_als_zugeordnet_setzen(vb.UrsprBelegID);
					}
					vertreter.Save_Provision();
				}

				// The dialog opens only after every representative is saved. Cancelling leaves the
				// period's name unsaved.
				using(PeriodenNameDialog pnd = new PeriodenNameDialog(this.pbp.Name))
				{
					if(pnd.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
					{
						this.pbp.Name = pnd.tbBezeichnung.Text;
						this.pbp.Save();
					}
				}
			}
			catch(ApplicationException aex)
			{
				throw aex;
			}
		}
		#endregion
		#region Belege_als_zugeordnet_setzen
		public void Belege_als_zugeordnet_setzen(int belegID)
		{
			try
			{
				this.dbConn.UpdateValues("Einkaufbeleg", "BelegID=" + belegID.ToString(), 
					new Parameter("bVertreterAbgerechnet", true));
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		#endregion

		#endregion
	}
}
