/*
 * Closes a commission period for one or more sales representatives. For each representative ID,
 * every commission entry is added to the representative's booked and total commission and is then
 * marked booked and closed under the given period. Every receipt is marked in the same way, and
 * its original purchase receipt is flagged as settled. The representative is then saved. Finally
 * the user is asked to name the period. Start must be called with the period, because the closing
 * uses its ID and name.
 */
using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using System.Drawing;
using WindowsControlLibrary;
using GeschäftspartnerModul;
using Fenvito.SpezialBerichte;

using ProvisionBerechnungPeriode = WaWi.Geschäftspartner.ProvisionsgruppenModul.ProvisionBerechnungPeriode;
namespace ProvisionsgruppenModul
{
	/// <summary>
	/// Zusammenfassung für Periodenabschluss.
	/// </summary>
	public class Periodenabschluss
	{
		private User user;
		private DB_Connection dbConn;
		private int vertreterID;
		private Vertreter vertreter;
		private ProvisionBerechnungPeriode pbp;
		private System.Collections.IList IDs;

		public Periodenabschluss(User user, int vertreterID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.vertreterID = vertreterID;

			vertreter = new Vertreter(user, this.vertreterID);
			// Puts the single ID into IDs as a string, which is the form Abschluss parses.
			this.IDs = new string[] { this.vertreterID.ToString() };
		}

		/// <summary>
		/// Each element of IDs must be a string holding an integer; any other element makes
		/// Abschluss fail when it casts or parses it.
		/// </summary>
		public Periodenabschluss(User user, System.Collections.IList IDs)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.IDs = IDs;
		}

		public void Start(ProvisionBerechnungPeriode pbp)
		{
			try 
			{
				// Stored before Abschluss, which reads pbp.ID for each entry and pbp.Name for the
				// dialog.
				this.pbp = pbp;
				Abschluss();
			}
			catch (ApplicationException e) 
			{
				throw e;
			}
		}

		/// <summary>
		/// Closes every representative in IDs; the single-ID constructor fills IDs with that
		/// one representative.
		/// </summary>
		private void Abschluss() 
		{
			try 
			{
				foreach (string s in IDs) 
				{
					vertreter = new Vertreter(user, int.Parse(s));
					foreach (VertreterProvision vp in vertreter.Vertreterprovisionen)
					{
						// Both values are zeroed on each pass, so a representative with at least
						// one commission entry ends with them at 0.
						vertreter.ProvisionAufUmsatz = 0;
						vertreter.ProvisionAufRohgewinn = 0;

						// Accumulates across entries; for example, entries of 10 and 15 raise both
						// totals by 25.
						vertreter.Gebuchteprovision += vp.Provision;
						vertreter.Gesamtprovision += vp.Provision;
					
						vp.Verbucht = true;
						// The booked flag is saved first, and the closing flag and period ID are
						// saved afterwards in a separate call.
						vp.Save_verbucht();
						vp.Abgeschlossen = true;
						vp.ProvisionberechnungperiodeID = pbp.ID;
						vp.Save_Abschluss();
						
					}
					foreach (VertreterBelege vb in vertreter.Vertreterbelege) 
					{
						vb.Verbucht = true;
						vb.Save_Verbucht();
						vb.Abgeschlossen = true;
						vb.Save_Abschluss();
						// Flags the originating purchase receipt, not the representative's receipt
						// record itself.
						Belege_als_zugeordnet_setzen(vb.UrsprBelegID);
					}
					
					// Saved once per representative, after all of its entries have been added up.
					vertreter.Save_Provision();
				}

				// Shown once, after every representative is processed; the period is renamed and
				// saved only if the dialog returns OK.
				using (PeriodenNameDialog periodendialog = new PeriodenNameDialog(pbp.Name))
				{
					if (periodendialog.ShowDialog ()==DialogResult.OK)
					{
						pbp.Name = periodendialog.tbBezeichnung.Text;
						pbp.Save();
					}
				}
			}
			catch (ApplicationException e)
			{
				throw e;
			}
		}

		public void Belege_als_zugeordnet_setzen(int belegID) 
		{
			try 
			{
				// Sets bVertreterAbgerechnet to true on the Einkaufbeleg row whose BelegID
				// matches.
				dbConn.UpdateValues("Einkaufbeleg", 
					"BelegID=" + belegID,
					new Parameter("bVertreterAbgerechnet", true));
			}
			catch (Exception e) 
			{
				throw e;
			}
		}

		#region Fortschrittsanzeige

		/// <summary>
		/// Opens a small borderless tool window, centered and non-modal, containing a bar whose
		/// Maximum is Anzahl. Only the bar is returned, and its window can be reached through its
		/// Parent.
		/// </summary>
		public System.Windows.Forms.ProgressBar progress(string Fenstername, int Anzahl)
		{
			Form fo = new Form();
			fo.Size = new Size(213, 43);
			ProgressBar pb = new ProgressBar();
			pb.Parent = fo;
			pb.Width = 207;
			pb.Height = 20;
			pb.Location = new Point(0, 0);
			pb.Maximum = Anzahl;
			pb.Visible = true;
			fo.Text = Fenstername;
			fo.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			fo.StartPosition = FormStartPosition.CenterScreen;
			fo.Show();

			return pb;
		}

		#endregion
	}
}
