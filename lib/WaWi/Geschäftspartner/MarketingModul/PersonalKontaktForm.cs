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
	/// Personal > Kontakte: die Kontakte mit Mitarbeitern und Bewerbern (Tabelle kontakte, eTeilnehmerTyp
	/// PersonalBewerber): links die Suche (KontaktSuchPanel), rechts Datum, Kontaktart, Mitarbeiter, Betreff und
	/// Bemerkungen des gewählten Kontakts; gespeichert über die Datenklasse Kontakt, wie KontaktForm es tut.
	/// </summary>
	public class PersonalKontaktForm : ZephirBaseForm2
	{
		private KontaktSuchPanel suchPanel;
		private TabControl tabControl;
		private TabPage tpAllgemein;
		private ZephirDatePicker dateDatum;
		private ZephirTextBox tbKontaktart, tbBetreff, tbBemerkungen;
		private PersonalModul.PersonalPicker ucMitarbeiter;
		private Kontakt aktKontakt;

		public PersonalKontaktForm(User User)
			: base(User, LizenzTyp.PERSONAL_BASIS, "70")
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
			tbKontaktart = Feld(tpAllgemein, "Kontaktart", 1, new ZephirTextBox());
			ucMitarbeiter = Feld(tpAllgemein, "Mitarbeiter", 2, new PersonalModul.PersonalPicker());
			ucMitarbeiter.BewerberAusblenden = false;
			tbBetreff = Feld(tpAllgemein, "Betreff", 3, new ZephirTextBox());
			tbBemerkungen = new ZephirTextBox();
			tbBemerkungen.Multiline = true;
			tbBemerkungen.Height = 120;
			Feld(tpAllgemein, "Bemerkungen", 4, tbBemerkungen);
			tabControl.TabPages.Add(tpAllgemein);
			suchPanel.Dock = DockStyle.Left;
			suchPanel.Width = 520;
			tabControl.Dock = DockStyle.Fill;
			Controls.Add(tabControl);
			Controls.Add(suchPanel);
			Text = Sprachtools.Translate("Kontakte (Personal)");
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

		protected override void MaskenLaden()
		{
			if (aktKontakt == null)
				return;
			dateDatum.ZephirValue = aktKontakt.Date;
			tbKontaktart.Text = aktKontakt.Kontaktart;
			ucMitarbeiter.PersID = aktKontakt.TeilnehmerTyp == TeilnehmerTyp.PersonalBewerber ? aktKontakt.TeilnehmerID : 0;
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
			aktKontakt.Kontaktart = tbKontaktart.Text.Trim();
			aktKontakt.Betreff = tbBetreff.Text;
			aktKontakt.Bemerkungen = tbBemerkungen.Text;
			aktKontakt.Bemerkungen_change = true;
			int persID = ucMitarbeiter.PersID;
			aktKontakt.TeilnehmerTyp = persID != 0 ? TeilnehmerTyp.PersonalBewerber : TeilnehmerTyp.Kein;
			aktKontakt.TeilnehmerID = persID;
			aktKontakt.Firma = persID != 0 ? ucMitarbeiter.VollerName : "";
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
