using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Wahl des Monats, der im Optionen-Dialog (Maschinen-Auswertung) neu angelegt wird; Alle legt ihn für alle
	/// nicht stillgelegten Maschinen an.
	/// </summary>
	public class LeitstandEFMonatDialog : ZephirDialog
	{
		private WinFormsDateTimePicker dtpMonat;
		private ZephirCheckBox cbAlle;

		public LeitstandEFMonatDialog()
		{
			Text = Sprachtools.Translate("Monat anlegen");
			ZephirLabel la = new ZephirLabel();
			la.Text = Sprachtools.Translate("Monat");
			la.SetBounds(8, 10, 80, 20);
			dtpMonat = new WinFormsDateTimePicker();
			dtpMonat.Format = DateTimePickerFormat.Custom;
			dtpMonat.CustomFormat = "MMMM yyyy";
			dtpMonat.ShowUpDown = true;
			dtpMonat.SetBounds(92, 8, 150, 22);
			cbAlle = new ZephirCheckBox();
			cbAlle.Text = Sprachtools.Translate("für alle Maschinen anlegen");
			cbAlle.SetBounds(8, 38, 240, 22);
			Controls.Add(la);
			Controls.Add(dtpMonat);
			Controls.Add(cbAlle);
			ClientSize = new System.Drawing.Size(260, 110);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			AcceptButton = OkButton;
			CancelButton = AbbrechenButton;
		}

		/// <summary>
		/// Erster Tag des gewählten Monats.
		/// </summary>
		public DateTime Datum
		{
			get { return new DateTime(dtpMonat.Value.Year, dtpMonat.Value.Month, 1); }
			set { dtpMonat.Value = new DateTime(value.Year, value.Month, 1); }
		}

		public bool Alle
		{
			get { return cbAlle.Checked; }
		}
	}
}
