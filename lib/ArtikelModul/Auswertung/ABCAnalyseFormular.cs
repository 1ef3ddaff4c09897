using System;
using System.Globalization;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace ArtikelModul.Auswertung
{
	/// <summary>
	/// Lager > Berichte > ABC-Analyse Artikel nach Kosten: die Artikel der Eingangsrechnungen, eingeteilt in die Klassen
	/// A, B und C nach ihrem durchschnittlichen Einzelpreis oder ihrem Gesamtwert (ABCAnalyse); Artikelnummern von/bis und
	/// Zeitraum schränken ein. Die Grenzen A und C werden beim Laden als zuletzt verwendete gespeichert, nur mit dem Recht der Maske
	/// (wie die anderen ABC-Analysen); Lesen und Anzeigen bleiben offen.
	/// </summary>
	public class ABCAnalyseFormular : WindowsControlLibrary.Base.ZephirBaseForm2
	{
		private ABCAnalyse analyse;
		private ZephirLabel laArtikel;
		private ZephirTextBox tbArtikelVon;
		private ZephirTextBox tbArtikelBis;
		private ZephirLabel laZeitraum;
		private ZephirDatePicker dpVon;
		private ZephirDatePicker dpBis;
		private ZephirLabel laVerfahren;
		private ZephirComboBox cobVerfahren;
		private ZephirLabel laGrenzen;
		private ZephirTextBox tbGrenzeA;
		private ZephirTextBox tbGrenzeC;
		private ZephirListView lvErgebnis;
		private ColumnHeader chKlasse;
		private ColumnHeader chArtikelNr;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chMenge;
		private ColumnHeader chEinheit;
		private ColumnHeader chDurchschnitt;
		private ColumnHeader chGesamt;

		public ABCAnalyseFormular()
			: base(CallaTia.LizenzTyp.ABCAnalyse, "01")
		{
			InitializeComponent();
			if (User.Current == null)
				return;
			InitZephirBaseClass();
			tsNeu.Visible = false;
			tsBearbeiten.Visible = false;
			tsSpeichern.Visible = false;
			tsVerwerfen.Visible = false;
			tsLöschen.Visible = false;
			tsRefresh.Visible = true;
			analyse = new ABCAnalyse();
			cobVerfahren.Items.AddRange(VerfahrenAuswahl.GetValues());
			cobVerfahren.SelectedIndex = 0;
			dpVon.ZephirValue = null;
			dpBis.ZephirValue = null;
			tbGrenzeA.Text = analyse.KzahlA.ToString("0.##");
			tbGrenzeC.Text = analyse.KzahlC.ToString("0.##");
		}

		protected override IDatensatz Datensatz { get { return null; } }

		/// <summary>Die Filter bleiben offen: die Maske liest nur.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SetEditable(this, true);
		}

		/// <summary>Liest die Artikel der drei Klassen neu und merkt sich die Grenzen (mit dem Recht Edit).</summary>
		protected override void Neuladen()
		{
			lvErgebnis.Items.Clear();
			analyse.VerfAuswahl = (VerfahrenAuswahl)cobVerfahren.SelectedItem;
			analyse.KzahlA = Zahl(tbGrenzeA);
			analyse.KzahlC = Zahl(tbGrenzeC);
			analyse.Artikelvon = tbArtikelVon.Text.Trim();
			analyse.Artikelbis = tbArtikelBis.Text.Trim();
			if (analyse.Artikelvon.Length > 0 && analyse.Artikelbis.Length == 0)
				analyse.Artikelbis = analyse.Artikelvon;
			if (dpVon.ZephirValue != null && dpBis.ZephirValue != null)
			{
				analyse.Zeitraumanfang = FenvitoDate.From(dpVon.ZephirValue);
				analyse.Zeitraumende = FenvitoDate.From(dpBis.ZephirValue);
			}
			string gesamtSpalte = analyse.VerfAuswahl == VerfahrenAuswahl.EinzelPreis ? "Gesamtsumme" : "Gesamtwert";
			foreach (ABCKennzahlen klasse in new ABCKennzahlen[] { ABCKennzahlen.A, ABCKennzahlen.B, ABCKennzahlen.C })
			{
				using (IDataReaderEx dr = dbConn.getResultReaderEx(analyse.GetQueryString(klasse, false)))
				{
					while (dr.Read())
					{
						ListViewItem item = new ListViewItem(new string[lvErgebnis.Columns.Count]);
						item.SubItems[chKlasse.Index].Text = klasse.ToString();
						item.SubItems[chArtikelNr.Index].Text = dr.GetNullsafeString("aArtikelNummer");
						item.SubItems[chBezeichnung.Index].Text = dr.GetNullsafeString("aBez");
						item.SubItems[chMenge.Index].Text = dr.GetNullsafeDecimal("Mengensumme").ToString("0.####");
						item.SubItems[chEinheit.Index].Text = dr.GetNullsafeString("aEKEinheit");
						item.SubItems[chDurchschnitt.Index].Text = dr.GetNullsafeDecimal("durchschnittlicherPreis").ToString("0.00");
						item.SubItems[chGesamt.Index].Text = dr.GetNullsafeDecimal(gesamtSpalte).ToString("0.00");
						item.Tag = dr.GetInt32("VariantenID");
						lvErgebnis.Items.Add(item);
					}
				}
			}
			if (PermSet.Edit)
				analyse.Save();
		}

		protected override void Drucken()
		{
			lvErgebnis.ListenDruck();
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
			laArtikel = new ZephirLabel();
			tbArtikelVon = new ZephirTextBox();
			tbArtikelBis = new ZephirTextBox();
			laZeitraum = new ZephirLabel();
			dpVon = new ZephirDatePicker();
			dpBis = new ZephirDatePicker();
			laVerfahren = new ZephirLabel();
			cobVerfahren = new ZephirComboBox();
			laGrenzen = new ZephirLabel();
			tbGrenzeA = new ZephirTextBox();
			tbGrenzeC = new ZephirTextBox();
			lvErgebnis = new ZephirListView();
			chKlasse = new ColumnHeader();
			chArtikelNr = new ColumnHeader();
			chBezeichnung = new ColumnHeader();
			chMenge = new ColumnHeader();
			chEinheit = new ColumnHeader();
			chDurchschnitt = new ColumnHeader();
			chGesamt = new ColumnHeader();
			Panel kopf = new Panel();
			SuspendLayout();
			kopf.Dock = DockStyle.Top;
			kopf.Height = 100;
			laArtikel.SetBounds(8, 8, 120, 22);
			laArtikel.Text = "Artikel von / bis";
			tbArtikelVon.SetBounds(130, 8, 140, 22);
			tbArtikelVon.Name = "tbArtikelVon";
			tbArtikelBis.SetBounds(276, 8, 140, 22);
			tbArtikelBis.Name = "tbArtikelBis";
			laZeitraum.SetBounds(8, 38, 120, 22);
			laZeitraum.Text = "Zeitraum";
			dpVon.SetBounds(130, 38, 140, 22);
			dpVon.Name = "dpVon";
			dpBis.SetBounds(276, 38, 140, 22);
			dpBis.Name = "dpBis";
			laVerfahren.SetBounds(440, 8, 90, 22);
			laVerfahren.Text = "Verfahren";
			cobVerfahren.SetBounds(534, 8, 220, 22);
			cobVerfahren.DropDownStyle = ComboBoxStyle.DropDownList;
			cobVerfahren.Name = "cobVerfahren";
			laGrenzen.SetBounds(440, 38, 90, 22);
			laGrenzen.Text = "Grenzen A / C";
			tbGrenzeA.SetBounds(534, 38, 106, 22);
			tbGrenzeA.Name = "tbGrenzeA";
			tbGrenzeC.SetBounds(648, 38, 106, 22);
			tbGrenzeC.Name = "tbGrenzeC";
			kopf.Controls.AddRange(new Control[] { laArtikel, tbArtikelVon, tbArtikelBis, laZeitraum, dpVon, dpBis, laVerfahren, cobVerfahren, laGrenzen, tbGrenzeA, tbGrenzeC });
			chKlasse.Text = "Klasse";
			chKlasse.Width = 50;
			chArtikelNr.Text = "Artikelnummer";
			chArtikelNr.Width = 120;
			chBezeichnung.Text = "Bezeichnung";
			chBezeichnung.Width = 220;
			chMenge.Text = "Menge";
			chMenge.Width = 80;
			chEinheit.Text = "Einheit";
			chEinheit.Width = 60;
			chDurchschnitt.Text = "Ø Einzelpreis";
			chDurchschnitt.Width = 100;
			chGesamt.Text = "Gesamtwert";
			chGesamt.Width = 100;
			lvErgebnis.Columns.AddRange(new ColumnHeader[] { chKlasse, chArtikelNr, chBezeichnung, chMenge, chEinheit, chDurchschnitt, chGesamt });
			lvErgebnis.Dock = DockStyle.Fill;
			lvErgebnis.FullRowSelect = true;
			lvErgebnis.View = View.Details;
			lvErgebnis.Name = "lvErgebnis";
			Controls.Add(kopf);
			kopf.BringToFront();
			Controls.Add(lvErgebnis);
			lvErgebnis.BringToFront();
			ClientSize = new System.Drawing.Size(800, 480);
			Name = "ABCAnalyseFormular";
			Text = "ABC-Analyse Artikel nach Kosten";
			ResumeLayout(false);
		}
	}
}
