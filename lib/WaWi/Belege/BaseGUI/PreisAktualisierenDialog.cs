using System.Collections.Generic;
using System.Windows.Forms;
using WaWi.Artikel.Lieferantenkatalog;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Der neue EK-Preis einer Position soll in den Lieferantenkatalog: hat der Artikel dort mehrere Katalogartikel,
	/// hakt der Benutzer die an, die ihn bekommen (vorgewählt: der Katalogartikel der Position, ohne ihn alle).
	/// Nach OK stehen die angehakten in <see cref="Lieferantenkatalog"/>.
	/// </summary>
	public class PreisAktualisierenDialog : ZephirDialog
	{
		private ListView lv;
		private CheckBox cbNeueStaffeln;
		private Lieferantenkatalog[] lieferantenkatalog = new Lieferantenkatalog[] { };

		public PreisAktualisierenDialog(Lieferantenkatalog[] katartArray, Lieferantenkatalog ausgewählt)
		{
			InitializeComponent();
			foreach (Lieferantenkatalog k in katartArray)
			{
				ListViewItem i = new ListViewItem(new string[] { k.Bestellnummer, k.Bezeichnung1, k.Bezeichnung2 });
				i.Tag = k;
				i.Checked = ausgewählt == null || ausgewählt.ID == k.ID;
				lv.Items.Add(i);
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			if (e.Cancel == false && this.DialogResult == DialogResult.OK)
			{
				List<Lieferantenkatalog> l = new List<Lieferantenkatalog>();
				foreach (ListViewItem i in lv.Items)
					if (i.Checked)
						l.Add((Lieferantenkatalog)i.Tag);
				lieferantenkatalog = l.ToArray();
			}
		}

		public Lieferantenkatalog[] Lieferantenkatalog
		{
			get { return lieferantenkatalog; }
		}

		/// <summary>Fehlende Staffeln im Katalog anlegen.</summary>
		public bool NeueStaffelnAnlegen
		{
			get { return cbNeueStaffeln.Checked; }
		}

		private void InitializeComponent()
		{
			lv = new ListView { Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true };
			lv.Columns.Add(Sprachtools.Translate("Bestellnummer"), 120);
			lv.Columns.Add(Sprachtools.Translate("Bezeichnung 1"), 180);
			lv.Columns.Add(Sprachtools.Translate("Bezeichnung 2"), 180);
			cbNeueStaffeln = new CheckBox { Dock = DockStyle.Bottom, Text = Sprachtools.Translate("Neue Staffeln anlegen") };
			Button buOK = new Button { Text = Sprachtools.Translate("OK"), DialogResult = DialogResult.OK };
			Button buAbbrechen = new Button { Text = Sprachtools.Translate("Abbrechen"), DialogResult = DialogResult.Cancel };
			FlowLayoutPanel pnButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			pnButtons.Controls.Add(buAbbrechen);
			pnButtons.Controls.Add(buOK);
			Controls.Add(lv);
			Controls.Add(cbNeueStaffeln);
			Controls.Add(pnButtons);
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			ClientSize = new System.Drawing.Size(520, 260);
			Text = Sprachtools.Translate("Preise im Lieferantenkatalog aktualisieren");
		}
	}
}
