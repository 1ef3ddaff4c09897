using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Rechnungsbücher
{
	/// <summary>
	/// Auswahl einer Auswertungsperiode der Rechnungsbücher (Tabelle wawiAuswertungsPeriode): das Nummernfeld nimmt
	/// die ID der Periode, das Bezeichnungsfeld zeigt ihre Bezeichnung, der Suchknopf listet alle Perioden.
	/// </summary>
	public class WaWiAuswertungsPeriodePicker : BasePicker
	{
		private WaWiAuswertungsPeriode auswertungsperiode;

		public WaWiAuswertungsPeriodePicker()
			: base(true)
		{
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WaWiAuswertungsPeriode Auswertungsperiode
		{
			get { return auswertungsperiode; }
			set
			{
				auswertungsperiode = value;
				tbNummer.Text = value != null ? value.ID.ToString() : "";
				tbBezeichnung.Text = value != null ? value.Bezeichnung : "";
				OnAuswahlGeändert();
			}
		}

		protected override bool Suchen()
		{
			List<int> ids = new List<int>();
			ListBox liste = new ListBox();
			liste.Dock = DockStyle.Fill;
			using (IDataReaderEx rd = User.Datenbankverbindung.getResultReaderEx(
				"SELECT wawiAuswertungsPeriodeID, aBezeichnung FROM wawiAuswertungsPeriode ORDER BY jahrAnfang, monatAnfang", new Parameter[0]))
			{
				while (rd.Read())
				{
					ids.Add(rd.GetInt32("wawiAuswertungsPeriodeID"));
					liste.Items.Add(rd.GetString("aBezeichnung"));
				}
			}
			using (Form f = new Form())
			{
				Button ok = new Button();
				ok.Text = Sprachtools.Translate("OK");
				ok.DialogResult = DialogResult.OK;
				ok.Dock = DockStyle.Bottom;
				f.Text = Sprachtools.Translate("Auswertungsperiode");
				f.Controls.Add(liste);
				f.Controls.Add(ok);
				f.AcceptButton = ok;
				f.StartPosition = FormStartPosition.CenterParent;
				liste.DoubleClick += delegate { f.DialogResult = DialogResult.OK; };
				if (f.ShowDialog(this) == DialogResult.OK && liste.SelectedIndex >= 0)
				{
					Auswertungsperiode = new WaWiAuswertungsPeriode(User, ids[liste.SelectedIndex]);
					return true;
				}
			}
			return false;
		}

		protected override void PickerValidating()
		{
			int id;
			if (tbNummer.Text == "" || !int.TryParse(tbNummer.Text, out id))
				Auswertungsperiode = null;
			else if (auswertungsperiode == null || auswertungsperiode.ID != id)
				Auswertungsperiode = new WaWiAuswertungsPeriode(User, id);
		}
	}
}
