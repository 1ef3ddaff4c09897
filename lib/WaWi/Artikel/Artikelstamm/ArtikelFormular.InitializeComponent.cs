using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Designer-Teil der Artikelstammmaske: Suchpanel links, Karten rechts (Allgemein mit Nummer, Bezeichnungen,
	/// Einheit, ABC, Einkauf, Verkaufspreisen und Garantie; Lager mit den Lagerzuordnungen der Standardvariante); als Auswahl nur das Suchpanel mit OK, Abbrechen und
	/// Erweitern darunter.
	/// </summary>
	public partial class ArtikelFormular
	{
		private ArtikelSuchPanel ucSuchPanel;
		public new ZephirButton buErweitern;
		private Panel buttonPanel;
		private ZephirButton OkButton;
		private ZephirButton AbbrechenButton;
		private ZephirSplitter splSuche;
		protected ZephirTabControl tcFormular;
		private TabPage tpAllgemein;
		public ZephirTextBox tbArtikelnummer;
		public ZephirTextBox tbBezeichnung;
		public ZephirTextBox tbBeschreibung;
		private EinheitenPicker ucEinheit;
		protected ZephirComboBox cobABC;
		private GroupBox gbEinkauf;
		public DecimalTextBox tbEK;
		public DecimalTextBox tbZuschlag;
		public DecimalTextBox tbEP;
		public DecimalTextBox tbEkMenge;
		public DecimalTextBox tbFaktor;
		private ZephirButton buLetzteEKP;
		private GroupBox gbVerkauf;
		public PreiseKalkulationsDataGrid dgVerkaufspreise;
		private GroupBox gbGarantie;
		private IntegerTextBox tbGarantieEK;
		private ZephirComboBox cobGarantieEK;
		private IntegerTextBox tbGarantieVK;
		private ZephirComboBox cobGarantieVK;
		private ZephirButton buNeueVariante;
		private ZephirButton buSprachen;
		private ZephirButton buVorschlag;
		private ZephirButton buQuellensteuer;
		private TabPage tpLager;
		private WaWi.Artikel.Lagerverwaltung.LagerverwaltungControl ucLagerverwaltung;

		private void InitializeComponent()
		{
			ucSuchPanel = new ArtikelSuchPanel();
			buErweitern = new ZephirButton();
			buttonPanel = new Panel();
			OkButton = new ZephirButton();
			AbbrechenButton = new ZephirButton();
			splSuche = new ZephirSplitter();
			tcFormular = new ZephirTabControl();
			tpAllgemein = new TabPage(Sprachtools.Translate("Allgemein"));
			tbArtikelnummer = new ZephirTextBox();
			tbBezeichnung = new ZephirTextBox();
			tbBeschreibung = new ZephirTextBox();
			ucEinheit = new EinheitenPicker();
			cobABC = new ZephirComboBox();
			gbEinkauf = new GroupBox();
			tbEK = new DecimalTextBox();
			tbZuschlag = new DecimalTextBox();
			tbEP = new DecimalTextBox();
			tbEkMenge = new DecimalTextBox();
			tbFaktor = new DecimalTextBox();
			buLetzteEKP = new ZephirButton();
			gbVerkauf = new GroupBox();
			dgVerkaufspreise = new PreiseKalkulationsDataGrid();
			gbGarantie = new GroupBox();
			tbGarantieEK = new IntegerTextBox();
			cobGarantieEK = new ZephirComboBox();
			tbGarantieVK = new IntegerTextBox();
			cobGarantieVK = new ZephirComboBox();
			buNeueVariante = new ZephirButton();
			buSprachen = new ZephirButton();
			buVorschlag = new ZephirButton();
			buQuellensteuer = new ZephirButton();
			tpLager = new TabPage(Sprachtools.Translate("Lager"));
			ucLagerverwaltung = new WaWi.Artikel.Lagerverwaltung.LagerverwaltungControl();
			((System.ComponentModel.ISupportInitialize)dgVerkaufspreise).BeginInit();
			SuspendLayout();

			ucSuchPanel.Name = "ucSuchPanel";
			ucSuchPanel.ArtikelListView.SelectedIndexChanged += ArtikelListView_SelectedIndexChanged;
			ucSuchPanel.ArtikelListView.DoubleClick += Liste_DoubleClick;
			ucSuchPanel.VariantenListView.DoubleClick += Liste_DoubleClick;

			// Auswahl: OK, Abbrechen, Erweitern unter dem Suchpanel
			buErweitern.Text = Sprachtools.Translate("Erweitern");
			buErweitern.Size = new Size(90, 24);
			buErweitern.Click += buErweitern_Click;
			OkButton.Name = "buOK";
			OkButton.Text = "OK";
			OkButton.Size = new Size(88, 24);
			OkButton.DialogResult = DialogResult.OK;
			OkButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			OkButton.Click += OkButton_Click;
			AbbrechenButton.Name = "buAbbrechen";
			AbbrechenButton.Text = Sprachtools.Translate("Abbrechen");
			AbbrechenButton.Size = new Size(88, 24);
			AbbrechenButton.DialogResult = DialogResult.Cancel;
			AbbrechenButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Width = 780;
			buttonPanel.Controls.AddRange(new Control[] { buErweitern, OkButton, AbbrechenButton });

			// Karte Allgemein
			int y = 12;
			Feld(Sprachtools.Translate("Artikelnummer"), tbArtikelnummer, ref y, 200);
			tbArtikelnummer.Name = "tbArtikelnummer";
			Feld(Sprachtools.Translate("Bezeichnung"), tbBezeichnung, ref y, 250);
			Feld(Sprachtools.Translate("Beschreibung"), tbBeschreibung, ref y, 250);
			Feld(Sprachtools.Translate("Einheit"), ucEinheit, ref y, 200);
			Feld(Sprachtools.Translate("ABC"), cobABC, ref y, 56);
			cobABC.Items.AddRange(new object[] { "", "A", "B", "C" });
			buNeueVariante.Text = Sprachtools.Translate("Neue Variante");
			buNeueVariante.Size = new Size(120, 24);
			buNeueVariante.Location = new Point(380, 12);
			buNeueVariante.Click += buNeueVariante_Click;
			tpAllgemein.Controls.Add(buNeueVariante);
			buSprachen.Text = Sprachtools.Translate("Sprachen");
			buSprachen.Size = new Size(120, 24);
			buSprachen.Location = new Point(380, 40);
			buSprachen.Click += buSprachen_Click;
			tpAllgemein.Controls.Add(buSprachen);
			buQuellensteuer.Text = Sprachtools.Translate("Quellensteuer");
			buQuellensteuer.Size = new Size(120, 24);
			buQuellensteuer.Location = new Point(380, 68);
			buQuellensteuer.Click += buQuellensteuer_Click;
			tpAllgemein.Controls.Add(buQuellensteuer);

			gbEinkauf.Text = Sprachtools.Translate("Einkauf");
			gbEinkauf.Location = new Point(8, y);
			gbEinkauf.Size = new Size(500, 100);
			int ey = 18;
			Feld(gbEinkauf, Sprachtools.Translate("EK-Preis"), tbEK, 8, ref ey);
			Feld(gbEinkauf, Sprachtools.Translate("pro EK-Menge"), tbEkMenge, 8, ref ey);
			Feld(gbEinkauf, Sprachtools.Translate("Zuschlag %"), tbZuschlag, 8, ref ey);
			ey = 18;
			Feld(gbEinkauf, Sprachtools.Translate("Einstandspreis"), tbEP, 250, ref ey);
			Feld(gbEinkauf, Sprachtools.Translate("Faktor EK zu VK"), tbFaktor, 250, ref ey);
			buLetzteEKP.Text = Sprachtools.Translate("Letzte EKP");
			buLetzteEKP.Size = new Size(110, 24);
			buLetzteEKP.Location = new Point(250, ey);
			buLetzteEKP.Click += buLetzteEKP_Click;
			gbEinkauf.Controls.Add(buLetzteEKP);
			buVorschlag.Text = Sprachtools.Translate("Umrechnung");
			buVorschlag.Size = new Size(100, 24);
			buVorschlag.Location = new Point(364, ey);
			buVorschlag.Click += buVorschlag_Click;
			gbEinkauf.Controls.Add(buVorschlag);
			tpAllgemein.Controls.Add(gbEinkauf);
			y += 108;

			gbVerkauf.Text = Sprachtools.Translate("Verkaufspreise");
			gbVerkauf.Location = new Point(8, y);
			gbVerkauf.Size = new Size(500, 200);
			gbVerkauf.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			dgVerkaufspreise.Name = "dgVerkaufspreise";
			dgVerkaufspreise.Table = new System.Data.DataTable("Verkaufspreise");
			dgVerkaufspreise.Dock = DockStyle.Fill;
			gbVerkauf.Controls.Add(dgVerkaufspreise);
			tpAllgemein.Controls.Add(gbVerkauf);
			y += 208;

			gbGarantie.Text = Sprachtools.Translate("Garantie");
			gbGarantie.Location = new Point(8, y);
			gbGarantie.Size = new Size(500, 50);
			foreach (ZephirComboBox cob in new[] { cobGarantieEK, cobGarantieVK })
			{
				cob.DropDownStyle = ComboBoxStyle.DropDownList;
				cob.Items.AddRange(GarantieZeitEinheit.GetValues());
				cob.Size = new Size(90, 23);
			}
			int gy = 18;
			Feld(gbGarantie, Sprachtools.Translate("Einkauf"), tbGarantieEK, 8, ref gy);
			cobGarantieEK.Location = new Point(tbGarantieEK.Right + 4, tbGarantieEK.Top);
			gy = 18;
			Feld(gbGarantie, Sprachtools.Translate("Verkauf"), tbGarantieVK, 250, ref gy);
			cobGarantieVK.Location = new Point(tbGarantieVK.Right + 4, tbGarantieVK.Top);
			gbGarantie.Controls.AddRange(new Control[] { cobGarantieEK, cobGarantieVK });
			tpAllgemein.Controls.Add(gbGarantie);
			tpAllgemein.AutoScroll = true;

			tcFormular.Name = "tcFormular";
			tcFormular.Dock = DockStyle.Fill;
			ucLagerverwaltung.Dock = DockStyle.Fill;
			tpLager.Controls.Add(ucLagerverwaltung);
			tcFormular.TabPages.Add(tpAllgemein);
			tcFormular.TabPages.Add(tpLager);
			tcFormular.SelectedIndexChanged += tcFormular_SelectedIndexChanged;
			splSuche.Dock = DockStyle.Left;
			splSuche.Width = 5;

			if (auswahl)
			{
				ucSuchPanel.Dock = DockStyle.Fill;
				Controls.Add(ucSuchPanel);
				Controls.Add(buttonPanel);
				toolBar.Visible = false;
				AcceptButton = OkButton;
				CancelButton = AbbrechenButton;
				ClientSize = new Size(780, 560);
				StartPosition = FormStartPosition.CenterParent;
				Text = Sprachtools.Translate("Artikel auswählen");
				UpdateButtonLocation();
			}
			else
			{
				ucSuchPanel.Dock = DockStyle.Left;
				ucSuchPanel.Width = 440;
				Controls.Add(tcFormular);
				Controls.Add(splSuche);
				Controls.Add(ucSuchPanel);
				// printing needs ArtikelDruck, which is not built (report engine)
				buDrucken.Visible = buSchnelldrucken.Visible = false;
				ClientSize = new Size(1000, 680);
				Text = Sprachtools.Translate("Artikelstamm");
			}
			Name = "ArtikelFormular";
			((System.ComponentModel.ISupportInitialize)dgVerkaufspreise).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>Beschriftung und Steuerelement einer Zeile der Karte Allgemein.</summary>
		private void Feld(string Beschriftung, Control Feld, ref int y, int Breite)
		{
			ZephirLabel l = new ZephirLabel();
			l.Text = Beschriftung;
			l.Location = new Point(8, y + 3);
			l.Size = new Size(110, 18);
			Feld.Location = new Point(120, y);
			Feld.Size = new Size(Breite, 23);
			tpAllgemein.Controls.Add(l);
			tpAllgemein.Controls.Add(Feld);
			y += 28;
		}

		/// <summary>Beschriftung und Zahlenfeld in einer Gruppe (Spalte ab x).</summary>
		private static void Feld(GroupBox Gruppe, string Beschriftung, Control Feld, int x, ref int y)
		{
			ZephirLabel l = new ZephirLabel();
			l.Text = Beschriftung;
			l.Location = new Point(x, y + 3);
			l.Size = new Size(110, 18);
			Feld.Location = new Point(x + 112, y);
			Feld.Size = new Size(100, 23);
			Gruppe.Controls.Add(l);
			Gruppe.Controls.Add(Feld);
			y += 26;
		}
	}
}
