using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Zeigt die Arbeitshistorie eines Mitarbeiters oder Leiharbeiters (Art, Eintritt, Austritt), wie sie
	/// die Personal- und die Leiharbeitermaske öffnen; geschlossen wird mit OK.
	/// </summary>
	public class ArbeitsHistorieDlg : ZephirBaseDialog
	{
		private ListView lvHistorie;
		private Button buOK;

		public ArbeitsHistorieDlg(ArbeitshistorieListe Historie)
		{
			InitializeComponent();
			foreach (ArbeitshistorieEintrag eintrag in Historie.HistorieListe)
			{
				ListViewItem item = lvHistorie.Items.Add(eintrag.ART != null ? eintrag.ART.ToString() : "");
				item.SubItems.Add(eintrag.EintrittsDatum != null ? eintrag.EintrittsDatum.Date.ToShortDateString() : "");
				item.SubItems.Add(eintrag.AustrittsDatum != null ? eintrag.AustrittsDatum.Date.ToShortDateString() : "");
			}
		}

		private void InitializeComponent()
		{
			this.lvHistorie = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
			this.lvHistorie.Columns.Add(Sprachtools.Translate("Art"), 160);
			this.lvHistorie.Columns.Add(Sprachtools.Translate("Eintritt"), 100);
			this.lvHistorie.Columns.Add(Sprachtools.Translate("Austritt"), 100);
			this.buOK = new Button { Dock = DockStyle.Bottom, Text = Sprachtools.Translate("OK"), DialogResult = DialogResult.OK };
			this.Controls.Add(this.lvHistorie);
			this.Controls.Add(this.buOK);
			this.AcceptButton = this.buOK;
			this.ClientSize = new System.Drawing.Size(400, 260);
			this.Text = Sprachtools.Translate("Arbeitshistorie");
		}
	}
}
