using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace AnlagenBuchhaltung.Berichte
{
	/// <summary>
	/// Zeitraum (und "nur Neuzugänge") für den Druck der Zugänge, nach dem Muster des Dialogs der
	/// Verschrottungsliste: vorbelegt vom ersten Kaufdatum bis heute; OK übergibt an ZugängeDruck.Zugänge.
	/// </summary>
	public class ZugängeDruckDialog : ZephirBaseDialog
	{
		private ZephirDatePicker dateVon;
		private ZephirDatePicker dateBis;
		private ZephirCheckBox cbNurNeuzugänge;
		private ZephirButton buOK;
		private ZephirButton buAbbrechen;

		public ZugängeDruckDialog()
		{
			InitializeComponent();
			if (User.Current != null)
			{
				Sprachtools.ControlÜbersetzen(this);
				string mindatum = User.Current.Datenbankverbindung.gettext("SELECT MIN(dateKaufdatum) FROM anlagegut");
				dateVon.ZephirValue = mindatum != null ? (ZephirDate)DateTime.Parse(mindatum) : (ZephirDate)DateTime.Now.Date;
				dateBis.ZephirValue = (ZephirDate)DateTime.Now.Date;
			}
		}

		private void buOK_Click(object sender, EventArgs e)
		{
			if (dateBis.ZephirValue != null && dateVon.ZephirValue != null)
			{
				ZugängeDruck.Zugänge(dateVon.ZephirValue.Date, dateBis.ZephirValue.Date, null, cbNurNeuzugänge.Checked);
				Close();
			}
		}

		private void InitializeComponent()
		{
			dateVon = new ZephirDatePicker();
			dateBis = new ZephirDatePicker();
			cbNurNeuzugänge = new ZephirCheckBox();
			buOK = new ZephirButton();
			buAbbrechen = new ZephirButton();
			ZephirLabel laVon = new ZephirLabel();
			ZephirLabel laBis = new ZephirLabel();
			laVon.Text = "Von";
			laVon.Location = new Point(17, 15);
			laVon.Size = new Size(39, 21);
			dateVon.Location = new Point(61, 15);
			dateVon.Size = new Size(88, 21);
			laBis.Text = "Bis";
			laBis.Location = new Point(150, 15);
			laBis.Size = new Size(35, 21);
			dateBis.Location = new Point(188, 15);
			dateBis.Size = new Size(88, 21);
			cbNurNeuzugänge.Text = "nur Neuzugänge";
			cbNurNeuzugänge.Location = new Point(61, 45);
			cbNurNeuzugänge.Size = new Size(200, 21);
			buOK.Text = "OK";
			buOK.DialogResult = DialogResult.OK;
			buOK.Location = new Point(61, 80);
			buOK.Size = new Size(86, 25);
			buOK.Click += buOK_Click;
			buAbbrechen.Text = "Abbrechen";
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.Location = new Point(158, 80);
			buAbbrechen.Size = new Size(86, 25);
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			ClientSize = new Size(301, 120);
			Controls.AddRange(new Control[] { laVon, dateVon, laBis, dateBis, cbNurNeuzugänge, buOK, buAbbrechen });
			Text = "Zugänge drucken";
		}
	}
}
