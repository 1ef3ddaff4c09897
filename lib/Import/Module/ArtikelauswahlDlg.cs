using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace Import.Module
{
	/// <summary>
	/// Rotomat-Datenabgleich: wählt, welcher von mehreren Artikeln (Bezeichnung, Beschreibung, Artikel-Nr., Artikel-Nr. 2,
	/// Zeichnungsnummer; Tag = VariantenID) zur Zeichnungsnummer eines Rotomat-Lagers gehört. Der Aufrufer füllt
	/// <see cref="zlvAuswahl"/>, <see cref="tbRotoZNr"/> und <see cref="tbRotoLager"/> und liest nach OK die gewählte Zeile.
	/// </summary>
	public class ArtikelauswahlDlg : ZephirDialog
	{
		public ZephirLabel laRotoZNr;
		public ZephirTextBox tbRotoZNr;
		public ZephirLabel laRotoLager;
		public ZephirTextBox tbRotoLager;
		public ZephirListView zlvAuswahl;

		public ArtikelauswahlDlg()
		{
			laRotoZNr = new ZephirLabel { Text = "Zeichnungsnummer", Location = new Point(8, 8), Size = new Size(110, 23) };
			tbRotoZNr = new ZephirTextBox { ReadOnly = true, Location = new Point(120, 8), Size = new Size(200, 21) };
			laRotoLager = new ZephirLabel { Text = "Rotomat-Lager", Location = new Point(330, 8), Size = new Size(90, 23) };
			tbRotoLager = new ZephirTextBox { ReadOnly = true, Location = new Point(420, 8), Size = new Size(160, 21) };
			zlvAuswahl = new ZephirListView
			{
				Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
				FullRowSelect = true,
				HideSelection = false,
				MultiSelect = false,
				View = View.Details,
				Location = new Point(8, 40),
				Size = new Size(584, 220),
			};
			foreach (string spalte in new string[] { "Bezeichnung", "Beschreibung", "Artikel-Nr.", "Artikel-Nr. 2", "Zeichnungsnummer" })
				zlvAuswahl.Columns.Add(spalte, 115);
			zlvAuswahl.SelectedIndexChanged += delegate { buOK.Enabled = zlvAuswahl.SelectedItems.Count == 1; };
			zlvAuswahl.DoubleClick += delegate { if (zlvAuswahl.SelectedItems.Count == 1) buOK.PerformClick(); };
			ClientSize = new Size(600, 310);
			Text = "Artikelauswahl";
			Controls.Add(laRotoZNr);
			Controls.Add(tbRotoZNr);
			Controls.Add(laRotoLager);
			Controls.Add(tbRotoLager);
			Controls.Add(zlvAuswahl);
			buOK.Enabled = false;
		}
	}
}
