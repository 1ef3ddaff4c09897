using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Postbuch
{
	/// <summary>
	/// Auswahl eines Postbuchs (Tabelle postbuecher): das Nummernfeld nimmt die Nummer des Postbuchs, das
	/// Bezeichnungsfeld zeigt seine Bezeichnung, der Suchknopf listet die Postbücher, die der Benutzer lesen darf.
	/// </summary>
	public class PostbuchPicker : BasePicker
	{
		private Postbuch postbuch;

		public PostbuchPicker()
			: base(true)
		{
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Postbuch Postbuch
		{
			get { return postbuch; }
			set
			{
				postbuch = value;
				tbNummer.Text = value != null ? value.Nummer : "";
				tbBezeichnung.Text = value != null ? value.Bezeichnung : "";
				OnAuswahlGeändert();
			}
		}

		public override int DatensatzID
		{
			get { return postbuch != null ? postbuch.ID : -1; }
			set { Postbuch = value > 0 ? new Postbuch(User, value) : null; }
		}

		protected override bool Suchen()
		{
			List<int> ids = new List<int>();
			ListBox liste = new ListBox();
			liste.Dock = DockStyle.Fill;
			using (IDataReaderEx rd = User.Datenbankverbindung.getResultReaderEx(
				"SELECT PostbuchID, Nummer, aBezeichnung FROM postbuecher ORDER BY Nummer", new Parameter[0]))
			{
				while (rd.Read())
				{
					int id = rd.GetInt32("PostbuchID");
					if (!Postbuch.PostbuchRechteÜberprüfen(User, id, true, false, false))
						continue;
					ids.Add(id);
					liste.Items.Add(rd.GetInt32("Nummer") + "  " + new DatabaseLibrary.JSON.ZJson(User.ISO639_2B, rd.GetString("aBezeichnung")).GetString());
				}
			}
			using (Form f = new Form())
			{
				Button ok = new Button();
				ok.Text = Sprachtools.Translate("OK");
				ok.DialogResult = DialogResult.OK;
				ok.Dock = DockStyle.Bottom;
				f.Text = Sprachtools.Translate("Postbuch");
				f.Controls.Add(liste);
				f.Controls.Add(ok);
				f.AcceptButton = ok;
				f.StartPosition = FormStartPosition.CenterParent;
				liste.DoubleClick += delegate { f.DialogResult = DialogResult.OK; };
				if (f.ShowDialog(this) == DialogResult.OK && liste.SelectedIndex >= 0)
				{
					Postbuch = new Postbuch(User, ids[liste.SelectedIndex]);
					return true;
				}
			}
			return false;
		}

		protected override void PickerValidating()
		{
			if (tbNummer.Text == "")
				Postbuch = null;
			else if (postbuch == null || postbuch.Nummer != tbNummer.Text)
				Postbuch = Postbuch.PostbuchLaden(User, tbNummer.Text);
		}
	}
}
