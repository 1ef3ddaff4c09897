using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Artikelauswahl: sucht Varianten (Tabelle varianten) nach Artikelnummer oder Bezeichnung,
	/// wahlweise nur die eines Basisartikels und nur eines Artikeltyps; OK übernimmt die markierte
	/// Variante als <see cref="GewählteVariante"/>.
	/// </summary>
	public class ArtikelFormular : ZephirDialog
	{
		private readonly int basisArtikelID;
		private readonly ArtikelTyp filterTyp;
		private readonly bool nachBezeichnung;
		private Artikel gewählteVariante;
		private ZephirTextBox tbSuche;
		private ZephirListView lvVarianten;
		private ColumnHeader chArtikelnummer;
		private ColumnHeader chBezeichnung;

		/// <param name="Auswahl">true: das Formular dient der Auswahl eines Artikels.</param>
		/// <param name="Suchbegriff">Artikelnummer (oder Bezeichnung), mit der die Suche beginnt.</param>
		/// <param name="Suchbegriff2">Zweiter Suchbegriff (Artikelnummer 2); leer: keiner.</param>
		/// <param name="NachBezeichnung">true: der Suchbegriff sucht auch in der Bezeichnung.</param>
		/// <param name="Kopieren">Aus dem Formular darf kopiert werden (hier ohne Wirkung).</param>
		/// <param name="BasisArtikelID">Größer 0: nur die Varianten dieses Basisartikels.</param>
		/// <param name="FilterTyp">Nicht null: nur Artikel dieses Typs.</param>
		public ArtikelFormular(bool Auswahl, string Suchbegriff, string Suchbegriff2, bool NachBezeichnung, bool Kopieren, int BasisArtikelID, ArtikelTyp FilterTyp)
		{
			basisArtikelID = BasisArtikelID;
			filterTyp = FilterTyp;
			nachBezeichnung = NachBezeichnung;
			InitializeComponent();
			tbSuche.Text = string.IsNullOrEmpty(Suchbegriff) ? Suchbegriff2 ?? "" : Suchbegriff;
			if (User.Current != null)
				Suchen();
		}

		/// <param name="Suche">Welche PPS-Objekte die Suche zeigen soll; die Liste hier zeigt die Artikel
		/// (Varianten), wie bei <see cref="Artikelsuche.SuchePPSinWaWi.Alle"/>, was die Aufrufer übergeben.</param>
		/// <param name="Auswahl">true: das Formular dient der Auswahl eines Artikels.</param>
		/// <param name="Suchbegriff">Artikelnummer oder Bezeichnung, mit der die Suche beginnt.</param>
		/// <param name="BasisArtikelID">Größer 0: nur die Varianten dieses Basisartikels.</param>
		public ArtikelFormular(Artikelsuche.SuchePPSinWaWi Suche, bool Auswahl, string Suchbegriff, int BasisArtikelID = 0)
			: this(Auswahl, Suchbegriff, "", true, false, BasisArtikelID, null)
		{
		}

		/// <summary>
		/// Zu einem Direkt-/Einmalartikel (Nummern, Bezeichnungen, Texte der Belegposition) den Stammartikel
		/// wählen: gesucht wird nach der Artikelnummer, sonst der Artikelnummer 2, sonst der Bezeichnung 1.
		/// Bezeichnung 2, Kurz- und Langtext dienen dem Anlegen eines Artikels, das diese Auswahl nicht kennt;
		/// Option (false beim Aufruf aus der Belegposition) ist hier ohne Wirkung.
		/// </summary>
		public ArtikelFormular(string Artikelnummer, string Artikelnummer2, string Bezeichnung1, string Bezeichnung2, string KurzText, string LangText, bool Option = false)
			: this(true, Artikelnummer, string.IsNullOrEmpty(Artikelnummer2) ? Bezeichnung1 : Artikelnummer2, true, false, 0, null)
		{
		}

		/// <summary>Die beim OK markierte Variante; null ohne Auswahl.</summary>
		public Artikel GewählteVariante
		{
			get { return gewählteVariante; }
		}

		private void Suchen()
		{
			StringBuilder sql = new StringBuilder("SELECT v.VariantenID, v.aArtikelNummer, v.aBez FROM varianten v JOIN basisartikel b ON b.BasisArtikelID=v.BasisArtikelID WHERE (v.aArtikelNummer LIKE @such");
			ParameterArray pA = new ParameterArray();
			pA.Add(new Parameter("such", tbSuche.Text.Trim() + "%"));
			if (nachBezeichnung) {
				sql.Append(" OR v.aBez LIKE @bez");
				pA.Add(new Parameter("bez", "%" + tbSuche.Text.Trim() + "%"));
			}
			sql.Append(")");
			if (basisArtikelID > 0) {
				sql.Append(" AND v.BasisArtikelID=@basis");
				pA.Add(new Parameter("basis", basisArtikelID));
			}
			if (filterTyp != null) {
				sql.Append(" AND b.eArtikelTyp=@typ");
				pA.Add(new Parameter("typ", filterTyp.ID));
			}
			sql.Append(" ORDER BY v.aArtikelNummer");
			lvVarianten.Items.Clear();
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql.ToString(), pA.ToArray())) {
				while (dr.Read()) {
					ListViewItem lvi = new ListViewItem(new string[] { dr.GetString("aArtikelNummer"), dr.IsDBNull("aBez") ? "" : dr.GetString("aBez") });
					lvi.Tag = dr.GetInt32("VariantenID");
					lvVarianten.Items.Add(lvi);
				}
			}
			if (lvVarianten.Items.Count > 0)
				lvVarianten.Items[0].Selected = true;
		}

		private void tbSuche_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter) {
				Suchen();
				e.Handled = true;
			}
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			gewählteVariante = lvVarianten.SelectedItems.Count == 0 ? null : Artikel.Load((int)lvVarianten.SelectedItems[0].Tag);
		}

		private void lvVarianten_DoubleClick(object sender, EventArgs e)
		{
			if (lvVarianten.SelectedItems.Count == 0)
				return;
			OkButton_Click(sender, e);
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.tbSuche = new ZephirTextBox();
			this.lvVarianten = new ZephirListView();
			this.chArtikelnummer = new ColumnHeader();
			this.chBezeichnung = new ColumnHeader();
			this.SuspendLayout();
			this.tbSuche.Location = new Point(6, 6);
			this.tbSuche.Size = new Size(490, 21);
			this.tbSuche.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.tbSuche.KeyDown += new KeyEventHandler(this.tbSuche_KeyDown);
			this.chArtikelnummer.Text = Sprachtools.Translate("Artikelnummer");
			this.chArtikelnummer.Width = 160;
			this.chBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			this.chBezeichnung.Width = 300;
			this.lvVarianten.Columns.AddRange(new ColumnHeader[] { this.chArtikelnummer, this.chBezeichnung });
			this.lvVarianten.FullRowSelect = true;
			this.lvVarianten.HideSelection = false;
			this.lvVarianten.MultiSelect = false;
			this.lvVarianten.View = View.Details;
			this.lvVarianten.Location = new Point(6, 32);
			this.lvVarianten.Size = new Size(490, 260);
			this.lvVarianten.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lvVarianten.DoubleClick += new EventHandler(this.lvVarianten_DoubleClick);
			this.OkButton.Click += new EventHandler(this.OkButton_Click);
			this.ClientSize = new Size(502, 340);
			this.Controls.Add(this.tbSuche);
			this.Controls.Add(this.lvVarianten);
			this.Name = "ArtikelFormular";
			this.Text = Sprachtools.Translate("Artikel auswählen");
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
