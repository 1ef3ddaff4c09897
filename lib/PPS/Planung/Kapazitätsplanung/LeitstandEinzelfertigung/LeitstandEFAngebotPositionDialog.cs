using System.Collections.Generic;
using System.Windows.Forms;
using WaWi.Belege.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Angebot einplanen, wenn das Angebot mehrere Artikelpositionen hat: die Position wählen, die eingeplant wird.
	/// </summary>
	public class LeitstandEFAngebotPositionDialog : ZephirDialog
	{
		private ListView lvPositionen;

		public BasisArtikelPosition BelegPosition;

		public LeitstandEFAngebotPositionDialog(string beleg, List<BasisArtikelPosition> positionen)
		{
			Text = Sprachtools.Translate("Position von {0} einplanen", beleg);
			lvPositionen = new ListView();
			lvPositionen.View = View.Details;
			lvPositionen.FullRowSelect = true;
			lvPositionen.MultiSelect = false;
			lvPositionen.HideSelection = false;
			lvPositionen.Dock = DockStyle.Fill;
			foreach (string spalte in new string[] { "Artikel", "Bezeichnung", "Menge" })
				lvPositionen.Columns.Add(Sprachtools.Translate(spalte), 140);
			foreach (BasisArtikelPosition pos in positionen)
			{
				ListViewItem lvi = new ListViewItem(new string[] { pos.ArtikelNummer, pos.Bezeichnung1, pos.Menge.ToString("n") });
				lvi.Tag = pos;
				lvPositionen.Items.Add(lvi);
			}
			if (lvPositionen.Items.Count > 0)
				lvPositionen.Items[0].Selected = true;
			lvPositionen.ItemActivate += (s, e) => { DialogResult = DialogResult.OK; };
			Controls.Add(lvPositionen);
			lvPositionen.BringToFront();
			ClientSize = new System.Drawing.Size(460, 260);
			AcceptButton = OkButton;
			CancelButton = AbbrechenButton;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK && lvPositionen.SelectedItems.Count > 0)
				BelegPosition = (BasisArtikelPosition)lvPositionen.SelectedItems[0].Tag;
			base.OnClosing(e);
		}
	}
}
