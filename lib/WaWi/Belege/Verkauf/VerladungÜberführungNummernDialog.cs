using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WaWi.Belege.Base;
using WaWi.Belege.Serials;
using WaWi.Pakete;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Belege.Verkauf
{
	/// <summary>
	/// Auswahl der Serien- und Chargennummern einer Position, die in eine Sendung verladen werden: je Einzelobjekt
	/// der Position die noch nicht verladene Menge (Lagereinheiten); angehakte Zeilen werden mit der eingetragenen
	/// Menge übernommen. Nach OK stehen sie in <see cref="BelegVerladungÜbernahme.ZuÜberführendeNummern"/>.
	/// </summary>
	public class VerladungÜberführungNummernDialog : ZephirBaseDialog
	{
		private readonly FolgeArtikelPosition pos;
		private readonly BelegVerladungÜbernahme übernahme;

		private ListView lvNummern;
		private ColumnHeader chSerie;
		private ColumnHeader chCharge;
		private ColumnHeader chZeichnung;
		private ColumnHeader chRest;
		private ColumnHeader chMenge;
		private DecimalTextBox tbMenge;
		private Button buOK;
		private Button buAbbrechen;

		public VerladungÜberführungNummernDialog(FolgeArtikelPosition Pos, BelegVerladungÜbernahme Übernahme)
		{
			pos = Pos;
			übernahme = Übernahme;
			InitializeComponent();

			List<Sendung3Position2Nummer> schonVerladen = übernahme.SchonÜberführteNummern(pos);
			List<Sendung3Position2Nummer> gewählt = übernahme.ZuÜberführendeNummern(pos);
			foreach (IPositionsEinzelObjekt eo in pos.EinzelObjekte)
			{
				Sendung3Position2Nummer nr = new Sendung3Position2Nummer(eo.Serial, eo.Charge, eo.Zeichnungsnummer, eo.Menge, 0);
				foreach (Sendung3Position2Nummer verladen in schonVerladen)
					if (nr.IsNummernGleich(verladen))
						nr.Menge -= verladen.Menge;
				// Ganz verladene Nummern werden nicht mehr angeboten.
				if (nr.Menge <= decimal.Zero)
					continue;
				decimal menge = nr.Menge;
				Sendung3Position2Nummer alt = gewählt.Find(n => n.IsNummernGleich(nr));
				if (alt != null)
					menge = Math.Min(alt.Menge, nr.Menge);
				ListViewItem lvi = new ListViewItem(new string[] { nr.SerienNr, nr.ChargenNr, nr.ZeichnungsNr, nr.Menge.ToString("n"), menge.ToString("n") });
				lvi.Tag = new decimal[] { nr.Menge, menge };
				lvi.Checked = alt != null;
				lvNummern.Items.Add(lvi);
			}
			lvNummern.SelectedIndexChanged += new EventHandler(lvNummern_SelectedIndexChanged);
			tbMenge.Validated += new EventHandler(tbMenge_Validated);
			Text = Sprachtools.Translate("Nummern verladen") + " - " + Sprachtools.Translate("Position {0}", pos.BelegPositionsNummer);
		}

		private void lvNummern_SelectedIndexChanged(object sender, EventArgs e)
		{
			tbMenge.Enabled = lvNummern.SelectedItems.Count > 0;
			if (tbMenge.Enabled)
				tbMenge.Value = ((decimal[])lvNummern.SelectedItems[0].Tag)[1];
		}

		/// <summary>
		/// Die Menge der gewählten Zeile, gehalten zwischen 0 und der noch nicht verladenen Menge; mehr als 0 hakt
		/// die Zeile an.
		/// </summary>
		private void tbMenge_Validated(object sender, EventArgs e)
		{
			if (lvNummern.SelectedItems.Count == 0)
				return;
			ListViewItem lvi = lvNummern.SelectedItems[0];
			decimal[] mengen = (decimal[])lvi.Tag;
			mengen[1] = Math.Max(decimal.Zero, Math.Min(tbMenge.Value, mengen[0]));
			tbMenge.Value = mengen[1];
			lvi.SubItems[chMenge.Index].Text = mengen[1].ToString("n");
			lvi.Checked = mengen[1] > decimal.Zero;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			if (e.Cancel || DialogResult != DialogResult.OK)
				return;
			List<Sendung3Position2Nummer> gewählt = übernahme.ZuÜberführendeNummern(pos);
			gewählt.Clear();
			foreach (ListViewItem lvi in lvNummern.Items)
			{
				decimal menge = ((decimal[])lvi.Tag)[1];
				if (lvi.Checked && menge > decimal.Zero)
					gewählt.Add(new Sendung3Position2Nummer(lvi.SubItems[chSerie.Index].Text, lvi.SubItems[chCharge.Index].Text,
						lvi.SubItems[chZeichnung.Index].Text, menge, 0));
			}
		}

		private void InitializeComponent()
		{
			this.chSerie = new ColumnHeader { Text = Sprachtools.Translate("Seriennummer"), Width = 140 };
			this.chCharge = new ColumnHeader { Text = Sprachtools.Translate("Charge"), Width = 120 };
			this.chZeichnung = new ColumnHeader { Text = Sprachtools.Translate("Zeichnungsnummer"), Width = 120 };
			this.chRest = new ColumnHeader { Text = Sprachtools.Translate("Sendungsrest"), Width = 90, TextAlign = HorizontalAlignment.Right };
			this.chMenge = new ColumnHeader { Text = Sprachtools.Translate("Menge"), Width = 90, TextAlign = HorizontalAlignment.Right };
			this.lvNummern = new ListView { Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true, HideSelection = false, MultiSelect = false };
			this.lvNummern.Columns.AddRange(new ColumnHeader[] { this.chSerie, this.chCharge, this.chZeichnung, this.chRest, this.chMenge });
			this.tbMenge = new DecimalTextBox { Width = 100, Enabled = false };

			this.buOK = new Button { Text = Sprachtools.Translate("OK"), DialogResult = DialogResult.OK };
			this.buAbbrechen = new Button { Text = Sprachtools.Translate("Abbrechen"), DialogResult = DialogResult.Cancel, CausesValidation = false };
			FlowLayoutPanel pnButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			pnButtons.Controls.Add(this.buAbbrechen);
			pnButtons.Controls.Add(this.buOK);
			pnButtons.Controls.Add(this.tbMenge);
			pnButtons.Controls.Add(new Label { Text = Sprachtools.Translate("Menge"), AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
			this.Controls.Add(this.lvNummern);
			this.Controls.Add(pnButtons);
			this.AcceptButton = this.buOK;
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(600, 320);
		}
	}
}
