using System;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary.Base;
using MarketingModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Geschäftspartner.MarketingModul
{
	/// <summary>
	/// Kontakte des Marketings (Tabelle kontakte): links die Suche (KontaktSuchPanel), rechts Datum, Uhrzeit, Dauer,
	/// Kontaktart, Geschäftspartner (Kunde oder Lieferant, der Kontakt behält dessen Typ), Ansprechpartner, Betreff und
	/// Bemerkungen des gewählten Kontakts.
	/// </summary>
	public class KontaktForm : ZephirBaseForm2
	{
		private KontaktSuchPanel suchPanel;
		private TabControl tabControl;
		private TabPage tpAllgemein;
		private ZephirDatePicker dateDatum;
		private ZephirTextBox tbKontaktart, tbBetreff, tbBemerkungen, tbUhrzeit, tbDauer;
		private ZephirComboBox cobTeilnehmer;
		private GeschäftspartnerPicker ucGeschäftspartner;
		private Ansprechpartner.AnsprechpartnerPicker ucAnsprechpartner;
		private Kontakt aktKontakt;

		public KontaktForm(User User)
			: base(User, LizenzTyp.WaWi_Marketing, "70")
		{
			this.user = User;
			InitializeComponent();
			suchPanel.MarketingModellListView.SelectedIndexChanged += MarketingModellListView_SelectedIndexChanged;
			InitZephirBaseClass(suchPanel, tabControl, false);
			Editiermodus(false);
			suchPanel.SucheBeginnen();
		}

		protected override IDatensatz Datensatz => aktKontakt;

		/// <summary>Der Kontakt, den die Maske zeigt.</summary>
		public Kontakt GewählterKontakt => aktKontakt;

		private static T Feld<T>(Control Container, string Beschriftung, int Zeile, T Feld) where T : Control
		{
			Label la = new Label();
			la.Text = Sprachtools.Translate(Beschriftung);
			la.SetBounds(8, 12 + Zeile * 26, 100, 20);
			Feld.SetBounds(112, 10 + Zeile * 26, 300, Feld.Height);
			Container.Controls.Add(la);
			Container.Controls.Add(Feld);
			return Feld;
		}

		private void InitializeComponent()
		{
			suchPanel = new KontaktSuchPanel();
			tabControl = new TabControl();
			tpAllgemein = new TabPage(Sprachtools.Translate("Kontakt"));
			dateDatum = Feld(tpAllgemein, "Datum", 0, new ZephirDatePicker());
			tbUhrzeit = Feld(tpAllgemein, "Uhrzeit", 1, new ZephirTextBox());
			tbDauer = Feld(tpAllgemein, "Dauer", 2, new ZephirTextBox());
			tbKontaktart = Feld(tpAllgemein, "Kontaktart", 3, new ZephirTextBox());
			cobTeilnehmer = Feld(tpAllgemein, "Teilnehmer", 4, new ZephirComboBox());
			cobTeilnehmer.DropDownStyle = ComboBoxStyle.DropDownList;
			cobTeilnehmer.Items.AddRange(new object[] { TeilnehmerTyp.KundeInteressent, TeilnehmerTyp.LieferantHersteller });
			cobTeilnehmer.SelectedIndex = 0;
			cobTeilnehmer.SelectedIndexChanged += cobTeilnehmer_SelectedIndexChanged;
			ucGeschäftspartner = Feld(tpAllgemein, "Geschäftspartner", 5, new GeschäftspartnerPicker());
			ucGeschäftspartner.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Kunde;
			ucGeschäftspartner.AuswahlGeändert += (o, e) => ucAnsprechpartner.Firma = ucGeschäftspartner.Geschäftspartner;
			ucAnsprechpartner = Feld(tpAllgemein, "Ansprechpartner", 6, new Ansprechpartner.AnsprechpartnerPicker());
			tbBetreff = Feld(tpAllgemein, "Betreff", 7, new ZephirTextBox());
			tbBemerkungen = new ZephirTextBox();
			tbBemerkungen.Multiline = true;
			tbBemerkungen.Height = 120;
			Feld(tpAllgemein, "Bemerkungen", 8, tbBemerkungen);
			tabControl.TabPages.Add(tpAllgemein);
			suchPanel.Dock = DockStyle.Left;
			suchPanel.Width = 520;
			tabControl.Dock = DockStyle.Fill;
			Controls.Add(tabControl);
			Controls.Add(suchPanel);
			Text = Sprachtools.Translate("Kontakte");
			ClientSize = new System.Drawing.Size(960, 460);
		}

		private void MarketingModellListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus || suchPanel.MarketingModellListView.SelectedIndices.Count == 0)
				return;
			aktKontakt = new Kontakt(user, (int)suchPanel.MarketingModellListView.Items[suchPanel.MarketingModellListView.SelectedIndices[0]].Tag);
			MaskenLaden();
			UpdateButtons();
		}

		/// <summary>Der Picker sucht Kunden oder Lieferanten, wie der Teilnehmertyp sagt.</summary>
		private void cobTeilnehmer_SelectedIndexChanged(object sender, EventArgs e)
		{
			FiBuModul.Base.GeschäftspartnerTyp typ = cobTeilnehmer.SelectedItem == TeilnehmerTyp.LieferantHersteller ? FiBuModul.Base.GeschäftspartnerTyp.Lieferant : FiBuModul.Base.GeschäftspartnerTyp.Kunde;
			if (ucGeschäftspartner.GeschäftspartnerTyp == typ)
				return;
			ucGeschäftspartner.GeschäftspartnerTyp = typ;
			ucGeschäftspartner.Geschäftspartner = null;
		}

		protected override void MaskenLaden()
		{
			if (aktKontakt == null)
				return;
			dateDatum.ZephirValue = aktKontakt.Date;
			tbUhrzeit.Text = aktKontakt.Uhrzeit;
			tbDauer.Text = aktKontakt.Dauer;
			tbKontaktart.Text = aktKontakt.Kontaktart;
			cobTeilnehmer.SelectedItem = aktKontakt.TeilnehmerTyp == TeilnehmerTyp.LieferantHersteller ? TeilnehmerTyp.LieferantHersteller : TeilnehmerTyp.KundeInteressent;
			ucGeschäftspartner.Geschäftspartner = aktKontakt.Geschäftspartner;
			ucAnsprechpartner.Firma = aktKontakt.Geschäftspartner;
			ucAnsprechpartner.Ansprechpartner = aktKontakt.Ansprechpartner;
			tbBetreff.Text = aktKontakt.Betreff;
			tbBemerkungen.Text = aktKontakt.Bemerkungen;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			aktKontakt = new Kontakt(user);
			aktKontakt.Kontaktart = "";
			aktKontakt.Betreff = "";
			aktKontakt.Bemerkungen = "";
			MaskenLaden();
			base.Neu();
			tbKontaktart.Focus();
		}

		protected override void Bearbeiten()
		{
			if (aktKontakt == null)
				return;
			base.Bearbeiten();
		}

		protected override bool Speichern()
		{
			aktKontakt.Date = dateDatum.ZephirValue ?? aktKontakt.Date;
			try
			{
				aktKontakt.Uhrzeit = tbUhrzeit.Text.Trim().Length > 0 ? tbUhrzeit.Text.Trim() : "00:00";
			}
			catch (FormatException)
			{
				MessageBox.Show(this, Sprachtools.Translate("Die Uhrzeit ist ungültig."), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			aktKontakt.Dauer = tbDauer.Text.Trim().Length > 0 ? tbDauer.Text.Trim() : "00:00";
			aktKontakt.Kontaktart = tbKontaktart.Text.Trim();
			aktKontakt.Betreff = tbBetreff.Text;
			aktKontakt.Bemerkungen = tbBemerkungen.Text;
			aktKontakt.Bemerkungen_change = true;
			Geschäftspartner partner = ucGeschäftspartner.Geschäftspartner;
			// Der Kontakt behält den Typ seines Geschäftspartners (Kunde oder Lieferant).
			aktKontakt.TeilnehmerTyp = partner == null ? TeilnehmerTyp.Kein
				: partner.Typ == FiBuModul.Base.GeschäftspartnerTyp.Lieferant ? TeilnehmerTyp.LieferantHersteller : TeilnehmerTyp.KundeInteressent;
			Ansprechpartner.Ansprechpartner ansp = partner != null ? ucAnsprechpartner.Ansprechpartner : null;
			aktKontakt.Ansprechpartner = ansp;
			aktKontakt.AnsprechpartnerName = ansp != null ? (ansp.Vorname + " " + ansp.Nachname).Trim() : "";
			aktKontakt.TeilnehmerID = partner != null ? partner.ID : 0;
			aktKontakt.Firma = partner != null ? partner.Firmenname : "";
			try
			{
				aktKontakt.Save();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			suchPanel.SucheBeginnen();
			return true;
		}

		protected override void Verwerfen()
		{
			if (aktKontakt != null)
			{
				bool neu = aktKontakt.IsNew;
				aktKontakt.Reject();
				if (neu)
				{
					aktKontakt = null;
					LeereMaskeLaden(tabControl);
				}
				else
					aktKontakt = new Kontakt(user, aktKontakt.ID);
			}
			base.Verwerfen();
		}

		protected override void Löschen()
		{
			if (aktKontakt == null || MessageBox.Show(this, Sprachtools.Translate("Diesen Kontakt wirklich löschen?"),
				Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			try
			{
				aktKontakt.Delete();
				aktKontakt = null;
				LeereMaskeLaden(tabControl);
				suchPanel.SucheBeginnen();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
			UpdateButtons();
		}
	}
}
