using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WindowsControlLibrary.Globalization;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Chooses one of the article's packing plans for the packing instruction of a production order (the order list
	/// opens it when the article has more than one): a list of the plans, OK takes the chosen one.
	/// </summary>
	public class PackplanAuswahlDialog : Form
	{
		private readonly ListBox lbPackpläne = new ListBox();
		private readonly Button buOK = new Button();
		private readonly Button buAbbrechen = new Button();
		private readonly List<PackplanZuordnung> zuordnungen;

		public PackplanAuswahlDialog(Artikel artikel, List<PackplanZuordnung> packpläne)
		{
			zuordnungen = packpläne;
			Text = Sprachtools.Translate("Packplan auswählen") + (artikel != null ? " - " + artikel.Artikelnummer : "");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ClientSize = new System.Drawing.Size(360, 260);
			lbPackpläne.SetBounds(10, 10, 340, 200);
			foreach (PackplanZuordnung z in packpläne)
				lbPackpläne.Items.Add(z.Packplan != null ? z.Packplan.ToString() : z.PackplanID.ToString());
			if (lbPackpläne.Items.Count > 0)
				lbPackpläne.SelectedIndex = 0;
			lbPackpläne.DoubleClick += new EventHandler(buOK_Click);
			buOK.Text = Sprachtools.Translate("OK");
			buOK.SetBounds(190, 220, 75, 28);
			buOK.Click += new EventHandler(buOK_Click);
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			buAbbrechen.SetBounds(275, 220, 75, 28);
			buAbbrechen.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { lbPackpläne, buOK, buAbbrechen });
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
		}

		/// <summary>The chosen assignment (null before OK).</summary>
		public PackplanZuordnung PackplanZuordnung { get; private set; }

		private void buOK_Click(object sender, EventArgs e)
		{
			if (lbPackpläne.SelectedIndex < 0)
				return;
			PackplanZuordnung = zuordnungen[lbPackpläne.SelectedIndex];
			DialogResult = DialogResult.OK;
		}
	}
}
