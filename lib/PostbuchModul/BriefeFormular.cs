using System;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary.Base;
using WaWi.Postbuch;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PostbuchModul
{
	/// <summary>
	/// Briefdokumente (Tabelle briefdokumente): links die Suche (BriefeSuchPanel), rechts Nummer, Vorlage, Adresstyp und
	/// Empfänger, Betreff und Zeichen des gewählten Briefs. Ein neuer Brief bekommt seine Nummer aus der laufenden Nummer
	/// (Briefdokument); "Dokument erstellen" macht aus Vorlage und Empfänger das Dokument des Briefs
	/// (Briefdokument.ErstelleBriefdokumentInWord), abgelegt beim Posteintrag des Briefs.
	/// </summary>
	public class BriefeFormular : ZephirBaseForm2
	{
		private BriefeSuchPanel suchPanel;
		private TabControl tabControl;
		private TabPage tpAllgemein;
		private ZephirTextBox tbNummer, tbBetreff, tbIhrZeichen, tbUnserZeichen;
		private ZephirComboBox cobVorlage, cobAdresstyp, cobEmpfänger;
		private Button btDokument;
		private Briefdokument aktBrief;

		public BriefeFormular(User User)
			: base(User, LizenzTyp.Professional, "70")
		{
			this.user = User;
			InitializeComponent();
			suchPanel.User = User;
			suchPanel.BriefeListView.SelectedIndexChanged += BriefeListView_SelectedIndexChanged;
			InitZephirBaseClass(suchPanel, tabControl, false);
			Editiermodus(false);
			suchPanel.SucheBeginnen();
		}

		protected override IDatensatz Datensatz => aktBrief;

		/// <summary>Der Brief, den die Maske zeigt.</summary>
		public Briefdokument GewählterBrief => aktBrief;

		private static ZephirTextBox Feld(Control Container, string Beschriftung, int Zeile)
		{
			Label la = new Label();
			la.Text = Sprachtools.Translate(Beschriftung);
			la.SetBounds(8, 12 + Zeile * 26, 100, 20);
			ZephirTextBox tb = new ZephirTextBox();
			tb.SetBounds(112, 10 + Zeile * 26, 300, 20);
			Container.Controls.Add(la);
			Container.Controls.Add(tb);
			return tb;
		}

		private static ZephirComboBox Auswahl(Control Container, string Beschriftung, int Zeile)
		{
			ZephirComboBox cob = new ZephirComboBox();
			cob.DropDownStyle = ComboBoxStyle.DropDownList;
			ZephirTextBox tb = Feld(Container, Beschriftung, Zeile);
			cob.Bounds = tb.Bounds;
			Container.Controls.Remove(tb);
			Container.Controls.Add(cob);
			return cob;
		}

		private void InitializeComponent()
		{
			suchPanel = new BriefeSuchPanel();
			tabControl = new TabControl();
			tpAllgemein = new TabPage(Sprachtools.Translate("Brief"));
			tbNummer = Feld(tpAllgemein, "Nummer", 0);
			tbNummer.ReadOnly = true;
			cobVorlage = Auswahl(tpAllgemein, "Vorlage", 1);
			cobVorlage.Laden("aName", "VorlageID", "vorlagen");
			cobAdresstyp = Auswahl(tpAllgemein, "Adresstyp", 2);
			cobAdresstyp.Items.AddRange(PostAdresstyp.GetValues());
			cobAdresstyp.SelectedIndexChanged += cobAdresstyp_SelectedIndexChanged;
			cobEmpfänger = Auswahl(tpAllgemein, "Empfänger", 3);
			tbBetreff = Feld(tpAllgemein, "Betreff", 4);
			tbIhrZeichen = Feld(tpAllgemein, "Ihr Zeichen", 5);
			tbUnserZeichen = Feld(tpAllgemein, "Unser Zeichen", 6);
			btDokument = new Button();
			btDokument.Text = Sprachtools.Translate("Dokument erstellen");
			btDokument.SetBounds(112, 10 + 7 * 26, 150, 24);
			btDokument.Click += btDokument_Click;
			tpAllgemein.Controls.Add(btDokument);
			tabControl.TabPages.Add(tpAllgemein);
			suchPanel.Dock = DockStyle.Left;
			suchPanel.Width = 520;
			tabControl.Dock = DockStyle.Fill;
			Controls.Add(tabControl);
			Controls.Add(suchPanel);
			Text = Sprachtools.Translate("Briefdokumente");
			ClientSize = new System.Drawing.Size(960, 420);
		}

		private void BriefeListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus || suchPanel.BriefeListView.SelectedItems.Count == 0)
				return;
			aktBrief = new Briefdokument(user, (int)suchPanel.BriefeListView.SelectedItems[0].Tag);
			MaskenLaden();
			UpdateButtons();
		}

		protected override void MaskenLaden()
		{
			if (aktBrief == null)
				return;
			tbNummer.Text = aktBrief.Briefnummer;
			cobVorlage.SelectedID = aktBrief.VorlageID;
			cobAdresstyp.SelectedItem = aktBrief.Adresstyp;
			cobEmpfänger.SelectedID = aktBrief.EmpfängerID;
			tbBetreff.Text = aktBrief.Betreff;
			tbIhrZeichen.Text = aktBrief.IhrZeichen;
			tbUnserZeichen.Text = aktBrief.UnserZeichen;
		}

		/// <summary>Die Empfänger des gewählten Adresstyps: Kunden und Lieferanten aus kunden, Personal, Leiharbeiter,
		/// sonst die Ansprechpartner (bei Sonstige mit dem Namen in der Firmenbezeichnung).</summary>
		private void cobAdresstyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			PostAdresstyp typ = cobAdresstyp.SelectedItem as PostAdresstyp;
			if (typ == PostAdresstyp.KundeInteressent || typ == PostAdresstyp.LieferantHersteller)
				cobEmpfänger.Laden("aFirm1", "KundenID", "kunden");
			else if (typ == PostAdresstyp.Personal)
				cobEmpfänger.Laden("CONCAT(aName, ', ', aVName)", "PersID", "personal");
			else if (typ == PostAdresstyp.Leiharbeiter)
				cobEmpfänger.Laden("CONCAT(aName, ', ', aVName)", "LeihArbID", "leiharbeiter");
			else if (typ == PostAdresstyp.Sonstige)
				cobEmpfänger.Laden("aFirmBez1", "AnspID", "ansprechpartner");
			else
				cobEmpfänger.Laden("CONCAT(aName, ', ', aVName)", "AnspID", "ansprechpartner");
		}

		private void btDokument_Click(object sender, EventArgs e)
		{
			DokumentErstellen(true);
		}

		/// <summary>Macht das Dokument des gezeigten (gespeicherten) Briefs und merkt sich dessen Posteintrag (nur mit dem Recht
		/// zum Bearbeiten, wie Bearbeiten).</summary>
		private string DokumentErstellen(bool Anzeigen)
		{
			if (aktBrief == null || editiermodus || !PermSet.Edit)
				return null;
			try
			{
				string datei = aktBrief.ErstelleBriefdokumentInWord(Anzeigen);
				aktBrief.Save();
				return datei;
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				return null;
			}
			finally
			{
				aktBrief.LeaveEditmode();
			}
		}

		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			// "Dokument erstellen" only where its handler acts: a letter shown outside the edit mode, with PermSet.Edit (as Bearbeiten)
			btDokument.Enabled = aktBrief != null && !editiermodus && PermSet.Edit;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			aktBrief = new Briefdokument(user);
			aktBrief.QueryEditmode();
			MaskenLaden();
			base.Neu();
			tbBetreff.Focus();
		}

		protected override void Bearbeiten()
		{
			if (aktBrief == null)
				return;
			if (!aktBrief.Editiermodus)
				aktBrief.QueryEditmode();
			MaskenLaden();
			base.Bearbeiten();
		}

		protected override bool Speichern()
		{
			aktBrief.VorlageID = cobVorlage.SelectedID;
			aktBrief.Adresstyp = cobAdresstyp.SelectedItem as PostAdresstyp ?? PostAdresstyp.Sonstige;
			aktBrief.EmpfängerID = cobEmpfänger.SelectedID;
			aktBrief.Betreff = tbBetreff.Text;
			aktBrief.IhrZeichen = tbIhrZeichen.Text;
			aktBrief.UnserZeichen = tbUnserZeichen.Text;
			try
			{
				aktBrief.Save();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			suchPanel.SucheBeginnen(aktBrief.ID);
			return true;
		}

		protected override void Verwerfen()
		{
			if (aktBrief != null)
			{
				bool neu = aktBrief.IsNew;
				aktBrief.Reject();
				if (neu)
				{
					aktBrief = null;
					LeereMaskeLaden(tabControl);
				}
				else
					aktBrief = new Briefdokument(user, aktBrief.ID);
			}
			base.Verwerfen();
		}

		protected override void Löschen()
		{
			if (aktBrief == null || MessageBox.Show(this, Sprachtools.Translate("Diesen Brief wirklich löschen?"),
				Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			try
			{
				aktBrief.Delete();
				aktBrief = null;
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
