using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Berichtsgenerator;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace AktionenModul
{
	/// <summary>
	/// Marketing > Aktionen: die Aktionen (Tabelle aktionen) suchen, anlegen, bearbeiten und löschen; links das
	/// AktionenSuchPanel, rechts Bezeichnung, Aktionsart, ob die Ansprechpartner angeschrieben werden, Vorlage, Bericht
	/// (Empfänger aus einer Benutzerliste), Kunde, Ansprechpartner und Bemerkungen. Die Seite "Durchführen" schreibt
	/// die Empfänger der gespeicherten Aktion an (Aktion.Durchführen: E-Mail oder Brief mit Betreff, Zeichen, Anhängen
	/// und Nachricht); das braucht das Recht "Ändern" der Maske.
	/// </summary>
	public class AktionenFormular : ZephirBaseForm
	{
		private AktionenSuchPanel ucSuchPanel;
		private ZephirTabControl tcAktion;
		private TabPage tpAllgemein;
		private ZephirTextBox tbBezeichnung;
		private ZephirComboBox cobTyp;
		private ZephirTextBox tbBemerkungen;
		private ZephirCheckBox cbAnsprechpartner;
		private ZephirComboBox cobVorlage;
		private WaWi.Aktionen.BerichtePicker ucBericht;
		private WaWi.Geschäftspartner.KundenPicker ucKunde;
		private WaWi.Geschäftspartner.Ansprechpartner.AnsprechpartnerPicker ucAnsprechpartner;
		private TabPage tpDurchführen;
		private TextBox tbBetreff, tbIhrZeichen, tbUnserZeichen, tbAnhänge, tbNachricht;
		private ZephirButton buDurchführen;

		private Aktion aktAktion;

		public AktionenFormular()
			: base(CallaTia.LizenzTyp.WaWi_Marketing, "1E")
		{
			InitializeComponent();
			InitZephirBaseClass(ucSuchPanel, tcAktion, false);
			ucSuchPanel.AktionenListView.SelectedIndexChanged += AktionenListView_SelectedIndexChanged;
			ucKunde.AuswahlGeändert += (s, e) => ucAnsprechpartner.Firma = ucKunde.Kunde;
			buDurchführen.Click += (s, e) => Durchführen();
			LeereMaskeLaden(tcAktion);
			Editiermodus(false);
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new AktionenSuchPanel();
			tcAktion = new ZephirTabControl();
			tpAllgemein = new TabPage(Sprachtools.Translate("Aktion"));
			tbBezeichnung = new ZephirTextBox();
			cobTyp = new ZephirComboBox();
			tbBemerkungen = new ZephirTextBox();
			cbAnsprechpartner = new ZephirCheckBox();
			cobVorlage = new ZephirComboBox();
			ucBericht = new WaWi.Aktionen.BerichtePicker();
			ucKunde = new WaWi.Geschäftspartner.KundenPicker();
			ucAnsprechpartner = new WaWi.Geschäftspartner.Ansprechpartner.AnsprechpartnerPicker();
			tpDurchführen = new TabPage(Sprachtools.Translate("Durchführen"));
			buDurchführen = new ZephirButton();

			ucSuchPanel.Dock = DockStyle.Left;
			ucSuchPanel.Width = 360;
			ucSuchPanel.AutomatischeSuche = true;
			ucSuchPanel.SucheBeimStart = true;

			Label laBezeichnung = new Label { Text = Sprachtools.Translate("Bezeichnung"), Location = new Point(16, 19), Size = new Size(100, 20) };
			tbBezeichnung.Location = new Point(120, 16);
			tbBezeichnung.Size = new Size(300, 23);
			Label laTyp = new Label { Text = Sprachtools.Translate("Aktionsart"), Location = new Point(16, 51), Size = new Size(100, 20) };
			cobTyp.DropDownStyle = ComboBoxStyle.DropDownList;
			cobTyp.Items.AddRange(AktionsTyp.GetValues());
			cobTyp.Location = new Point(120, 48);
			cobTyp.Size = new Size(160, 23);
			cbAnsprechpartner.Text = Sprachtools.Translate("an die Ansprechpartner");
			cbAnsprechpartner.Location = new Point(120, 80);
			cbAnsprechpartner.Size = new Size(300, 20);
			Label laVorlage = new Label { Text = Sprachtools.Translate("Vorlage"), Location = new Point(16, 115), Size = new Size(100, 20) };
			cobVorlage.DropDownStyle = ComboBoxStyle.DropDownList;
			cobVorlage.Location = new Point(120, 112);
			cobVorlage.Size = new Size(300, 23);
			cobVorlage.Laden("aName", "VorlageID", "vorlagen");
			Label laBericht = new Label { Text = Sprachtools.Translate("Bericht"), Location = new Point(16, 147), Size = new Size(100, 20) };
			ucBericht.Location = new Point(120, 144);
			ucBericht.Size = new Size(372, 21);
			ucBericht.Modul = Modul.Geschäftspartner;
			Label laKunde = new Label { Text = Sprachtools.Translate("Kunde"), Location = new Point(16, 179), Size = new Size(100, 20) };
			ucKunde.Location = new Point(120, 176);
			ucKunde.Size = new Size(380, 21);
			Label laAnsp = new Label { Text = Sprachtools.Translate("Ansprechpartner"), Location = new Point(16, 211), Size = new Size(100, 20) };
			ucAnsprechpartner.Location = new Point(120, 208);
			ucAnsprechpartner.Size = new Size(380, 21);
			Label laBemerkungen = new Label { Text = Sprachtools.Translate("Bemerkungen"), Location = new Point(16, 240), Size = new Size(100, 20) };
			tbBemerkungen.Multiline = true;
			tbBemerkungen.Location = new Point(120, 240);
			tbBemerkungen.Size = new Size(300, 100);
			tpAllgemein.Controls.AddRange(new Control[] { laBezeichnung, tbBezeichnung, laTyp, cobTyp, cbAnsprechpartner, laVorlage, cobVorlage,
				laBericht, ucBericht, laKunde, ucKunde, laAnsp, ucAnsprechpartner, laBemerkungen, tbBemerkungen });

			// Die Angaben zum Durchführen gehören nicht zur Aktion: einfache Textfelder, die der Editiermodus nicht sperrt.
			tbBetreff = DurchführenFeld("Betreff", 16, 20);
			tbIhrZeichen = DurchführenFeld("Ihr Zeichen", 48, 20);
			tbUnserZeichen = DurchführenFeld("Unser Zeichen", 80, 20);
			tbAnhänge = DurchführenFeld("Anhänge", 112, 20);
			tbNachricht = DurchführenFeld("Nachricht", 144, 120);
			tbNachricht.Multiline = true;
			buDurchführen.Text = Sprachtools.Translate("Durchführen");
			buDurchführen.Location = new Point(120, 272);
			buDurchführen.Size = new Size(120, 25);
			tpDurchführen.Controls.Add(buDurchführen);

			tcAktion.Dock = DockStyle.Fill;
			tcAktion.TabPages.Add(tpAllgemein);
			tcAktion.TabPages.Add(tpDurchführen);

			Text = Sprachtools.Translate("Aktionen");
			ClientSize = new Size(900, 460);
			Controls.Add(tcAktion);
			Controls.Add(ucSuchPanel);
			tcAktion.BringToFront();
		}

		private TextBox DurchführenFeld(string text, int y, int höhe)
		{
			TextBox tb = new TextBox { Location = new Point(120, y), Size = new Size(400, höhe) };
			tpDurchführen.Controls.Add(new Label { Text = Sprachtools.Translate(text), Location = new Point(16, y + 3), Size = new Size(100, 20) });
			tpDurchführen.Controls.Add(tb);
			return tb;
		}

		protected override IDatensatz Datensatz => aktAktion;

		/// <summary>Durchführen geht nur mit einer gespeicherten Aktion außerhalb der Bearbeitung und dem Recht "Ändern".</summary>
		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			if (buDurchführen != null)
				buDurchführen.Enabled = !editiermodus && aktAktion != null && !aktAktion.IsNew && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Edit);
		}

		/// <summary>
		/// Schreibt die Empfänger der Aktion an (Bericht, Kunde oder Ansprechpartner; mit "an die Ansprechpartner" deren
		/// Ansprechpartner mit Post): per E-Mail oder als Brief aus der Vorlage.
		/// </summary>
		private void Durchführen()
		{
			if (aktAktion == null)
				return;
			try
			{
				aktAktion.Durchführen(aktAktion.Bericht, aktAktion.Kunde, aktAktion.AnspPartner, aktAktion.Aktionstyp, aktAktion.Vorlage,
					tbBetreff.Text, tbIhrZeichen.Text, tbUnserZeichen.Text, tbAnhänge.Text, tbNachricht.Text, aktAktion.BAnsprechpartner);
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView => ucSuchPanel.AktionenListView;

		private void AktionenListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading || ucSuchPanel.AktionenListView.SelectedItems.Count == 0)
				return;
			if (editiermodus && !Speicherabfrage())
				return;
			try
			{
				aktAktion = new Aktion(Modul.Geschäftspartner, (int)ucSuchPanel.AktionenListView.SelectedItems[0].Tag);
			}
			catch (ApplicationException ex)
			{
				aktAktion = null;
				ZephirEvents.Notification(ex);
			}
			MaskenLaden();
			UpdateButtons();
		}

		/// <summary>Zeigt die gewählte Aktion; ohne Aktion bleibt die Maske leer.</summary>
		protected override void MaskenLaden()
		{
			isLoading = true;
			try
			{
				if (aktAktion == null)
				{
					LeereMaskeLaden(tcAktion);
					return;
				}
				tbBezeichnung.Text = aktAktion.Bezeichnung;
				cobTyp.SelectedItem = aktAktion.Aktionstyp;
				cbAnsprechpartner.Checked = aktAktion.BAnsprechpartner;
				cobVorlage.SelectedID = aktAktion.Vorlage != null ? aktAktion.Vorlage.ID : 0;
				ucBericht.Bericht = aktAktion.Bericht;
				ucKunde.KundenID = aktAktion.Kunde != null ? aktAktion.Kunde.ID : -1;
				ucAnsprechpartner.Firma = ucKunde.Kunde;
				ucAnsprechpartner.Ansprechpartner = aktAktion.AnspPartner;
				tbBemerkungen.Text = aktAktion.Bemerkungen;
			}
			finally
			{
				isLoading = false;
			}
		}

		protected override void Neu()
		{
			aktAktion = new Aktion(Modul.Geschäftspartner);
			aktAktion.Aktionstyp = AktionsTyp.EMail;
			MaskenLaden();
			Editiermodus(true);
			tbBezeichnung.Focus();
		}

		protected override void Bearbeiten()
		{
			if (aktAktion == null)
				return;
			aktAktion.QueryEditmode();
			MaskenLaden();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			if (aktAktion == null)
				return false;
			if (tbBezeichnung.Text.Trim().Length == 0)
			{
				MessageBox.Show(Sprachtools.Translate("Bitte geben Sie eine Bezeichnung ein."), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			try
			{
				aktAktion.Bezeichnung = tbBezeichnung.Text;
				aktAktion.Aktionstyp = cobTyp.SelectedItem as AktionsTyp;
				aktAktion.BAnsprechpartner = cbAnsprechpartner.Checked;
				aktAktion.Bemerkungen = tbBemerkungen.Text;
				aktAktion.Vorlage = cobVorlage.SelectedID > 0 ? new WaWi.Postbuch.Vorlage(WindowsControlLibrary.Benutzerverwaltung.User.Current, cobVorlage.SelectedID) : null;
				aktAktion.Bericht = ucBericht.Bericht;
				aktAktion.Kunde = ucKunde.Kunde;
				aktAktion.AnspPartner = ucAnsprechpartner.Ansprechpartner;
				aktAktion.Save();
				aktAktion.LeaveEditmode();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Speichern"));
				return false;
			}
			isLoading = true;
			try
			{
				ucSuchPanel.SucheBeginnen();
			}
			finally
			{
				isLoading = false;
			}
			return true;
		}

		protected override void Verwerfen()
		{
			if (aktAktion == null)
				return;
			bool neu = aktAktion.IsNew;
			aktAktion.Reject();
			aktAktion = neu ? null : new Aktion(Modul.Geschäftspartner, aktAktion.ID);
			MaskenLaden();
		}

		protected override void Löschen()
		{
			if (aktAktion == null)
				return;
			if (MessageBox.Show(Sprachtools.Translate("Möchten Sie diese Aktion wirklich löschen?"), Sprachtools.Translate("Achtung"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			try
			{
				aktAktion.Delete();
				aktAktion = null;
				ucSuchPanel.SucheBeginnen();
				MaskenLaden();
				UpdateButtons();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
			}
		}
	}
}
