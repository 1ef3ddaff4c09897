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
	/// Grenzen und Dispositionsarten der ABC-Analyse, die Kalkulationsschemata, die Zweitwährung, die Preisliste der
	/// Stücklisten, die Umsatz-ABC-Analyse der Artikel und die Namen der Preislisten. Bearbeiten sperrt den Datensatz,
	/// Speichern schreibt ihn, Verwerfen lädt ihn neu.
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
		private ZephirComboBox cbVerkaufsschema, cbProduktionsschema, cbZweitwährung, cbStücklistenPreisliste, cbDispoA, cbDispoB, cbDispoC, cbUmsatzAuswertung, cbUmsatzBerechnung;
		private ZephirTextBox tbUmsatzA, tbUmsatzB;
		private ZephirTextBox[] tbPreislisten;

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
			PreislistenFelder();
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
			cbVerkaufsschema.Laden("aBezeichnung", "KalkulationsschemaID", "kalkulationsschema");
			cbProduktionsschema.Laden("aBezeichnung", "KalkulationsschemaID", "kalkulationsschema");
			cbVerkaufsschema.SelectedID = einrichtung.Verkaufsschema == null ? 0 : einrichtung.Verkaufsschema.ID;
			cbProduktionsschema.SelectedID = einrichtung.Produktionsschema == null ? 0 : einrichtung.Produktionsschema.ID;
			cbZweitwährung.Laden("aWaehrung", "WaehrungID", "waehrung");
			cbZweitwährung.SelectedID = einrichtung.ZweitWaehrungID;
			cbStücklistenPreisliste.Laden("aBez", "preislisteID", "preisliste", null, false);
			cbStücklistenPreisliste.SelectedID = einrichtung.DefaultStücklistenPreislistenID;
			cbDispoA.SelectedID = einrichtung.VorDisposTypA.ID;
			cbDispoB.SelectedID = einrichtung.VorDisposTypB.ID;
			cbDispoC.SelectedID = einrichtung.VorDisposTypC.ID;
			tbUmsatzA.Text = einrichtung.ArtikelUmsatzAbcUntergrenzeA.ToString("0.##");
			tbUmsatzB.Text = einrichtung.ArtikelUmsatzAbcUntergrenzeB.ToString("0.##");
			cbUmsatzAuswertung.SelectedItem = einrichtung.ArtikelUmsatzAbcAuswertungsArt;
			cbUmsatzBerechnung.SelectedItem = einrichtung.ArtikelUmsatzAbcBerechnungsArt;
			for (int i = 0; i < tbPreislisten.Length; i++)
				tbPreislisten[i].Text = einrichtung.Preislisten[i];
		}

		/// <summary>Ein Namensfeld für jede Preisliste des Mandanten, unter den übrigen Feldern.</summary>
		private void PreislistenFelder()
		{
			tbPreislisten = new ZephirTextBox[einrichtung.Preislisten.Length];
			int y = cbMLFührung.Bottom + 12;
			for (int i = 0; i < tbPreislisten.Length; i++, y += 30)
			{
				ZephirLabel la = new ZephirLabel();
				la.Text = Sprachtools.Translate("Name der Preisliste") + " " + (i + 1);
				la.SetBounds(16, y, 220, 22);
				tbPreislisten[i] = new ZephirTextBox();
				tbPreislisten[i].Name = "tbPreisliste" + (i + 1);
				tbPreislisten[i].SetBounds(240, y, 220, 22);
				Controls.Add(la);
				Controls.Add(tbPreislisten[i]);
			}
			ClientSize = new System.Drawing.Size(ClientSize.Width, Math.Max(ClientSize.Height, y + 10));
		}

		protected override void Bearbeiten()
		{
			einrichtung.QueryEditmode();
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
			WaWi.Artikel.Kalkulation.KalkulationsschemenCollection schemen = new WaWi.Artikel.Kalkulation.KalkulationsschemenCollection();
			einrichtung.Verkaufsschema = schemen.GetByID(cbVerkaufsschema.SelectedID);
			einrichtung.Produktionsschema = schemen.GetByID(cbProduktionsschema.SelectedID);
			einrichtung.ZweitWaehrungID = cbZweitwährung.SelectedID;
			einrichtung.DefaultStücklistenPreislistenID = cbStücklistenPreisliste.SelectedID;
			einrichtung.VorDisposTypA = ArtikelModul.Auswertung.Dispositionsart.GetByID(cbDispoA.SelectedID);
			einrichtung.VorDisposTypB = ArtikelModul.Auswertung.Dispositionsart.GetByID(cbDispoB.SelectedID);
			einrichtung.VorDisposTypC = ArtikelModul.Auswertung.Dispositionsart.GetByID(cbDispoC.SelectedID);
			einrichtung.ArtikelUmsatzAbcUntergrenzeA = Zahl(tbUmsatzA);
			einrichtung.ArtikelUmsatzAbcUntergrenzeB = Zahl(tbUmsatzB);
			einrichtung.ArtikelUmsatzAbcAuswertungsArt = (WaWi.AbcAnalyse.AuswertungsArt)Math.Max(0, cbUmsatzAuswertung.SelectedIndex);
			einrichtung.ArtikelUmsatzAbcBerechnungsArt = (WaWi.AbcAnalyse.BerechnungsArt)Math.Max(0, cbUmsatzBerechnung.SelectedIndex);
			for (int i = 0; i < tbPreislisten.Length; i++)
				einrichtung.Preislisten[i] = tbPreislisten[i].Text.Trim();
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
			tsBearbeiten.Enabled = !editiermodus && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Edit);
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
			cbVerkaufsschema = new ZephirComboBox();
			cbProduktionsschema = new ZephirComboBox();
			cbZweitwährung = new ZephirComboBox();
			cbStücklistenPreisliste = new ZephirComboBox();
			cbDispoA = new ZephirComboBox();
			cbDispoB = new ZephirComboBox();
			cbDispoC = new ZephirComboBox();
			tbUmsatzA = new ZephirTextBox();
			tbUmsatzB = new ZephirTextBox();
			cbUmsatzAuswertung = new ZephirComboBox();
			cbUmsatzBerechnung = new ZephirComboBox();
			int y2 = 50;
			foreach (object[] zeile in new object[][] {
				new object[] { "Kalkulationsschema Verkauf", cbVerkaufsschema }, new object[] { "Kalkulationsschema Produktion", cbProduktionsschema },
				new object[] { "Zweitwährung", cbZweitwährung }, new object[] { "Preisliste der Stücklisten", cbStücklistenPreisliste },
				new object[] { "ABC-Analyse: Dispositionsart A", cbDispoA }, new object[] { "ABC-Analyse: Dispositionsart B", cbDispoB },
				new object[] { "ABC-Analyse: Dispositionsart C", cbDispoC }, new object[] { "Umsatz-ABC: Untergrenze A", tbUmsatzA },
				new object[] { "Umsatz-ABC: Untergrenze B", tbUmsatzB }, new object[] { "Umsatz-ABC: Auswertungsart", cbUmsatzAuswertung },
				new object[] { "Umsatz-ABC: Berechnungsart", cbUmsatzBerechnung } })
			{
				ZephirLabel la = new ZephirLabel();
				la.Text = (string)zeile[0];
				la.SetBounds(490, y2, 220, 22);
				Control c = (Control)zeile[1];
				c.SetBounds(714, y2, 220, 22);
				Controls.Add(la);
				Controls.Add(c);
				y2 += 30;
			}
			cbVerkaufsschema.Name = "cbVerkaufsschema";
			cbProduktionsschema.Name = "cbProduktionsschema";
			cbZweitwährung.Name = "cbZweitwährung";
			cbStücklistenPreisliste.Name = "cbStücklistenPreisliste";
			tbUmsatzA.Name = "tbUmsatzA";
			tbUmsatzB.Name = "tbUmsatzB";
			foreach (ZephirComboBox cb in new[] { cbVerkaufsschema, cbProduktionsschema, cbZweitwährung, cbStücklistenPreisliste, cbDispoA, cbDispoB, cbDispoC, cbUmsatzAuswertung, cbUmsatzBerechnung })
				cb.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (ZephirComboBox cb in new[] { cbDispoA, cbDispoB, cbDispoC })
				cb.Items.AddRange(ArtikelModul.Auswertung.Dispositionsart.GetValues());
			cbUmsatzAuswertung.Items.AddRange(new object[] { WaWi.AbcAnalyse.AuswertungsArt.Umsatz, WaWi.AbcAnalyse.AuswertungsArt.Rohertrag });
			cbUmsatzBerechnung.Items.AddRange(new object[] { WaWi.AbcAnalyse.BerechnungsArt.ProzentualGesamtumsatz, WaWi.AbcAnalyse.BerechnungsArt.VomGesamtumsatz, WaWi.AbcAnalyse.BerechnungsArt.EinfacherUmsatzvergleich });
			ClientSize = new System.Drawing.Size(950, Math.Max(y + 70, y2 + 10));
			Name = "LagereinrichtungFormular";
			Text = "Lagereinrichtung";
			ResumeLayout(false);
		}
	}
}
