using System.Collections.Generic;
using System.Windows.Forms;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WaWi.Belege.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Angebot einplanen: die Arbeitsgänge der Angebotsposition (schon eingeplante Zuordnungen, sonst die Technologie
	/// ihres Artikels), die Menge und ob die Arbeitsgänge auf die Arbeitstage aufgeteilt werden.
	/// </summary>
	public class LeitstandEFAngebotDialog : ZephirDialog
	{
		private ListView lvArbeitsgänge;
		private NumericUpDown nudMenge;
		private CheckBox cbAufteilen;

		public List<LEFangebotAGzuordnung> AGzuordnungen = new List<LEFangebotAGzuordnung>();
		public decimal Menge;
		public bool Aufteilen;

		public LeitstandEFAngebotDialog()
		{
			Text = Sprachtools.Translate("Angebot einplanen");
			lvArbeitsgänge = new ListView();
			lvArbeitsgänge.View = View.Details;
			lvArbeitsgänge.FullRowSelect = true;
			lvArbeitsgänge.Dock = DockStyle.Fill;
			foreach (string spalte in new string[] { "Pos.", "Arbeitsgang", "Bezeichnung", "Rüstzeit", "Bearbeitungszeit" })
				lvArbeitsgänge.Columns.Add(Sprachtools.Translate(spalte), 100);
			FlowLayoutPanel oben = new FlowLayoutPanel();
			oben.Dock = DockStyle.Top;
			oben.Height = 30;
			Label laMenge = new Label();
			laMenge.Text = Sprachtools.Translate("Menge");
			laMenge.AutoSize = true;
			nudMenge = new NumericUpDown();
			nudMenge.DecimalPlaces = 2;
			nudMenge.Maximum = 1000000000;
			cbAufteilen = new CheckBox();
			cbAufteilen.Text = Sprachtools.Translate("Aufteilen");
			cbAufteilen.AutoSize = true;
			oben.Controls.AddRange(new Control[] { laMenge, nudMenge, cbAufteilen });
			Controls.Add(lvArbeitsgänge);
			Controls.Add(oben);
			lvArbeitsgänge.BringToFront();
			ClientSize = new System.Drawing.Size(540, 300);
			AcceptButton = OkButton;
			CancelButton = AbbrechenButton;
		}

		public void Prepare(BasisArtikelPosition position, LeitstandEFNutzereinstellungen nutzerEinstellungen)
		{
			AGzuordnungen = LEFangebotAGzuordnung.LadeBestehendeZuordnungen(position.ID, null, nutzerEinstellungen);
			if (AGzuordnungen.Count == 0)
				AGzuordnungen = LEFangebotAGzuordnung.LadeTechnologie(position.ID);
			nudMenge.Value = System.Math.Max(0, System.Math.Min(nudMenge.Maximum, position.Menge));
			lvArbeitsgänge.Items.Clear();
			foreach (LEFangebotAGzuordnung ag in AGzuordnungen)
				lvArbeitsgänge.Items.Add(new ListViewItem(new string[] { ag.PositionNr, ag.ArbeitsgangNr, ag.Bezeichnung, ag.RüstZeit.ToString(), ag.BearbeitungsZeit.ToString() }));
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				Menge = nudMenge.Value;
				Aufteilen = cbAufteilen.Checked;
			}
			base.OnClosing(e);
		}
	}
}
