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
	/// AktionenSuchPanel, rechts Bezeichnung, Aktionsart, Bemerkungen und ob die Ansprechpartner angeschrieben werden.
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

		private Aktion aktAktion;

		public AktionenFormular()
			: base(CallaTia.LizenzTyp.WaWi_Marketing, "1E")
		{
			InitializeComponent();
			InitZephirBaseClass(ucSuchPanel, tcAktion, false);
			ucSuchPanel.AktionenListView.SelectedIndexChanged += AktionenListView_SelectedIndexChanged;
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
			Label laBemerkungen = new Label { Text = Sprachtools.Translate("Bemerkungen"), Location = new Point(16, 112), Size = new Size(100, 20) };
			tbBemerkungen.Multiline = true;
			tbBemerkungen.Location = new Point(120, 112);
			tbBemerkungen.Size = new Size(300, 120);
			tpAllgemein.Controls.AddRange(new Control[] { laBezeichnung, tbBezeichnung, laTyp, cobTyp, cbAnsprechpartner, laBemerkungen, tbBemerkungen });

			tcAktion.Dock = DockStyle.Fill;
			tcAktion.TabPages.Add(tpAllgemein);

			Text = Sprachtools.Translate("Aktionen");
			ClientSize = new Size(820, 460);
			Controls.Add(tcAktion);
			Controls.Add(ucSuchPanel);
			tcAktion.BringToFront();
		}

		protected override IDatensatz Datensatz => aktAktion;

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
			if (aktAktion == null || !aktAktion.QueryEditmode())
				return;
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
