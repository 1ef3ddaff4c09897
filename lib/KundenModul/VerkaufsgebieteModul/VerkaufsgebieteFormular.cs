using System;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace KundenModul.VerkaufsgebieteModul
{
	/// <summary>
	/// Stammdaten der Verkaufsgebiete (Tabelle verkaufsgebiete): links die Suche (VerkaufsgebieteSuchPanel), rechts Nummer,
	/// Bezeichnung und Beschreibung des gewählten Gebiets. Ein neues Gebiet bekommt seine Nummer aus der laufenden Nummer
	/// (Verkaufsgebiete). Im Suchmodus übernimmt "OK" das gewählte Gebiet (<see cref="GewähltesVerkaufsgebiet"/>).
	/// </summary>
	public class VerkaufsgebieteFormular : ZephirBaseForm2
	{
		private VerkaufsgebieteSuchPanel suchPanel;
		private TabControl tabControl;
		private TabPage tpAllgemein, tpKunden;
		private KundenListenAnzeige ucKunden;
		private ZephirTextBox tbNummer, tbBezeichnung, tbBeschreibung;
		private Verkaufsgebiete aktVerkaufsgebiet;

		public VerkaufsgebieteFormular(User User, bool Suche)
			: base(User, LizenzTyp.WaWi, WindowsControlLibrary.Benutzerverwaltung.Rolle.WaWi_Verkauf_Kunden.Code)
		{
			this.user = User;
			InitializeComponent();
			suchPanel.DataBase = User.Datenbankverbindung;
			suchPanel.VerkaufsgebieteListView.SelectedIndexChanged += VerkaufsgebieteListView_SelectedIndexChanged;
			InitZephirBaseClass(suchPanel, tabControl, Suche);
			Editiermodus(false);
			suchPanel.SucheBeginnen();
		}

		protected override IDatensatz Datensatz => aktVerkaufsgebiet;

		/// <summary>Das Gebiet, das die Maske zeigt (im Suchmodus das übernommene).</summary>
		public Verkaufsgebiete GewähltesVerkaufsgebiet => aktVerkaufsgebiet;

		private static ZephirTextBox Feld(Control Container, string Beschriftung, int Zeile, int Höhe)
		{
			Label la = new Label();
			la.Text = Sprachtools.Translate(Beschriftung);
			la.SetBounds(8, 12 + Zeile * 26, 100, 20);
			ZephirTextBox tb = new ZephirTextBox();
			tb.Multiline = Höhe > 20;
			tb.SetBounds(112, 10 + Zeile * 26, 300, Höhe);
			Container.Controls.Add(la);
			Container.Controls.Add(tb);
			return tb;
		}

		private void InitializeComponent()
		{
			suchPanel = new VerkaufsgebieteSuchPanel();
			tabControl = new TabControl();
			tpAllgemein = new TabPage(Sprachtools.Translate("Verkaufsgebiet"));
			tbNummer = Feld(tpAllgemein, "Nummer", 0, 20);
			tbBezeichnung = Feld(tpAllgemein, "Bezeichnung", 1, 20);
			tbBeschreibung = Feld(tpAllgemein, "Beschreibung", 2, 120);
			tabControl.TabPages.Add(tpAllgemein);
			// die Kunden des Gebiets, hinzugefügt (Kundenauswahl) und entfernt über ihre Liste
			tpKunden = new TabPage(Sprachtools.Translate("Kunden"));
			ucKunden = new KundenListenAnzeige();
			ucKunden.Dock = DockStyle.Fill;
			tpKunden.Controls.Add(ucKunden);
			tabControl.TabPages.Add(tpKunden);
			suchPanel.Dock = DockStyle.Left;
			suchPanel.Width = 420;
			tabControl.Dock = DockStyle.Fill;
			Controls.Add(tabControl);
			Controls.Add(suchPanel);
			Text = Sprachtools.Translate("Verkaufsgebiete");
			ClientSize = new System.Drawing.Size(860, 420);
		}

		private void VerkaufsgebieteListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus || suchPanel.VerkaufsgebieteListView.SelectedItems.Count == 0)
				return;
			aktVerkaufsgebiet = new Verkaufsgebiete(user, (int)suchPanel.VerkaufsgebieteListView.SelectedItems[0].Tag);
			MaskenLaden();
			UpdateButtons();
		}

		protected override void MaskenLaden()
		{
			if (aktVerkaufsgebiet == null)
				return;
			tbNummer.Text = aktVerkaufsgebiet.Nummer;
			tbBezeichnung.Text = aktVerkaufsgebiet.Bezeichnung;
			tbBeschreibung.Text = aktVerkaufsgebiet.Beschreibung;
			ucKunden.User = user;
			ucKunden.ID = aktVerkaufsgebiet.ID;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			aktVerkaufsgebiet = new Verkaufsgebiete(user);
			aktVerkaufsgebiet.Bezeichnung = "";
			aktVerkaufsgebiet.Beschreibung = "";
			MaskenLaden();
			base.Neu();
			tbBezeichnung.Focus();
		}

		protected override void Bearbeiten()
		{
			if (aktVerkaufsgebiet == null)
				return;
			base.Bearbeiten();
		}

		protected override bool Speichern()
		{
			if (tbNummer.Text.Trim() == "" || tbBezeichnung.Text.Trim() == "")
			{
				MessageBox.Show(this, Sprachtools.Translate("Nummer und Bezeichnung dürfen nicht leer sein."), Text,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			aktVerkaufsgebiet.Nummer = tbNummer.Text.Trim();
			aktVerkaufsgebiet.Bezeichnung = tbBezeichnung.Text;
			aktVerkaufsgebiet.Beschreibung = tbBeschreibung.Text;
			try
			{
				aktVerkaufsgebiet.Save();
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
			if (aktVerkaufsgebiet != null)
			{
				if (aktVerkaufsgebiet.IsNew)
				{
					aktVerkaufsgebiet.Reject();
					aktVerkaufsgebiet = null;
					LeereMaskeLaden(tabControl);
				}
				else
					aktVerkaufsgebiet = new Verkaufsgebiete(user, aktVerkaufsgebiet.ID);
			}
			base.Verwerfen();
		}

		protected override void Löschen()
		{
			if (aktVerkaufsgebiet == null || MessageBox.Show(this, Sprachtools.Translate("Dieses Verkaufsgebiet wirklich löschen?"),
				Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			try
			{
				aktVerkaufsgebiet.Delete();
				aktVerkaufsgebiet = null;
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
