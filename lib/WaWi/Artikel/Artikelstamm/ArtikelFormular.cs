using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Artikelauswahl mit der Artikelsuche (ArtikelSuchPanel): die Suche beginnt mit dem Suchbegriff, wahlweise
	/// nur Artikel eines Typs oder der PPS-Auswahl; ein gewählter Basisartikel zeigt seine Varianten. OK übernimmt
	/// die markierte Variante (ohne markierte Variante die Standardvariante des Basisartikels) als
	/// <see cref="GewählteVariante"/>.
	/// </summary>
	public partial class ArtikelFormular : ZephirDialog
	{
		private Artikel gewählteVariante;
		private ArtikelSuchPanel ucSuchPanel;
		public ZephirButton buErweitern;
		private int standardButtonsYSpace = 40;

		/// <param name="Auswahl">true: das Formular dient der Auswahl eines Artikels.</param>
		/// <param name="Suchbegriff">Artikelnummer (oder Bezeichnung), mit der die Suche beginnt.</param>
		/// <param name="Suchbegriff2">Zweiter Suchbegriff (Artikelnummer 2), wenn Suchbegriff leer ist.</param>
		/// <param name="NachBezeichnung">true: die Treffer werden nach der Bezeichnung sortiert.</param>
		/// <param name="Kopieren">Aus dem Formular darf kopiert werden (hier ohne Wirkung).</param>
		/// <param name="BasisArtikelID">Größer 0: dieser Basisartikel wird nach der Suche markiert.</param>
		/// <param name="FilterTyp">Nicht null: nur Artikel dieses Typs.</param>
		public ArtikelFormular(bool Auswahl, string Suchbegriff, string Suchbegriff2, bool NachBezeichnung, bool Kopieren, int BasisArtikelID, ArtikelTyp FilterTyp = null)
		{
			InitializeComponent();
			if (User.Current == null)
				return;
			ucSuchPanel.Init(User.Current);
			if (FilterTyp != null)
				ucSuchPanel.FilternNachArtikelTyp = FilterTyp;
			ucSuchPanel.BasisartikelID = BasisArtikelID;
			ucSuchPanel.VorauswahlSetzen(string.IsNullOrEmpty(Suchbegriff) ? Suchbegriff2 ?? "" : Suchbegriff, "", NachBezeichnung);
			ucSuchPanel.SucheNachIntialisierung = true;
		}

		/// <param name="Suche">Welche PPS-Objekte die Suche zeigen soll.</param>
		/// <param name="Auswahl">true: das Formular dient der Auswahl eines Artikels.</param>
		/// <param name="Suchbegriff">Artikelnummer oder Bezeichnung, mit der die Suche beginnt.</param>
		/// <param name="BasisArtikelID">Größer 0: dieser Basisartikel wird nach der Suche markiert.</param>
		public ArtikelFormular(Artikelsuche.SuchePPSinWaWi Suche, bool Auswahl, string Suchbegriff, int BasisArtikelID = 0)
			: this(Auswahl, Suchbegriff, "", true, false, BasisArtikelID, null)
		{
			if (User.Current != null)
				ucSuchPanel.SucheNurPPSArtikel = Suche;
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

		/// <summary>
		/// Artikelsuche ohne Suchbegriff (die Hilfsdienste für Artikel setzen den Suchtext und beginnen die Suche).
		/// </summary>
		public ArtikelFormular()
			: this(false, "", "", false, false, 0, null)
		{
		}

		/// <summary>Das Suchpanel der Artikelsuche mit Suchtext und Suchfeldern.</summary>
		public ArtikelSuchPanel Suchpanel
		{
			get { return ucSuchPanel; }
		}

		/// <summary>Die beim OK markierte Variante; null ohne Auswahl.</summary>
		public Artikel GewählteVariante
		{
			get { return gewählteVariante; }
		}

		/// <summary>Das Suchpanel der Artikelsuche.</summary>
		public SuchPanel MySuchPanel
		{
			get { return ucSuchPanel; }
		}

		/// <summary>Die Auswahl bearbeitet keinen Artikel, sie ist nie im Editiermodus.</summary>
		public bool IsEditiermodus
		{
			get { return false; }
		}

		/// <summary>Höhe des Bereichs unter dem Suchpanel mit den Schaltflächen (OK, Abbrechen, Erweitern).</summary>
		public int StandardButtonsYSpace
		{
			get { return standardButtonsYSpace; }
			set { standardButtonsYSpace = value; }
		}

		/// <summary>Ordnet den Schaltflächenbereich nach StandardButtonsYSpace an.</summary>
		public void UpdateButtonLocation()
		{
			buttonPanel.Height = standardButtonsYSpace;
			buErweitern.Location = new Point(8, Math.Max(0, (standardButtonsYSpace - buErweitern.Height) / 2));
			buttonPanel.PerformLayout();
		}

		/// <summary>Nach einer Suche: OK nur mit Treffern.</summary>
		public void UpdateButtonsNachSuche()
		{
			OkButton.Enabled = ucSuchPanel.ArtikelListView.ItemCount > 0;
		}

		private void ArtikelListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			List<ListViewItem> auswahl = ucSuchPanel.ArtikelListView.SelectedItems;
			ucSuchPanel.ArtikelVariantenLaden(auswahl.Count == 1 && auswahl[0].Tag is int id ? new BasisArtikel(User.Current, id) : null);
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			gewählteVariante = null;
			if (ucSuchPanel.VariantenListView.SelectedItems.Count > 0)
				gewählteVariante = ucSuchPanel.VariantenListView.SelectedItems[0].Tag as Artikel;
			List<ListViewItem> auswahl = ucSuchPanel.ArtikelListView.SelectedItems;
			if (gewählteVariante == null && auswahl.Count == 1 && auswahl[0].Tag is int id)
				gewählteVariante = new BasisArtikel(User.Current, id).DefaultVariante;
		}

		private void Liste_DoubleClick(object sender, EventArgs e)
		{
			OkButton_Click(sender, e);
			if (gewählteVariante != null)
				DialogResult = DialogResult.OK;
		}

		private void buErweitern_Click(object sender, EventArgs e)
		{
			ucSuchPanel.gbFilterpanel.Visible = !ucSuchPanel.gbFilterpanel.Visible;
		}

		private void InitializeComponent()
		{
			this.ucSuchPanel = new ArtikelSuchPanel();
			this.buErweitern = new ZephirButton();
			this.SuspendLayout();
			this.ucSuchPanel.Location = new Point(0, 0);
			this.ucSuchPanel.Size = new Size(780, 520);
			this.ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.ucSuchPanel.ArtikelListView.SelectedIndexChanged += new EventHandler(this.ArtikelListView_SelectedIndexChanged);
			this.ucSuchPanel.ArtikelListView.DoubleClick += new EventHandler(this.Liste_DoubleClick);
			this.ucSuchPanel.VariantenListView.DoubleClick += new EventHandler(this.Liste_DoubleClick);
			this.buErweitern.Text = Sprachtools.Translate("Erweitern");
			this.buErweitern.Size = new Size(90, 24);
			this.buErweitern.Location = new Point(8, 8);
			this.buErweitern.Click += new EventHandler(this.buErweitern_Click);
			this.buttonPanel.Controls.Add(this.buErweitern);
			this.OkButton.Click += new EventHandler(this.OkButton_Click);
			this.ClientSize = new Size(780, 560);
			this.Controls.Add(this.ucSuchPanel);
			this.Name = "ArtikelFormular";
			this.Text = Sprachtools.Translate("Artikel auswählen");
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
