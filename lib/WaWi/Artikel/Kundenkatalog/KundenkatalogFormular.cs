using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Kundenkatalog
{
	/// <summary>
	/// Lager > Kundenkatalog: die Artikel unter den Nummern und Bezeichnungen der Kunden (Tabelle kundenartikelstamm,
	/// Datenklasse Kundenkatalog). Kunde, Artikel und Nummer des Aufrufs filtern die Liste; Neu, Bearbeiten (mit Sperre),
	/// Speichern, Verwerfen und Löschen arbeiten auf dem gewählten Eintrag. Im Auswahlmodus gibt ein Doppelklick ihn zurück.
	/// </summary>
	public class KundenkatalogFormular : WindowsControlLibrary.Base.ZephirBaseForm2
	{
		private readonly bool auswahl;
		private Kundenkatalog eintrag;
		private Panel pnMaske;
		private ZephirLabel laKunde;
		private KundenPicker ucKunde;
		private ZephirLabel laArtikel;
		private ArtikelPicker ucArtikel;
		private ZephirLabel laNummer;
		private ZephirTextBox tbNummer;
		private ZephirLabel laBez1;
		private ZephirTextBox tbBez1;
		private ZephirLabel laBez2;
		private ZephirTextBox tbBez2;
		private ZephirCheckBox cbVorschlagen;
		private ZephirCheckBox cbVerkaufKonsignation;
		private ZephirCheckBox cbEinkaufKonsignation;
		private ZephirListView lvKatalog;
		private ColumnHeader chKunde;
		private ColumnHeader chArtikel;
		private ColumnHeader chNummer;
		private ColumnHeader chBez1;
		private ColumnHeader chBez2;

		public KundenkatalogFormular(bool Auswahl, string Nummer, Kunden Kunde, WaWi.Artikel.Artikelstamm.Artikel Artikel)
			: base(CallaTia.LizenzTyp.WaWi, "00")
		{
			InitializeComponent();
			auswahl = Auswahl;
			if (User.Current == null)
				return;
			InitZephirBaseClass();
			tsKopieren.Visible = false;
			tbNummer.Text = Nummer ?? "";
			ucKunde.Kunde = Kunde;
			ucArtikel.Artikel = Artikel;
			Editiermodus(false);
			Suchen();
		}

		protected override IDatensatz Datensatz { get { return eintrag; } }

		/// <summary>Der gewählte Eintrag (im Auswahlmodus das Ergebnis).</summary>
		public Kundenkatalog GewählterEintrag { get { return eintrag; } }

		/// <summary>Füllt die Liste mit den Einträgen zu Kunde, Artikel und Nummer der Maske (leere Felder filtern nicht).</summary>
		private void Suchen()
		{
			lvKatalog.Items.Clear();
			List<Kundenkatalog> liste = Kundenkatalog.LoadKundenkatalogartikel(ucKunde.Kunde, ucArtikel.Artikel, tbNummer.Text.Trim(), false);
			foreach (Kundenkatalog k in liste)
			{
				ListViewItem item = new ListViewItem(new string[lvKatalog.Columns.Count]);
				item.SubItems[chKunde.Index].Text = k.Kunde == null ? "" : k.Kunde.FirmBez1;
				item.SubItems[chArtikel.Index].Text = k.Artikel == null ? "" : k.Artikel.Artikelnummer;
				item.SubItems[chNummer.Index].Text = k.Nummer;
				item.SubItems[chBez1.Index].Text = k.Bezeichnung1;
				item.SubItems[chBez2.Index].Text = k.Bezeichnung2;
				item.Tag = k;
				lvKatalog.Items.Add(item);
			}
		}

		protected override void MaskenLaden()
		{
			if (eintrag == null)
				return;
			ucKunde.Kunde = eintrag.Kunde;
			ucArtikel.Artikel = eintrag.Artikel;
			tbNummer.Text = eintrag.Nummer;
			tbBez1.Text = eintrag.Bezeichnung1;
			tbBez2.Text = eintrag.Bezeichnung2;
			cbVorschlagen.Checked = eintrag.InBelegVorschlagen;
			cbVerkaufKonsignation.Checked = eintrag.VerkaufKonsignation;
			cbEinkaufKonsignation.Checked = eintrag.EinkaufKonsignation;
		}

		protected override void Neuladen()
		{
			if (!editiermodus)
				Suchen();
		}

		protected override void Neu()
		{
			eintrag = new Kundenkatalog();
			tbBez1.Text = tbBez2.Text = "";
			cbVorschlagen.Checked = cbVerkaufKonsignation.Checked = cbEinkaufKonsignation.Checked = false;
			Editiermodus(true);
		}

		protected override void Bearbeiten()
		{
			if (eintrag == null)
				return;
			eintrag.QueryEditmode();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			eintrag.Kunde = ucKunde.Kunde;
			eintrag.Artikel = ucArtikel.Artikel;
			eintrag.Nummer = tbNummer.Text.Trim();
			eintrag.Bezeichnung1 = tbBez1.Text;
			eintrag.Bezeichnung2 = tbBez2.Text;
			eintrag.InBelegVorschlagen = cbVorschlagen.Checked;
			eintrag.VerkaufKonsignation = cbVerkaufKonsignation.Checked;
			eintrag.EinkaufKonsignation = cbEinkaufKonsignation.Checked;
			try
			{
				eintrag.Save();
			}
			catch (ApplicationException ex)
			{
				MessageBox.Show(this, ex.Message, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			eintrag.LeaveEditmode();
			Suchen();
			return true;
		}

		protected override void Verwerfen()
		{
			if (eintrag != null)
			{
				eintrag.Reject();
				eintrag.LeaveEditmode();
				if (eintrag.IsNew)
					eintrag = null;
			}
			base.Verwerfen();
		}

		protected override void Löschen()
		{
			if (eintrag == null || eintrag.IsNew)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Soll der Eintrag gelöscht werden?"), Sprachtools.S_Hinweis, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			eintrag.Delete();
			eintrag = null;
			Suchen();
			UpdateButtons();
		}

		protected override void UpdateButtons()
		{
			tsNeu.Enabled = !editiermodus && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.New);
			tsBearbeiten.Enabled = !editiermodus && eintrag != null && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Edit);
			tsLöschen.Enabled = !editiermodus && eintrag != null && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Delete);
			tsSpeichern.Enabled = editiermodus;
			tsVerwerfen.Enabled = editiermodus;
			tsRefresh.Enabled = !editiermodus;
		}

		private void lvKatalog_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus || lvKatalog.SelectedItems.Count == 0)
				return;
			eintrag = (Kundenkatalog)lvKatalog.SelectedItems[0].Tag;
			MaskenLaden();
			UpdateButtons();
		}

		private void lvKatalog_ItemActivate(object sender, EventArgs e)
		{
			if (auswahl && eintrag != null)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void InitializeComponent()
		{
			pnMaske = new Panel();
			laKunde = new ZephirLabel();
			ucKunde = new KundenPicker();
			laArtikel = new ZephirLabel();
			ucArtikel = new ArtikelPicker();
			laNummer = new ZephirLabel();
			tbNummer = new ZephirTextBox();
			laBez1 = new ZephirLabel();
			tbBez1 = new ZephirTextBox();
			laBez2 = new ZephirLabel();
			tbBez2 = new ZephirTextBox();
			cbVorschlagen = new ZephirCheckBox();
			cbVerkaufKonsignation = new ZephirCheckBox();
			cbEinkaufKonsignation = new ZephirCheckBox();
			lvKatalog = new ZephirListView();
			chKunde = new ColumnHeader();
			chArtikel = new ColumnHeader();
			chNummer = new ColumnHeader();
			chBez1 = new ColumnHeader();
			chBez2 = new ColumnHeader();
			SuspendLayout();
			pnMaske.Dock = DockStyle.Top;
			pnMaske.Height = 130;
			laKunde.SetBounds(8, 8, 110, 22);
			ucKunde.SetBounds(120, 8, 260, 22);
			laNummer.SetBounds(400, 8, 110, 22);
			tbNummer.SetBounds(512, 8, 260, 22);
			laArtikel.SetBounds(8, 38, 110, 22);
			ucArtikel.SetBounds(120, 38, 260, 22);
			laBez1.SetBounds(400, 38, 110, 22);
			tbBez1.SetBounds(512, 38, 260, 22);
			cbVorschlagen.SetBounds(120, 68, 260, 22);
			laBez2.SetBounds(400, 68, 110, 22);
			tbBez2.SetBounds(512, 68, 260, 22);
			cbVerkaufKonsignation.SetBounds(120, 98, 260, 22);
			cbEinkaufKonsignation.SetBounds(512, 98, 260, 22);
			pnMaske.Controls.AddRange(new Control[] { laKunde, ucKunde, laNummer, tbNummer, laArtikel, ucArtikel, laBez1, tbBez1,
				cbVorschlagen, laBez2, tbBez2, cbVerkaufKonsignation, cbEinkaufKonsignation });
			laKunde.Text = "Kunde";
			laArtikel.Text = "Artikel";
			laNummer.Text = "Kunden-Artikelnr.";
			laBez1.Text = "Bezeichnung 1";
			laBez2.Text = "Bezeichnung 2";
			cbVorschlagen.Text = "in Belegen vorschlagen";
			cbVerkaufKonsignation.Text = "Verkauf-Konsignation";
			cbEinkaufKonsignation.Text = "Einkauf-Konsignation";
			ucKunde.Name = "ucKunde";
			ucArtikel.Name = "ucArtikel";
			tbNummer.Name = "tbNummer";
			tbBez1.Name = "tbBez1";
			tbBez2.Name = "tbBez2";
			cbVorschlagen.Name = "cbVorschlagen";
			cbVerkaufKonsignation.Name = "cbVerkaufKonsignation";
			cbEinkaufKonsignation.Name = "cbEinkaufKonsignation";
			chKunde.Text = "Kunde";
			chKunde.Width = 180;
			chArtikel.Text = "Artikel";
			chArtikel.Width = 120;
			chNummer.Text = "Kunden-Artikelnr.";
			chNummer.Width = 120;
			chBez1.Text = "Bezeichnung 1";
			chBez1.Width = 200;
			chBez2.Text = "Bezeichnung 2";
			chBez2.Width = 160;
			lvKatalog.Columns.AddRange(new ColumnHeader[] { chKunde, chArtikel, chNummer, chBez1, chBez2 });
			lvKatalog.Dock = DockStyle.Fill;
			lvKatalog.FullRowSelect = true;
			lvKatalog.MultiSelect = false;
			lvKatalog.View = View.Details;
			lvKatalog.Name = "lvKatalog";
			lvKatalog.SelectedIndexChanged += lvKatalog_SelectedIndexChanged;
			lvKatalog.ItemActivate += lvKatalog_ItemActivate;
			Controls.Add(pnMaske);
			pnMaske.BringToFront();
			Controls.Add(lvKatalog);
			lvKatalog.BringToFront();
			ClientSize = new System.Drawing.Size(800, 480);
			Name = "KundenkatalogFormular";
			Text = "Kundenkatalog";
			ResumeLayout(false);
		}
	}
}
