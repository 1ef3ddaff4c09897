using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace Fenvito
{
	/// <summary>
	/// Datei > Dienste > Kalkulationsumstellung: Artikel mit manuellem Einkaufspreis (EKP manuell), die ihr
	/// Standardlieferant im Katalog führt, werden auf den Einkaufspreis des Hauptlieferanten umgestellt. Der
	/// manuelle EKP des Stammartikels wird dabei Listenpreis des Katalogartikels, der Preis bleibt also gleich;
	/// er kommt danach aus dem Lieferantenkatalog.
	/// </summary>
	public class Stamm2Katalog : ZephirBaseForm
	{
		private ListView lvArtikel;
		private ColumnHeader chArtikelnummer;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chEkpManuell;
		private ColumnHeader chListenpreis;
		private Panel paKopf;
		private Button buUmstellen;
		private Label laHinweis;

		public Stamm2Katalog()
			: base(CallaTia.LizenzTyp.Standard, Rolle.WaWi_Lager_Artikel.Code)
		{
			InitializeComponent();
			buUmstellen.Enabled = PermSet.Edit;
			if (User.Current == null)
				return;
			this.user = User.Current;
			this.dbConn = User.Current.Datenbankverbindung;
			ArtikelLaden();
		}

		/// <summary>
		/// Die umzustellenden Artikel: Variante, Katalogartikel des Standardlieferanten, manueller EKP.
		/// </summary>
		private ArrayList Kandidaten()
		{
			return dbConn.getmore("SELECT v.VariantenID, las.LieferantenArtikelstammID, v.aArtikelNummer, v.aBez, v.fpEKPManuell, las.fpPreis" +
				" FROM varianten v JOIN basisartikel ba ON ba.BasisArtikelID=v.BasisArtikelID" +
				" JOIN lieferantenartikelstamm las ON las.VariantenID=v.VariantenID AND las.LieferantID=ba.DefaultLieferantID" +
				" WHERE ba.eEKPSchema=@Schema AND ba.bArchiv=0 ORDER BY v.aArtikelNummer",
				new Parameter("Schema", EkpSchema.EkpManuell.ID));
		}

		private void ArtikelLaden()
		{
			lvArtikel.Items.Clear();
			foreach (IList zeile in Kandidaten())
			{
				ListViewItem item = new ListViewItem(new string[] { Convert.ToString(zeile[2]), Convert.ToString(zeile[3]),
					Convert.ToDecimal(zeile[4]).ToString("N2"), Convert.ToDecimal(zeile[5]).ToString("N2") });
				item.Tag = Convert.ToInt32(zeile[0]);
				lvArtikel.Items.Add(item);
			}
		}

		/// <summary>
		/// Stellt alle Artikel der Liste in einer Transaktion um; gibt die Zahl der umgestellten Artikel zurück
		/// (ohne das Recht, Artikel zu bearbeiten, keinen).
		/// </summary>
		private int Umstellen()
		{
			if (!PermSet.Edit)
				return 0;
			ArrayList liste = Kandidaten();
			bool erfolg = false;
			dbConn.BeginTransaction();
			try
			{
				foreach (IList zeile in liste)
				{
					WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog katalog = new WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog(Convert.ToInt32(zeile[1]));
					katalog.QueryEditmode();
					katalog.Listenpreis = Convert.ToDecimal(zeile[4]);
					katalog.Save();
					katalog.LeaveEditmode();

					Artikel artikel = Artikel.Load(Convert.ToInt32(zeile[0]));
					artikel.BasisArtikel.QueryEditmode();
					artikel.BasisArtikel.EkpSchema = EkpSchema.ImmerEkpHauptlieferant;
					artikel.BasisArtikel.UpdateWerkzeug = false;
					artikel.BasisArtikel.Save();
					artikel.BasisArtikel.LeaveEditmode();
				}
				dbConn.Commit();
				erfolg = true;
			}
			finally
			{
				if (!erfolg)
					dbConn.Rollback();
			}
			ArtikelLaden();
			return liste.Count;
		}

		private void buUmstellen_Click(object sender, EventArgs e)
		{
			if (lvArtikel.Items.Count == 0)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die {0} Artikel auf den Einkaufspreis des Hauptlieferanten umstellen?", lvArtikel.Items.Count),
				Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			int anzahl = Umstellen();
			ZephirEvents.Notification(Sprachtools.Translate("Es wurden {0} Artikel umgestellt.", anzahl));
		}

		private void InitializeComponent()
		{
			this.paKopf = new Panel();
			this.laHinweis = new Label();
			this.buUmstellen = new Button();
			this.lvArtikel = new ListView();
			this.chArtikelnummer = new ColumnHeader();
			this.chBezeichnung = new ColumnHeader();
			this.chEkpManuell = new ColumnHeader();
			this.chListenpreis = new ColumnHeader();
			this.paKopf.SuspendLayout();
			this.SuspendLayout();
			// 
			// laHinweis
			// 
			this.laHinweis.Location = new Point(8, 10);
			this.laHinweis.Size = new Size(600, 36);
			this.laHinweis.Text = Sprachtools.Translate("Artikel mit manuellem EKP, die ihr Standardlieferant im Katalog führt: der EKP wird Listenpreis des Katalogartikels, der Artikel rechnet danach mit dem EKP des Hauptlieferanten.");
			// 
			// buUmstellen
			// 
			this.buUmstellen.Location = new Point(620, 10);
			this.buUmstellen.Size = new Size(120, 28);
			this.buUmstellen.Text = Sprachtools.Translate("Umstellen");
			this.buUmstellen.Click += new EventHandler(this.buUmstellen_Click);
			// 
			// paKopf
			// 
			this.paKopf.Controls.Add(this.laHinweis);
			this.paKopf.Controls.Add(this.buUmstellen);
			this.paKopf.Dock = DockStyle.Top;
			this.paKopf.Height = 52;
			// 
			// lvArtikel
			// 
			this.chArtikelnummer.Text = Sprachtools.Translate("Artikelnummer");
			this.chArtikelnummer.Width = 150;
			this.chBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			this.chBezeichnung.Width = 300;
			this.chEkpManuell.Text = Sprachtools.Translate("EKP manuell");
			this.chEkpManuell.TextAlign = HorizontalAlignment.Right;
			this.chEkpManuell.Width = 100;
			this.chListenpreis.Text = Sprachtools.Translate("Listenpreis Katalog");
			this.chListenpreis.TextAlign = HorizontalAlignment.Right;
			this.chListenpreis.Width = 120;
			this.lvArtikel.Columns.AddRange(new ColumnHeader[] { this.chArtikelnummer, this.chBezeichnung, this.chEkpManuell, this.chListenpreis });
			this.lvArtikel.Dock = DockStyle.Fill;
			this.lvArtikel.FullRowSelect = true;
			this.lvArtikel.Name = "lvArtikel";
			this.lvArtikel.View = View.Details;
			// 
			// Stamm2Katalog
			// 
			this.ClientSize = new Size(900, 600);
			this.Controls.Add(this.lvArtikel);
			this.Controls.Add(this.paKopf);
			this.Name = "Stamm2Katalog";
			this.Text = Sprachtools.Translate("Kalkulationsumstellung");
			this.paKopf.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
