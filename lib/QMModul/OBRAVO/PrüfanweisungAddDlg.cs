using System.Globalization;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace QMModul.OBRAVO
{
	/// <summary>
	/// Erfasst eine Prüfanweisung eines Prüfplans (Nummer, Merkmal, Sollwert, Toleranzen, Grenzwerte, Stichprobenumfang,
	/// Einheit, attributiv). Mit einem Prüfplan legt ShowNeuDialog je Aufruf eine neue Anweisung an; mit einer Anweisung
	/// bearbeitet ShowDialog diese. OK schreibt die Felder in Anweisung und markiert sie geändert.
	/// </summary>
	public class PrüfanweisungAddDlg : ZephirDialog
	{
		private readonly Prüfplan prüfplan;
		private Prüfanweisung anweisung;
		private readonly NumericUpDown numNummer = new WindowsControlLibrary.BaseControls.ZephirNumericUpDown { Maximum = 100000 };
		private readonly TextBox tbMerkmal = new TextBox();
		private readonly TextBox tbSollwert = new TextBox();
		private readonly TextBox tbToleranzMin = new TextBox();
		private readonly TextBox tbToleranzMax = new TextBox();
		private readonly TextBox tbUGW = new TextBox();
		private readonly TextBox tbOGW = new TextBox();
		private readonly TextBox tbSpUmfang = new TextBox();
		private readonly TextBox tbEinheit = new TextBox();
		private readonly CheckBox cbAttributiv = new CheckBox();

		public PrüfanweisungAddDlg(Prüfplan Prüfplan) : this(Prüfplan, null)
		{
		}

		public PrüfanweisungAddDlg(Prüfanweisung Anweisung) : this(Anweisung.Prüfplan, Anweisung)
		{
		}

		private PrüfanweisungAddDlg(Prüfplan Prüfplan, Prüfanweisung Anweisung)
		{
			prüfplan = Prüfplan;
			anweisung = Anweisung;
			Text = Sprachtools.Translate("Prüfanweisung");
			Width = 420;
			Height = 400;
			TableLayoutPanel tlp = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
			tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
			tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			Zeile(tlp, "Nummer", numNummer);
			Zeile(tlp, "Merkmal", tbMerkmal);
			Zeile(tlp, "Sollwert", tbSollwert);
			Zeile(tlp, "Toleranz min.", tbToleranzMin);
			Zeile(tlp, "Toleranz max.", tbToleranzMax);
			Zeile(tlp, "UGW", tbUGW);
			Zeile(tlp, "OGW", tbOGW);
			Zeile(tlp, "Stichprobenumfang", tbSpUmfang);
			Zeile(tlp, "Einheit", tbEinheit);
			Zeile(tlp, "attributiv", cbAttributiv);
			Controls.Add(tlp);
			tlp.BringToFront();
			if (anweisung != null)
				Anzeigen();
		}

		private static void Zeile(TableLayoutPanel Tlp, string Bezeichnung, Control Feld)
		{
			Feld.Dock = DockStyle.Fill;
			Tlp.Controls.Add(new Label { Text = Sprachtools.Translate(Bezeichnung), Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft });
			Tlp.Controls.Add(Feld);
		}

		/// <summary>Die erfasste (oder bearbeitete) Prüfanweisung.</summary>
		public Prüfanweisung Anweisung
		{
			get { return anweisung; }
		}

		/// <summary>Legt eine neue Anweisung des Prüfplans an und zeigt sie zur Erfassung.</summary>
		public DialogResult ShowNeuDialog()
		{
			anweisung = new Prüfanweisung(prüfplan);
			Anzeigen();
			return ShowDialog();
		}

		private void Anzeigen()
		{
			numNummer.Value = anweisung.Nummer;
			tbMerkmal.Text = anweisung.Merkmal;
			tbSollwert.Text = anweisung.Sollwert.ToString(CultureInfo.CurrentCulture);
			tbToleranzMin.Text = anweisung.ToleranzMin.ToString(CultureInfo.CurrentCulture);
			tbToleranzMax.Text = anweisung.ToleranzMax.ToString(CultureInfo.CurrentCulture);
			tbUGW.Text = anweisung.UGW.ToString(CultureInfo.CurrentCulture);
			tbOGW.Text = anweisung.OGW.ToString(CultureInfo.CurrentCulture);
			tbSpUmfang.Text = anweisung.SpUmfang.ToString(CultureInfo.CurrentCulture);
			tbEinheit.Text = anweisung.Einheit;
			cbAttributiv.Checked = anweisung.Attributiv;
			tbMerkmal.Select();
		}

		private static bool Zahl(TextBox Feld, out decimal Wert)
		{
			return decimal.TryParse(Feld.Text.Trim().Length == 0 ? "0" : Feld.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out Wert);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (e.Cancel || DialogResult != DialogResult.OK)
				return;
			decimal soll, tolMin, tolMax, ugw, ogw, umfang;
			if (!Zahl(tbSollwert, out soll) || !Zahl(tbToleranzMin, out tolMin) || !Zahl(tbToleranzMax, out tolMax)
				|| !Zahl(tbUGW, out ugw) || !Zahl(tbOGW, out ogw) || !Zahl(tbSpUmfang, out umfang))
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie gültige Zahlen ein."), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				e.Cancel = true;
				return;
			}
			anweisung.Nummer = (int)numNummer.Value;
			anweisung.Merkmal = tbMerkmal.Text.Trim();
			anweisung.Sollwert = soll;
			anweisung.ToleranzMin = tolMin;
			anweisung.ToleranzMax = tolMax;
			anweisung.UGW = ugw;
			anweisung.OGW = ogw;
			anweisung.SpUmfang = umfang;
			anweisung.Einheit = tbEinheit.Text.Trim();
			anweisung.Attributiv = cbAttributiv.Checked;
			anweisung.SetModified();
		}
	}
}
