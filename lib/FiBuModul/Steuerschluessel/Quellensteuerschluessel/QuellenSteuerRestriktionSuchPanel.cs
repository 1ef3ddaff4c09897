using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Steuerschlüssel.Quellensteuerschlüssel
{
	/// <summary>
	/// Die Quellensteuerarten (Gewinn, MwSt, GwSt) für die Einrichtung ihrer Restriktionen; der Tag jeder Zeile
	/// ist die SchlüsselArt, die Nummer ist ihre ID minus SchlüsselArt.Quellensteuerindex.
	/// </summary>
	public class QuellenSteuerRestriktionSuchPanel : SuchPanel
	{
		private ZephirListView lvSteuerArten;
		public ColumnHeader chStSchlID;
		public ColumnHeader chSteuerart;

		public QuellenSteuerRestriktionSuchPanel()
		{
			lvSteuerArten = new ZephirListView();
			chStSchlID = new ColumnHeader { Text = Sprachtools.Translate("Nr."), Width = 50 };
			chSteuerart = new ColumnHeader { Text = Sprachtools.Translate("Steuerart"), Width = 250 };
			lvSteuerArten.Columns.AddRange(new[] { chStSchlID, chSteuerart });
			lvSteuerArten.View = View.Details;
			lvSteuerArten.FullRowSelect = true;
			lvSteuerArten.MultiSelect = false;
			lvSteuerArten.HideSelection = false;
			lvSteuerArten.Dock = DockStyle.Fill;
			Controls.Add(lvSteuerArten);
		}

		public ZephirListView SteuerArtListView
		{
			get { return lvSteuerArten; }
		}

		public override ZephirListView ActiveListView
		{
			get { return lvSteuerArten; }
		}

		public override void SucheBeginnen()
		{
			lvSteuerArten.BeginUpdate();
			lvSteuerArten.Items.Clear();
			foreach (SchlüsselArt art in new[] { SchlüsselArt.QuellensteuerGewinn, SchlüsselArt.QuellensteuerMwSt, SchlüsselArt.QuellensteuerGwSt })
			{
				ListViewItem lvi = new ListViewItem(new[] { (art.ID - SchlüsselArt.Quellensteuerindex).ToString(), art.Bezeichnung });
				lvi.Tag = art;
				lvSteuerArten.Items.Add(lvi);
			}
			lvSteuerArten.EndUpdate();
		}

		public override void SuchfeldFokussieren()
		{
			lvSteuerArten.Focus();
		}

		public override void Listenwechsel()
		{
			EnsureListViewSelected(lvSteuerArten);
			lvSteuerArten.Focus();
		}
	}
}
