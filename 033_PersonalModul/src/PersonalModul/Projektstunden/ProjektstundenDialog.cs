/*
 * Edits one Projektstunde: the constructor fills the controls from the record, and closing with OK
 * writes remarks, date, hours and billed flag back and saves. A failed save keeps the dialog open
 * and reports the exception.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PersonalModul.Projektstunden
{
	public partial class ProjektstundenDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		public ProjektstundenDialog(Projektstunde Stunde) 
		{
			InitializeComponent();
			// Without a current user only the controls are built; stunde stays unset and the
			// fields stay empty.
			if(User.Current == null)
				return;
			this.stunde = Stunde;
			
			//Felder füllen
			this.tbMitarbeiter.Text = Stunde.Ressource.Mitarbeiter.Kontaktdaten.VollName;

			//Sonstiges
			this.tbBemerkungen.Text = Stunde.Bemerkungen;
			this.dateDatum.ZephirValue	= Stunde.Datum;
			this.tbStunden.Value = Stunde.Stunden;
			cbBerechnet.Checked = stunde.Berechnet;
		}

		private Projektstunde stunde;
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if(this.DialogResult == DialogResult.OK)
			{
				try
				{
					this.stunde.Bemerkungen= this.tbBemerkungen.Text;
					// The date is copied only when the picker holds a value, otherwise the record
					// keeps its date.
					if(dateDatum.ZephirValue != null)
						this.stunde.Datum		= dateDatum.ZephirValue.Date;
					this.stunde.Stunden			= tbStunden.Value ;
					stunde.Berechnet			= this.cbBerechnet.Checked ;
					this.stunde.Save();
				}
				catch(Exception ex)
				{
					e.Cancel = true;
					ZephirEvents.Notification(ex);
				}
			}
		}

		private void ProjektstundenDialog_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
