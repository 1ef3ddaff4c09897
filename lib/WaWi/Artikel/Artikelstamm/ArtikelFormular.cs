using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Artikelstammmaske (Lager > Artikel, "Stammartikel bearbeiten"): links die Artikelsuche (ArtikelSuchPanel),
	/// rechts die Karten des gewählten Basisartikels, oben die Werkzeugleiste der Stammdatenmasken. Neu legt einen
	/// Basisartikel aus der Artikelvoreinstellung (Basisartikel 1) an, Kopieren kopiert den gewählten samt Varianten;
	/// gespeichert, gelöscht und gesperrt wird über BasisArtikel.
	/// Mit Auswahl == true ist das Formular die Artikelauswahl: die Suche beginnt mit dem Suchbegriff, wahlweise nur
	/// Artikel eines Typs oder der PPS-Auswahl; ein gewählter Basisartikel zeigt seine Varianten. OK übernimmt die
	/// markierte Variante (ohne markierte Variante die Standardvariante des Basisartikels) als
	/// <see cref="GewählteVariante"/>.
	/// </summary>
	public partial class ArtikelFormular : ZephirBaseForm
	{
		private readonly bool auswahl;
		private BasisArtikel basisArtikel;
		private Artikel gewählteVariante;
		private int standardButtonsYSpace = 40;

		/// <param name="Auswahl">true: das Formular dient der Auswahl eines Artikels; false: die Artikelstammmaske.</param>
		/// <param name="Suchbegriff">Artikelnummer (oder Bezeichnung), mit der die Suche beginnt.</param>
		/// <param name="Suchbegriff2">Zweiter Suchbegriff (Artikelnummer 2), wenn Suchbegriff leer ist.</param>
		/// <param name="NachBezeichnung">true: die Treffer werden nach der Bezeichnung sortiert.</param>
		/// <param name="Kopieren">Aus dem Formular darf kopiert werden (hier ohne Wirkung).</param>
		/// <param name="BasisArtikelID">Größer 0: dieser Basisartikel wird nach der Suche markiert (und in der Maske geladen).</param>
		/// <param name="FilterTyp">Nicht null: nur Artikel dieses Typs.</param>
		public ArtikelFormular(bool Auswahl, string Suchbegriff, string Suchbegriff2, bool NachBezeichnung, bool Kopieren, int BasisArtikelID, ArtikelTyp FilterTyp = null)
			: base(CallaTia.LizenzTyp.Standard, Rolle.WaWi_Lager_Artikel.Code)
		{
			auswahl = Auswahl;
			InitializeComponent();
			if (User.Current == null)
				return;
			InitZephirBaseClass(ucSuchPanel, auswahl ? null : tcFormular, false);
			ucSuchPanel.Init(User.Current);
			if (FilterTyp != null)
				ucSuchPanel.FilternNachArtikelTyp = FilterTyp;
			ucSuchPanel.BasisartikelID = BasisArtikelID;
			ucSuchPanel.VorauswahlSetzen(string.IsNullOrEmpty(Suchbegriff) ? Suchbegriff2 ?? "" : Suchbegriff, "", NachBezeichnung);
			ucSuchPanel.SucheNachIntialisierung = true;
			if (!auswahl)
			{
				ucSuchPanel.OnArchivierenClick += ucSuchPanel_OnArchivierenClick;
				dgVerkaufspreise.Füllen();
				if (BasisArtikelID > 0)
					ArtikelLaden(BasisArtikelID);
			}
		}

		/// <param name="Fremdleistungen">true: die Suche zeigt die Fremdleistungsartikel (Auswahl des Fremdleistungspickers).</param>
		public ArtikelFormular(bool Auswahl, string Suchbegriff, string Suchbegriff2, bool NachBezeichnung, bool Kopieren, int BasisArtikelID, ArtikelTyp FilterTyp, bool Fremdleistungen)
			: this(Auswahl, Suchbegriff, Suchbegriff2, NachBezeichnung, Kopieren, BasisArtikelID, FilterTyp)
		{
			if (Fremdleistungen && User.Current != null)
				ucSuchPanel.SucheBeginnenMitFremdleistungsartikeln();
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
		/// Artikelstammmaske ohne Suchbegriff (die Hilfsdienste für Artikel setzen den Suchtext und beginnen die Suche).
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

		/// <summary>
		/// Auswahl: die beim OK markierte Variante (null ohne Auswahl); Maske: die Standardvariante des geladenen Artikels.
		/// </summary>
		public Artikel GewählteVariante
		{
			get { return gewählteVariante; }
		}

		/// <summary>Das Suchpanel der Artikelsuche.</summary>
		public SuchPanel MySuchPanel
		{
			get { return ucSuchPanel; }
		}

		/// <summary>Ob der geladene Artikel gerade bearbeitet wird (die Auswahl ist nie im Editiermodus).</summary>
		public bool IsEditiermodus
		{
			get { return editiermodus; }
		}

		/// <summary>Die EK-Menge (Menge, auf die sich der Einkaufspreis bezieht) des geladenen Artikels.</summary>
		public decimal Ekmenge
		{
			get { return tbEkMenge.Value > 0 ? tbEkMenge.Value : 1; }
		}

		/// <summary>Die VK-Menge (Menge, auf die sich die Verkaufspreise beziehen) des geladenen Artikels.</summary>
		public decimal Vkmenge
		{
			get { return basisArtikel != null && basisArtikel.VKMenge > 0 ? basisArtikel.VKMenge : 1; }
		}

		protected override IDatensatz Datensatz
		{
			get { return basisArtikel; }
		}

		/// <summary>Höhe des Bereichs unter dem Suchpanel mit den Schaltflächen (OK, Abbrechen, Erweitern).</summary>
		public int StandardButtonsYSpace
		{
			get { return standardButtonsYSpace; }
			set { standardButtonsYSpace = value; }
		}

		/// <summary>Ordnet den Schaltflächenbereich nach StandardButtonsYSpace an.</summary>
		public override void UpdateButtonLocation()
		{
			buttonPanel.Height = standardButtonsYSpace;
			int y = Math.Max(0, (standardButtonsYSpace - buErweitern.Height) / 2);
			buErweitern.Location = new Point(8, y);
			AbbrechenButton.Location = new Point(buttonPanel.Width - AbbrechenButton.Width - 8, y);
			OkButton.Location = new Point(AbbrechenButton.Left - OkButton.Width - 8, y);
			buttonPanel.PerformLayout();
		}

		/// <summary>Nach einer Suche: OK nur mit Treffern.</summary>
		public void UpdateButtonsNachSuche()
		{
			OkButton.Enabled = ucSuchPanel.ArtikelListView.ItemCount > 0;
		}

		#region Auswahl

		private void OkButton_Click(object sender, EventArgs e)
		{
			gewählteVariante = null;
			if (ucSuchPanel.VariantenListView.SelectedItems.Count > 0)
				gewählteVariante = ucSuchPanel.VariantenListView.SelectedItems[0].Tag as Artikel;
			List<ListViewItem> auswahlListe = ucSuchPanel.ArtikelListView.SelectedItems;
			if (gewählteVariante == null && auswahlListe.Count == 1 && auswahlListe[0].Tag is int id)
				gewählteVariante = new BasisArtikel(User.Current, id).DefaultVariante;
		}

		private void Liste_DoubleClick(object sender, EventArgs e)
		{
			if (!auswahl)
				return;
			OkButton_Click(sender, e);
			if (gewählteVariante != null)
				DialogResult = DialogResult.OK;
		}

		private void buErweitern_Click(object sender, EventArgs e)
		{
			ucSuchPanel.gbFilterpanel.Visible = !ucSuchPanel.gbFilterpanel.Visible;
		}

		#endregion

		#region Maske

		private void ArtikelListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			List<ListViewItem> liste = ucSuchPanel.ArtikelListView.SelectedItems;
			int id = liste.Count == 1 && liste[0].Tag is int i ? i : 0;
			if (auswahl)
			{
				ucSuchPanel.ArtikelVariantenLaden(id > 0 ? new BasisArtikel(User.Current, id) : null);
				return;
			}
			if (isLoading || id == 0 || (basisArtikel != null && basisArtikel.ID == id) || !Speicherabfrage())
				return;
			ArtikelLaden(id);
		}

		/// <summary>Lädt den Basisartikel mit der ID in die Maske (0: keiner).</summary>
		private void ArtikelLaden(int BasisArtikelID)
		{
			try
			{
				basisArtikel = BasisArtikelID > 0 ? new BasisArtikel(User.Current, BasisArtikelID) : null;
			}
			catch (ApplicationException ex)
			{
				basisArtikel = null;
				ZephirEvents.Notification(ex);
			}
			ArtikelAnzeigen();
		}

		private void ArtikelAnzeigen()
		{
			gewählteVariante = basisArtikel != null ? basisArtikel.DefaultVariante : null;
			ucSuchPanel.ArtikelVariantenLaden(basisArtikel);
			MaskenLaden();
			UpdateButtons();
		}

		protected override void MaskenLaden()
		{
			if (auswahl)
				return;
			bool warLaden = isLoading;
			isLoading = true;
			try
			{
				if (basisArtikel == null)
				{
					LeereMaskeLaden(tcFormular);
					dgVerkaufspreise.Table.Rows.Clear();
					return;
				}
				Artikel v = basisArtikel.DefaultVariante;
				tbArtikelnummer.Text = v.Artikelnummer;
				tbBezeichnung.Text = v.Bezeichnung;
				tbBeschreibung.Text = v.Beschreibung;
				ucEinheit.Einheit = basisArtikel.VkEinheit.Einheit;
				cobABC.Text = v.ABCTypDisposition;
				tbEK.Value = v.EKPmanuell;
				tbZuschlag.Value = v.EkZuschlag;
				tbEP.Value = v.EP;
				tbEkMenge.Value = basisArtikel.EKMenge;
				tbFaktor.Value = basisArtikel.FaktorEkZuLagerZurAnzeige;
				GarantieAnzeigen(basisArtikel.GarantieEK, tbGarantieEK, cobGarantieEK);
				GarantieAnzeigen(basisArtikel.GarantieVK, tbGarantieVK, cobGarantieVK);
				dgVerkaufspreise.Laden(basisArtikel, User.Current.Mandant, this);
				lagerGeladen = false;
				if (tcFormular.SelectedTab == tpLager)
					LagerLaden();
			}
			finally
			{
				isLoading = warLaden;
			}
		}

		private bool lagerInitialisiert, lagerGeladen;

		private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tcFormular.SelectedTab == tpLager && basisArtikel != null && !lagerGeladen)
				LagerLaden();
		}

		/// <summary>Karte Lager: die Lagerzuordnungen, Serien-/Chargennummern, Planung und Gebinde der Standardvariante (erst gespeichert).</summary>
		private void LagerLaden()
		{
			if (basisArtikel.DefaultVariante.ID <= 0)
				return;
			if (!lagerInitialisiert)
			{
				ucLagerverwaltung.Init();
				lagerInitialisiert = true;
			}
			ucLagerverwaltung.ChangeVKPEinheit(basisArtikel.VkEinheit.Bezeichnung);
			ucLagerverwaltung.MaskenLaden(basisArtikel.DefaultVariante);
			lagerGeladen = true;
		}

		private static void GarantieAnzeigen(int Tage, WindowsControlLibrary.SpecialControls.IntegerTextBox Wert, ComboBox Einheit)
		{
			GarantieZeit zeit = GarantieZeitEinheit.GetGarantieZeit(Tage);
			Wert.Value = zeit.Value;
			Einheit.SelectedItem = zeit.Einheit;
		}

		private static int GarantieTage(WindowsControlLibrary.SpecialControls.IntegerTextBox Wert, ComboBox Einheit)
		{
			return GarantieZeitEinheit.GetGarantieTage(Wert.Value, Einheit.SelectedItem as GarantieZeitEinheit ?? GarantieZeitEinheit.Jahre);
		}

		/// <summary>Neu (mit eingerichteter Finanzbuchhaltung): ein Basisartikel aus der Artikelvoreinstellung, dessen Dokumente wahlweise mitkommen.</summary>
		protected override void Neu()
		{
			try
			{
				// ein Artikel bekommt die Steuerschlüssel und Sammelkonten der Finanzbuchhaltung
				if (!FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().Eingerichtet)
					throw new ApplicationException(Sprachtools.Translate("Richten Sie bitte die Finanzbuchhaltung unter Rechnungswesen->Einrichtung->Finanzbuchhaltung ein!"));
				if (basisArtikel != null && basisArtikel.Editiermodus)
					basisArtikel.LeaveEditmode();
				basisArtikel = new BasisArtikel(User.Current);
				if (Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM artikeldokumente WHERE DOKUMENTENID=1")) > 0)
					using (ArtikelNeuDialog dlg = new ArtikelNeuDialog())
						if (dlg.ShowDialog(this) == DialogResult.OK && (dlg.VerzeichnisseKopieren || dlg.DateienVerzeichnisseKopieren))
							Dokumente.DokumenteKopieren(1, basisArtikel.ID, "artikeldokumente", dlg.DateienVerzeichnisseKopieren);
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return;
			}
			ArtikelAnzeigen();
			Editiermodus(true);
			tbArtikelnummer.Focus();
			tbArtikelnummer.SelectAll();
		}

		protected override void Bearbeiten()
		{
			if (basisArtikel == null)
				return;
			try
			{
				if (!basisArtikel.Editiermodus)
					basisArtikel.QueryEditmode();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return;
			}
			MaskenLaden();
			Editiermodus(true);
			tbBezeichnung.Focus();
		}

		/// <summary>Übernimmt die Maske in den Artikel und speichert ihn; eine leere oder vergebene Artikelnummer wird abgewiesen.</summary>
		protected override bool Speichern()
		{
			if (basisArtikel == null)
				return true;
			string nummer = tbArtikelnummer.Text.Trim();
			string meldung = null;
			if (nummer.Length == 0)
				meldung = Sprachtools.Translate("Geben Sie bitte eine Artikelnummer ein.");
			else
			{
				Artikel vorhanden = Artikel.TryLoad(nummer);
				if (vorhanden != null && vorhanden.ID != basisArtikel.DefaultVariante.ID)
					meldung = Sprachtools.Translate("Die Artikelnummer '{0}' ist bereits vergeben.", nummer);
			}
			if (meldung != null)
			{
				MessageBox.Show(this, meldung, Sprachtools.Translate("Artikel speichern"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				tbArtikelnummer.Focus();
				return false;
			}
			try
			{
				Artikel v = basisArtikel.DefaultVariante;
				v.Artikelnummer = nummer;
				v.Bezeichnung = tbBezeichnung.Text;
				v.Beschreibung = tbBeschreibung.Text;
				v.ABCTypDisposition = cobABC.Text;
				if (ucEinheit.Einheit != null)
					basisArtikel.VkEinheit = new WaWiEinheit(ucEinheit.Einheit, basisArtikel.VkEinheit.Modus);
				v.EKPmanuell = tbEK.Value;
				v.EkZuschlag = tbZuschlag.Value;
				v.EP = tbEP.Value;
				if (tbEkMenge.Value > 0 && tbEkMenge.Value != basisArtikel.EKMenge)
					basisArtikel.EKMenge = tbEkMenge.Value;
				if (tbFaktor.Value > 0)
					basisArtikel.FaktorEkZuLager = tbFaktor.Value;
				decimal[] preise = (decimal[])v.PreisListe.Clone();
				foreach (DataRow zeile in dgVerkaufspreise.Table.Rows)
					preise[Convert.ToInt32(zeile["PL"]) - 1] = Convert.ToDecimal(zeile["Preis"]);
				v.PreisListe = preise;
				basisArtikel.GarantieEK = GarantieTage(tbGarantieEK, cobGarantieEK);
				basisArtikel.GarantieVK = GarantieTage(tbGarantieVK, cobGarantieVK);
				bool neu = basisArtikel.IsNew;
				basisArtikel.SetModified();
				basisArtikel.Save();
				basisArtikel.LeaveEditmode();
				if (neu)
				{
					bool warLaden = isLoading;
					isLoading = true;
					ucSuchPanel.BasisartikelID = basisArtikel.ID;
					ucSuchPanel.tbSuchText.Text = nummer;
					ucSuchPanel.SucheBeginnen();
					isLoading = warLaden;
				}
				else
					ucSuchPanel.UpdateArtikelListView(basisArtikel);
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			return true;
		}

		/// <summary>Verwerfen: ein neuer Artikel wird wieder gelöscht, ein gespeicherter neu gelesen.</summary>
		protected override void Verwerfen()
		{
			if (basisArtikel != null)
			{
				try
				{
					bool neu = basisArtikel.IsNew;
					basisArtikel.Reject();
					basisArtikel.LeaveEditmode();
					basisArtikel = neu ? null : new BasisArtikel(User.Current, basisArtikel.ID);
				}
				catch (ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
				}
			}
			Editiermodus(false);
			ArtikelAnzeigen();
		}

		protected override void Löschen()
		{
			if (basisArtikel == null || editiermodus)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Soll der Artikel '{0}' wirklich gelöscht werden?", basisArtikel.DefaultVariante.Artikelnummer), Text,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				ArtikelLöschen(true);
		}

		/// <summary>Löscht den geladenen Artikel samt Varianten (Katalogartikel: fragt BasisArtikel.Delete nach).</summary>
		private void ArtikelLöschen(bool KatalogartikelAbfragen)
		{
			try
			{
				basisArtikel.Delete(KatalogartikelAbfragen);
				if (!basisArtikel.Deleted)
					return;
				basisArtikel.LeaveEditmode();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return;
			}
			basisArtikel = null;
			bool warLaden = isLoading;
			isLoading = true;
			ucSuchPanel.SucheBeginnen();
			isLoading = warLaden;
			ArtikelAnzeigen();
		}

		/// <summary>Kontextmenü der Suche "Archivstatus umschalten": der geladene Artikel kommt ins Archiv bzw. wieder heraus, die Suche läuft neu
		/// (nur mit dem Recht der Maske zu ändern, Lizenz und Rolle, wie ihr Bearbeiten).</summary>
		private void ucSuchPanel_OnArchivierenClick(object sender, EventArgs e)
		{
			if (basisArtikel == null || editiermodus || !PermSet.Edit)
				return;
			try
			{
				basisArtikel.QueryEditmode();
				basisArtikel.Archiv = !basisArtikel.Archiv;
				basisArtikel.SetModified();
				basisArtikel.Save();
				basisArtikel.LeaveEditmode();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return;
			}
			bool warLaden = isLoading;
			isLoading = true;
			ucSuchPanel.SucheBeginnen();
			isLoading = warLaden;
		}

		protected override void Kopieren()
		{
			if (basisArtikel == null || editiermodus)
				return;
			using (ArtikelKopierenDialog dlg = new ArtikelKopierenDialog())
				if (dlg.ShowDialog(this) == DialogResult.OK)
					ArtikelKopieren(dlg.AuchRabatteMitkopieren, dlg.AuchFakturaHinweis, dlg.AuchKatalogartikelMitkopieren);
		}

		/// <summary>
		/// Kopiert den geladenen Artikel samt Varianten (die Kopie bekommt die nächsten Artikelnummern) und öffnet die
		/// Kopie zum Bearbeiten; wahlweise mit den Rabatten, dem Fakturahinweis und den Katalogartikeln.
		/// </summary>
		private void ArtikelKopieren(bool Rabatte, bool Fakturahinweis, bool Katalogartikel)
		{
			BasisArtikel quelle = basisArtikel;
			try
			{
				BasisArtikel kopie = new BasisArtikel(quelle, Rabatte, Fakturahinweis);
				if (kopie.ID <= 0)
					return;
				if (Katalogartikel)
					foreach (Lieferantenkatalog.Lieferantenkatalog k in Lieferantenkatalog.Lieferantenkatalog.KatalogartikelFürArtikelLaden(quelle.DefaultVariante.ID))
						k.CreateCopy(Rabatte, kopie.DefaultVariante.Artikelnummer, kopie.DefaultVariante);
				basisArtikel = kopie;
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return;
			}
			ArtikelAnzeigen();
			Editiermodus(true);
			geändert = true;
			tbArtikelnummer.Focus();
		}

		/// <summary>Eine weitere Variante des Artikels, kopiert von der Standardvariante (mit der nächsten Artikelnummer).</summary>
		private void buNeueVariante_Click(object sender, EventArgs e)
		{
			if (basisArtikel == null || !editiermodus)
				return;
			try
			{
				basisArtikel.AddVariante(new Artikel(basisArtikel.DefaultVariante, basisArtikel, false));
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return;
			}
			ucSuchPanel.ArtikelVariantenLaden(basisArtikel);
			DatensatzWurdeVerändert();
		}

		/// <summary>Die Bezeichnungen der Standardvariante in den Sprachen des Mandanten (gespeichert mit dem Artikel).</summary>
		private void buSprachen_Click(object sender, EventArgs e)
		{
			if (basisArtikel == null || !editiermodus)
				return;
			using (SprachvariantenDialog dlg = new SprachvariantenDialog(basisArtikel))
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					basisArtikel.DefaultVariante.SetModified();
					DatensatzWurdeVerändert();
				}
		}

		/// <summary>Eine Einheitenumrechnung aus der Vorschlagsliste: EK-Menge, Faktor EK zu VK und die VK-Einheit.</summary>
		private void buVorschlag_Click(object sender, EventArgs e)
		{
			if (basisArtikel == null || !editiermodus)
				return;
			using (VorschlagForm dlg = new VorschlagForm(User.Current))
				if (dlg.ShowDialog(this) == DialogResult.OK && dlg.Einheitum != null)
				{
					tbEkMenge.Value = dlg.Einheitum.MengeEK;
					tbFaktor.Value = dlg.Einheitum.FaktorEkZuLagerZurAnzeige;
					if (dlg.Einheitum.EinheitVK.Einheit != null)
						ucEinheit.Einheit = dlg.Einheitum.EinheitVK.Einheit;
					DatensatzWurdeVerändert();
				}
		}

		/// <summary>Die Quellensteuerschlüssel des Artikels (mit Quellensteuer in der Finanzbuchhaltung).</summary>
		private void buQuellensteuer_Click(object sender, EventArgs e)
		{
			if (basisArtikel == null || !editiermodus)
				return;
			using (QuellenSteuerArtikelDialog dlg = new QuellenSteuerArtikelDialog(basisArtikel))
				if (dlg.ShowDialog(this) == DialogResult.OK)
					DatensatzWurdeVerändert();
		}

		/// <summary>Die letzten Einkaufspreise; der dort gewählte wird der manuelle EKP.</summary>
		private void buLetzteEKP_Click(object sender, EventArgs e)
		{
			if (basisArtikel == null)
				return;
			using (LetzteEKPForm dlg = new LetzteEKPForm(basisArtikel.DefaultVariante))
				if (dlg.ShowDialog(this) == DialogResult.OK && editiermodus)
				{
					tbEK.Value = dlg.NeuerEkp;
					DatensatzWurdeVerändert();
				}
		}

		/// <summary>
		/// Neu und Kopieren brauchen das Recht zum Anlegen, Bearbeiten das zum Ändern, Löschen das zum Löschen der
		/// Maske (ihrer Rolle und Lizenz); eine weitere Variante gibt es mit der Lizenz der Varianten.
		/// </summary>
		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			// the list's "Archivstatus umschalten" stores the loaded article: only where its handler acts (outside the edit mode, with its right)
			ucSuchPanel.miArchivieren.Enabled = !auswahl && basisArtikel != null && !editiermodus && PermSet.Edit;
			if (auswahl)
			{
				foreach (string knopf in new[] { "Neu", "Bearbeiten", "Speichern", "Drucken" })
					SchaltflächeAktivieren(knopf, false);
				return;
			}
			if (!PermSet.New)
			{
				SchaltflächeAktivieren("Neu", false);
				SchaltflächeAktivieren("Kopieren", false);
			}
			if (!PermSet.Edit)
				SchaltflächeAktivieren("Bearbeiten", false);
			if (!PermSet.Delete)
				SchaltflächeAktivieren("Löschen", false);
			buNeueVariante.Enabled = editiermodus && basisArtikel != null && basisArtikel.OptionenVeränderbar();
			buLetzteEKP.Enabled = basisArtikel != null;
			buSprachen.Enabled = buVorschlag.Enabled = editiermodus && basisArtikel != null;
			buQuellensteuer.Enabled = buSprachen.Enabled && FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().Quellensteuermöglich;
		}

		protected override void OnClosed(EventArgs e)
		{
			if (basisArtikel != null && basisArtikel.Editiermodus)
				basisArtikel.LeaveEditmode();
			base.OnClosed(e);
		}

		#endregion
	}
}
