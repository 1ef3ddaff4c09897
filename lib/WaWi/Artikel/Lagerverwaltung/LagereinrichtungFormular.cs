using System;
using System.Globalization;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lagerverwaltung
{
	/// <summary>
	/// Lager > Einrichtung: die Einstellungen des Lagers (Tabelle lagereinrichtung, Datenklasse LagerEinrichtung): das
	/// Standardlager, das Löschen alter Inventuren, die Mindermengen-Führung, die Kalkulationszuschläge und die
	/// Grenzen der ABC-Analyse. Bearbeiten sperrt den Datensatz, Speichern schreibt ihn, Verwerfen lädt ihn neu.
	/// </summary>
	public class LagereinrichtungFormular : WindowsControlLibrary.Base.ZephirBaseForm2
	{
		private LagerEinrichtung einrichtung;
		private ZephirLabel laStandardlager;
		private LagerPicker ucStandardlager;
		private ZephirCheckBox cbInventurLöschen;
		private ZephirLabel laInventurJahre;
		private ZephirTextBox tbInventurJahre;
		private ZephirCheckBox cbMLFührung;
		private ZephirLabel laGemeinkosten;
		private ZephirTextBox tbGemeinkosten;
		private ZephirLabel laGewinn;
		private ZephirTextBox tbGewinn;
		private ZephirLabel laAbcA;
		private ZephirTextBox tbAbcA;
		private ZephirLabel laAbcC;
		private ZephirTextBox tbAbcC;

		public LagereinrichtungFormular(User User)
			: base(User, CallaTia.LizenzTyp.WaWi, "00")
		{
			InitializeComponent();
			if (User == null)
				return;
			InitZephirBaseClass();
			tsNeu.Visible = false;
			tsLöschen.Visible = false;
			tsKopieren.Visible = false;
			einrichtung = LagerEinrichtung.GetEinrichtung();
			einrichtung.Reload();
			MaskenLaden();
			Editiermodus(false);
		}

		protected override IDatensatz Datensatz { get { return einrichtung; } }

		protected override void MaskenLaden()
		{
			ucStandardlager.Lagerplatz = einrichtung.Standardlager;
			cbInventurLöschen.Checked = einrichtung.InvLoeschFlag;
			tbInventurJahre.Text = einrichtung.InvLoeschJahre.ToString();
			cbMLFührung.Checked = einrichtung.MLFührung;
			tbGemeinkosten.Text = einrichtung.GemeinkostenZuschlag.ToString("0.##");
			tbGewinn.Text = einrichtung.GewinnUndRisikoZuschlag.ToString("0.##");
			tbAbcA.Text = einrichtung.VorKzahlA.ToString("0.##");
			tbAbcC.Text = einrichtung.VorKzahlC.ToString("0.##");
		}

		protected override void Bearbeiten()
		{
			if (einrichtung.QueryEditmode())
				Editiermodus(true);
		}

		protected override bool Speichern()
		{
			int jahre;
			if (!int.TryParse(tbInventurJahre.Text.Trim(), out jahre) || jahre < 0)
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie die Anzahl der Jahre als ganze Zahl an."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbInventurJahre.Focus();
				return false;
			}
			einrichtung.Standardlager = ucStandardlager.Lagerplatz ?? einrichtung.Standardlager;
			einrichtung.InvLoeschFlag = cbInventurLöschen.Checked;
			einrichtung.InvLoeschJahre = jahre;
			einrichtung.MLFührung = cbMLFührung.Checked;
			einrichtung.GemeinkostenZuschlag = Zahl(tbGemeinkosten);
			einrichtung.GewinnUndRisikoZuschlag = Zahl(tbGewinn);
			einrichtung.VorKzahlA = Zahl(tbAbcA);
			einrichtung.VorKzahlC = Zahl(tbAbcC);
			einrichtung.Save();
			einrichtung.LeaveEditmode();
			return true;
		}

		protected override void Verwerfen()
		{
			einrichtung.Reject();
			einrichtung.LeaveEditmode();
			einrichtung.Reload();
			base.Verwerfen();
		}

		protected override void UpdateButtons()
		{
			tsBearbeiten.Enabled = !editiermodus;
			tsSpeichern.Enabled = editiermodus;
			tsVerwerfen.Enabled = editiermodus;
		}

		protected override void OnClosed(EventArgs e)
		{
			if (editiermodus && einrichtung != null)
				einrichtung.LeaveEditmode();
			base.OnClosed(e);
		}

		private static decimal Zahl(TextBox tb)
		{
			decimal wert;
			string text = tb.Text.Trim();
			if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out wert) || decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out wert))
				return wert;
			return 0m;
		}

		private void InitializeComponent()
		{
			laStandardlager = new ZephirLabel();
			ucStandardlager = new LagerPicker();
			cbInventurLöschen = new ZephirCheckBox();
			laInventurJahre = new ZephirLabel();
			tbInventurJahre = new ZephirTextBox();
			cbMLFührung = new ZephirCheckBox();
			laGemeinkosten = new ZephirLabel();
			tbGemeinkosten = new ZephirTextBox();
			laGewinn = new ZephirLabel();
			tbGewinn = new ZephirTextBox();
			laAbcA = new ZephirLabel();
			tbAbcA = new ZephirTextBox();
			laAbcC = new ZephirLabel();
			tbAbcC = new ZephirTextBox();
			SuspendLayout();
			int y = 50;
			foreach (Control[] zeile in new Control[][] {
				new Control[] { laStandardlager, ucStandardlager }, new Control[] { laInventurJahre, tbInventurJahre },
				new Control[] { laGemeinkosten, tbGemeinkosten }, new Control[] { laGewinn, tbGewinn },
				new Control[] { laAbcA, tbAbcA }, new Control[] { laAbcC, tbAbcC } })
			{
				zeile[0].SetBounds(16, y, 220, 22);
				zeile[1].SetBounds(240, y, 220, 22);
				Controls.Add(zeile[0]);
				Controls.Add(zeile[1]);
				y += 30;
			}
			laStandardlager.Text = "Standardlager";
			laInventurJahre.Text = "Inventuren löschen nach Jahren";
			laGemeinkosten.Text = "Gemeinkostenzuschlag (%)";
			laGewinn.Text = "Gewinn- und Risikozuschlag (%)";
			laAbcA.Text = "ABC-Analyse: Obergrenze A";
			laAbcC.Text = "ABC-Analyse: Untergrenze C";
			ucStandardlager.Name = "ucStandardlager";
			tbInventurJahre.Name = "tbInventurJahre";
			tbGemeinkosten.Name = "tbGemeinkosten";
			tbGewinn.Name = "tbGewinn";
			tbAbcA.Name = "tbAbcA";
			tbAbcC.Name = "tbAbcC";
			cbInventurLöschen.Name = "cbInventurLöschen";
			cbInventurLöschen.Text = "Alte Inventuren löschen";
			cbInventurLöschen.SetBounds(240, y, 220, 22);
			cbMLFührung.Name = "cbMLFührung";
			cbMLFührung.Text = "Mindermengen führen";
			cbMLFührung.SetBounds(240, y + 28, 220, 22);
			Controls.Add(cbInventurLöschen);
			Controls.Add(cbMLFührung);
			ClientSize = new System.Drawing.Size(500, y + 70);
			Name = "LagereinrichtungFormular";
			Text = "Lagereinrichtung";
			ResumeLayout(false);
		}
	}
}
