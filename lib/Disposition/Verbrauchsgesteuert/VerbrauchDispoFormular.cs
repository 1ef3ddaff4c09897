using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace Disposition.Verbrauchsgesteuert
{
	/// <summary>
	/// Verbrauchsgesteuerte Disposition (Einkauf > Disposition): erste Seite Zeitraum (erster Monat, Anzahl
	/// Monate, Artikelnummer als Filter), zweite Seite der Verbrauch je Artikel und Monat aus den Lagerabgängen
	/// (lagerbewegung, bBewegungTyp 0) mit der Summe und dem Monatsmittel, dem Lagerbestand (LagerInfo) und der
	/// vorgeschlagenen Menge, in der Einheit des Artikels.
	/// </summary>
	public class VerbrauchDispoFormular : WizardFormular
	{
		private User user;
		private List<ArtikelObjekte> artikel = new List<ArtikelObjekte>();

		private TabPage tabZeitraum;
		private TabPage tabVerbrauch;
		private Label laVon;
		private WinFormsDateTimePicker dtpVon;
		private Label laPerioden;
		private NumericUpDown nudPerioden;
		private Label laArtikelnummer;
		private TextBox tbArtikelnummer;
		private Label laBedarfMonate;
		private NumericUpDown nudBedarfMonate;
		private ListView lvVerbrauch;

		public VerbrauchDispoFormular(User user)
		{
			this.user = user;
			InitializeComponent();
			DateTime heute = DateTime.Today;
			this.dtpVon.Value = new DateTime(heute.Year, heute.Month, 1).AddMonths(-11);
		}

		/// <summary>
		/// Erster Tag des ersten Monats
		/// </summary>
		public DateTime Von
		{
			get { return new DateTime(dtpVon.Value.Year, dtpVon.Value.Month, 1); }
			set { dtpVon.Value = value; }
		}

		/// <summary>
		/// Anzahl der Monate
		/// </summary>
		public int Perioden
		{
			get { return (int)nudPerioden.Value; }
			set { nudPerioden.Value = value; }
		}

		public string Artikelnummer
		{
			get { return tbArtikelnummer.Text.Trim(); }
			set { tbArtikelnummer.Text = value; }
		}

		/// <summary>
		/// Für wie viele Monate der Vorschlag den mittleren Verbrauch deckt
		/// </summary>
		public int BedarfMonate
		{
			get { return (int)nudBedarfMonate.Value; }
			set { nudBedarfMonate.Value = value; }
		}

		/// <summary>
		/// Vorgeschlagene Menge: der mittlere Monatsverbrauch für die Bedarfsmonate, abzüglich des Bestands, auf
		/// ganze Einheiten aufgerundet; nie unter null.
		/// </summary>
		public static decimal Vorschlag(decimal mittel, int bedarfMonate, decimal bestand)
		{
			return Math.Max(0m, Math.Ceiling(mittel * bedarfMonate - bestand));
		}

		/// <summary>
		/// Die Artikel der zweiten Seite
		/// </summary>
		public List<ArtikelObjekte> Artikel
		{
			get { return artikel; }
		}

		/// <summary>
		/// Die Lagerabgänge je Artikelvariante in den Monaten ab von (perioden Monate); nur Artikel mit Verbrauch,
		/// nach Artikelnummer geordnet. Ein Filter begrenzt auf Artikelnummern, die mit ihm beginnen.
		/// </summary>
		public static List<ArtikelObjekte> VerbrauchErmitteln(DateTime von, int perioden, string artikelnummerFilter)
		{
			List<ArtikelObjekte> liste = new List<ArtikelObjekte>();
			if (perioden <= 0)
				return liste;
			von = new DateTime(von.Year, von.Month, 1);
			DateTime bis = von.AddMonths(perioden);
			string sql = "SELECT lb.VariantenID, MAX(lb.aArtikelnummer) AS aArtikelnummer, MAX(v.aBez) AS aBez, " +
				"YEAR(lb.dateBewegDatum) AS jahr, MONTH(lb.dateBewegDatum) AS monat, SUM(lb.fpMenge) AS menge " +
				"FROM lagerbewegung lb LEFT JOIN varianten v ON v.VariantenID = lb.VariantenID " +
				"WHERE lb.bBewegungTyp = 0 AND lb.dateBewegDatum >= @von AND lb.dateBewegDatum < @bis " +
				"AND (@filter = '' OR lb.aArtikelnummer LIKE CONCAT(@filter, '%')) " +
				"GROUP BY lb.VariantenID, YEAR(lb.dateBewegDatum), MONTH(lb.dateBewegDatum) " +
				"ORDER BY aArtikelnummer, lb.VariantenID";
			Dictionary<int, ArtikelObjekte> nachID = new Dictionary<int, ArtikelObjekte>();
			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql,
				new Parameter("von", von), new Parameter("bis", bis), new Parameter("filter", artikelnummerFilter ?? "")))
			{
				while (dr.Read())
				{
					int id = dr.GetInt32("VariantenID");
					ArtikelObjekte a;
					if (!nachID.TryGetValue(id, out a))
					{
						a = new ArtikelObjekte();
						a.ArtID = id;
						a.NummerObjekt = dr.IsDBNull("aArtikelnummer") ? "" : dr.GetString("aArtikelnummer");
						a.BezObjekt = dr.IsDBNull("aBez") ? "" : dr.GetString("aBez");
						a.EinheitObjekt = "";
						a.PeriodenMengenObjekt = new decimal[perioden];
						nachID.Add(id, a);
						liste.Add(a);
					}
					int periode = (Convert.ToInt32(dr.GetValue(dr.GetOrdinal("jahr"))) - von.Year) * 12 + Convert.ToInt32(dr.GetValue(dr.GetOrdinal("monat"))) - von.Month;
					if (periode >= 0 && periode < perioden)
						a.PeriodenMengenObjekt[periode] += Convert.ToDecimal(dr.GetValue(dr.GetOrdinal("menge")));
				}
			}
			return liste;
		}

		protected override bool ValidateStep(int stepIndex)
		{
			if (stepIndex == 0 && Perioden <= 0)
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte mindestens einen Monat angeben."), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			return true;
		}

		protected override void InitStep(int stepIndex)
		{
			if (stepIndex == 1)
				VerbrauchAnzeigen();
		}

		/// <summary>
		/// Liest den Verbrauch und füllt die Liste (Spalten: Nummer, Bezeichnung, je Monat, Summe, Mittel).
		/// </summary>
		public void VerbrauchAnzeigen()
		{
			this.artikel = VerbrauchErmitteln(Von, Perioden, Artikelnummer);
			lvVerbrauch.BeginUpdate();
			lvVerbrauch.Items.Clear();
			lvVerbrauch.Columns.Clear();
			lvVerbrauch.Columns.Add(Sprachtools.Translate("Artikelnummer"), 110);
			lvVerbrauch.Columns.Add(Sprachtools.Translate("Bezeichnung"), 180);
			for (int i = 0; i < Perioden; i++)
				lvVerbrauch.Columns.Add(Von.AddMonths(i).ToString("MM/yyyy"), 65, HorizontalAlignment.Right);
			lvVerbrauch.Columns.Add(Sprachtools.Translate("Summe"), 75, HorizontalAlignment.Right);
			lvVerbrauch.Columns.Add(Sprachtools.Translate("Mittel"), 75, HorizontalAlignment.Right);
			lvVerbrauch.Columns.Add(Sprachtools.Translate("Bestand"), 75, HorizontalAlignment.Right);
			lvVerbrauch.Columns.Add(Sprachtools.Translate("Vorschlag"), 75, HorizontalAlignment.Right);
			lvVerbrauch.Columns.Add(Sprachtools.Translate("Einheit"), 60);
			foreach (ArtikelObjekte a in artikel)
			{
				decimal bestand = 0m, kbs = 0m;
				string einheit = "";
				WaWi.Artikel.Lagerverwaltung.LagerInfo.GetBestandUndKBS(a.ArtID, false, ref bestand, ref kbs, ref einheit);
				a.EinheitObjekt = einheit;
				ListViewItem item = new ListViewItem(a.NummerObjekt);
				item.Tag = a;
				item.SubItems.Add(a.BezObjekt);
				foreach (decimal menge in a.PeriodenMengenObjekt)
					item.SubItems.Add(menge.ToString("0.##", CultureInfo.CurrentCulture));
				item.SubItems.Add(a.SummenObjekt.ToString("0.##", CultureInfo.CurrentCulture));
				item.SubItems.Add((a.SummenObjekt / Perioden).ToString("0.##", CultureInfo.CurrentCulture));
				item.SubItems.Add(bestand.ToString("0.##", CultureInfo.CurrentCulture));
				item.SubItems.Add(Vorschlag(a.SummenObjekt / Perioden, BedarfMonate, bestand).ToString("0.##", CultureInfo.CurrentCulture));
				item.SubItems.Add(a.EinheitObjekt);
				lvVerbrauch.Items.Add(item);
			}
			lvVerbrauch.EndUpdate();
		}

		private void InitializeComponent()
		{
			this.tabZeitraum = new TabPage();
			this.tabVerbrauch = new TabPage();
			this.laVon = new Label();
			this.dtpVon = new WinFormsDateTimePicker();
			this.laPerioden = new Label();
			this.nudPerioden = new NumericUpDown();
			this.laArtikelnummer = new Label();
			this.tbArtikelnummer = new TextBox();
			this.laBedarfMonate = new Label();
			this.nudBedarfMonate = new NumericUpDown();
			this.lvVerbrauch = new ListView();
			((System.ComponentModel.ISupportInitialize)(this.nudPerioden)).BeginInit();
			this.tcWizard.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabZeitraum
			// 
			this.tabZeitraum.Controls.Add(this.laVon);
			this.tabZeitraum.Controls.Add(this.dtpVon);
			this.tabZeitraum.Controls.Add(this.laPerioden);
			this.tabZeitraum.Controls.Add(this.nudPerioden);
			this.tabZeitraum.Controls.Add(this.laArtikelnummer);
			this.tabZeitraum.Controls.Add(this.tbArtikelnummer);
			this.tabZeitraum.Controls.Add(this.laBedarfMonate);
			this.tabZeitraum.Controls.Add(this.nudBedarfMonate);
			this.tabZeitraum.Name = "tabZeitraum";
			this.tabZeitraum.Text = Sprachtools.Translate("Zeitraum");
			// 
			// laVon
			// 
			this.laVon.Location = new Point(16, 48);
			this.laVon.Size = new Size(140, 20);
			this.laVon.Text = Sprachtools.Translate("Erster Monat");
			// 
			// dtpVon
			// 
			this.dtpVon.Format = DateTimePickerFormat.Custom;
			this.dtpVon.CustomFormat = "MM/yyyy";
			this.dtpVon.Location = new Point(160, 46);
			this.dtpVon.Name = "dtpVon";
			this.dtpVon.Size = new Size(100, 20);
			// 
			// laPerioden
			// 
			this.laPerioden.Location = new Point(16, 78);
			this.laPerioden.Size = new Size(140, 20);
			this.laPerioden.Text = Sprachtools.Translate("Anzahl Monate");
			// 
			// nudPerioden
			// 
			this.nudPerioden.Location = new Point(160, 76);
			this.nudPerioden.Minimum = 0;
			this.nudPerioden.Maximum = 36;
			this.nudPerioden.Value = 12;
			this.nudPerioden.Name = "nudPerioden";
			this.nudPerioden.Size = new Size(60, 20);
			// 
			// laArtikelnummer
			// 
			this.laArtikelnummer.Location = new Point(16, 108);
			this.laArtikelnummer.Size = new Size(140, 20);
			this.laArtikelnummer.Text = Sprachtools.Translate("Artikelnummer beginnt mit");
			// 
			// tbArtikelnummer
			// 
			this.tbArtikelnummer.Location = new Point(160, 106);
			this.tbArtikelnummer.Name = "tbArtikelnummer";
			this.tbArtikelnummer.Size = new Size(160, 20);
			// 
			// laBedarfMonate
			// 
			this.laBedarfMonate.Location = new Point(16, 138);
			this.laBedarfMonate.Size = new Size(140, 20);
			this.laBedarfMonate.Text = Sprachtools.Translate("Vorschlag für Monate");
			// 
			// nudBedarfMonate
			// 
			this.nudBedarfMonate.Location = new Point(160, 136);
			this.nudBedarfMonate.Minimum = 1;
			this.nudBedarfMonate.Maximum = 36;
			this.nudBedarfMonate.Value = 1;
			this.nudBedarfMonate.Name = "nudBedarfMonate";
			this.nudBedarfMonate.Size = new Size(60, 20);
			// 
			// tabVerbrauch
			// 
			this.tabVerbrauch.Controls.Add(this.lvVerbrauch);
			this.tabVerbrauch.Name = "tabVerbrauch";
			this.tabVerbrauch.Text = Sprachtools.Translate("Verbrauch");
			// 
			// lvVerbrauch
			// 
			this.lvVerbrauch.Dock = DockStyle.Fill;
			this.lvVerbrauch.FullRowSelect = true;
			this.lvVerbrauch.GridLines = true;
			this.lvVerbrauch.View = View.Details;
			this.lvVerbrauch.Name = "lvVerbrauch";
			// 
			// tcWizard
			// 
			this.tcWizard.Controls.Add(this.tabZeitraum);
			this.tcWizard.Controls.Add(this.tabVerbrauch);
			// 
			// VerbrauchDispoFormular
			// 
			this.ClientSize = new Size(760, 480);
			this.Name = "VerbrauchDispoFormular";
			this.Text = Sprachtools.Translate("Verbrauchsgesteuerte Disposition");
			((System.ComponentModel.ISupportInitialize)(this.nudPerioden)).EndInit();
			this.tcWizard.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
