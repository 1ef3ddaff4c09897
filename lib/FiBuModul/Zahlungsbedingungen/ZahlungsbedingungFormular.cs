using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul.Zahlungsbedingungen
{
	/// <summary>
	/// Die Zahlungsbedingungen (Tabelle zahlungsbedingungen): links die Suche (ZahlungsbedingungSuchPanel),
	/// rechts Nummer, Bezeichnung, Netto- und Skontotage mit Skontosätzen. Als Suchdialog (Suche = true)
	/// gibt Zahlungsbedingung die mit OK gewählte Bedingung zurück.
	/// </summary>
	public class ZahlungsbedingungFormular : ZephirBaseForm2
	{
		private Zahlungsbedingung aktBedingung;
		private bool inserting;

		private ZahlungsbedingungSuchPanel ucSuchPanel;
		private ZephirTabControl tcFormular;
		private TabPage tabBedingung;
		private ZephirTextBox tbMatchcode;
		private ZephirTextBox tbBezeichnung;
		private ZephirTextBox tbBeschreibung;
		private IntegerTextBox tbNettoTage;
		private IntegerTextBox tbSkontoTage;
		private DecimalTextBox tbSkontoSatz;
		private IntegerTextBox tbSkontoTage2;
		private DecimalTextBox tbSkontoSatz2;
		private ZephirCheckBox cbFixeTermine;
		private ZephirCheckBox cbFolgemonat;
		private ZephirCheckBox cbHidden;

		public ZahlungsbedingungFormular(User User)
			: this(User, false, "")
		{
		}

		public ZahlungsbedingungFormular(User User, bool Suche, string Nummer)
			: base(User, CallaTia.LizenzTyp.FiBu, "29")
		{
			this.user = User;
			ucSuchPanel = new ZahlungsbedingungSuchPanel();
			InitializeComponent();

			this.InitZephirBaseClass(this.ucSuchPanel, this.tcFormular, Suche);

			if (User == null)
				return;
			this.dbConn = this.user.Datenbankverbindung;
			ucSuchPanel.User = User;

			if (Suche)
				this.tcFormular.Visible = false;

			ucSuchPanel.ZahlungsbedingungListView.SelectedIndexChanged += ZahlungsbedingungListView_SelectedIndexChanged;
			ucSuchPanel.ZahlungsbedingungListView.ItemActivate += ZahlungsbedingungListView_ItemActivate;
			ucSuchPanel.VorauswahlSetzen(Nummer);
			ucSuchPanel.SucheBeginnen();

			Editiermodus(false);
			UpdateButtons();
		}

		#region Eigenschaften

		protected override IDatensatz Datensatz
		{
			get { return aktBedingung; }
		}

		/// <summary>
		/// Die gewählte Zahlungsbedingung (null: keine).
		/// </summary>
		public Zahlungsbedingung Zahlungsbedingung
		{
			get { return aktBedingung; }
		}

		#endregion

		#region Methoden

		private void BedingungAusgewählt(int ID)
		{
			BearbeitenVerlassen(false);
			aktBedingung = DatensatzToolkit.IsValidID(ID) ? new Zahlungsbedingung(user, ID) : null;
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			if (aktBedingung == null)
			{
				LeereMaskeLaden(this.tcFormular);
				return;
			}
			tbMatchcode.Text = aktBedingung.Matchcode;
			tbBezeichnung.Text = aktBedingung.Bezeichnung_Text;
			tbBeschreibung.Text = aktBedingung.Beschreibung;
			tbNettoTage.Value = aktBedingung.NettoTage;
			tbSkontoTage.Value = aktBedingung.SkontoTage;
			tbSkontoSatz.Value = aktBedingung.SkontoSatz;
			tbSkontoTage2.Value = aktBedingung.SkontoTage2;
			tbSkontoSatz2.Value = aktBedingung.SkontoSatz2;
			cbFixeTermine.Checked = aktBedingung.FixeTermine;
			cbFolgemonat.Checked = aktBedingung.Folgemonat;
			cbHidden.Checked = aktBedingung.Hidden;
		}

		/// <summary>
		/// Überträgt die Felder der Maske in die Zahlungsbedingung.
		/// </summary>
		private void DatenÜbernehmenInBedingung()
		{
			aktBedingung.Matchcode = tbMatchcode.Text;
			aktBedingung.Bezeichnung_Text = tbBezeichnung.Text;
			aktBedingung.Beschreibung = tbBeschreibung.Text;
			aktBedingung.NettoTage = tbNettoTage.Value;
			aktBedingung.SkontoTage = tbSkontoTage.Value;
			aktBedingung.SkontoSatz = tbSkontoSatz.Value;
			aktBedingung.SkontoTage2 = tbSkontoTage2.Value;
			aktBedingung.SkontoSatz2 = tbSkontoSatz2.Value;
			aktBedingung.FixeTermine = cbFixeTermine.Checked;
			aktBedingung.Folgemonat = cbFolgemonat.Checked;
		}

		protected override void Neu()
		{
			if (!tsNeu.Enabled || !Speicherabfrage())
				return;
			try
			{
				BearbeitenVerlassen(true);
				aktBedingung = new Zahlungsbedingung(user);
				inserting = true;
				ucSuchPanel.ZahlungsbedingungListView.InsertNewItem(aktBedingung.ID);
				inserting = false;
				MaskenLaden();
				Editiermodus(true);
				tbBezeichnung.Focus();
			}
			catch (ApplicationException ex)
			{
				inserting = false;
				ZephirEvents.Notification(ex);
			}
		}

		protected override void Bearbeiten()
		{
			if (aktBedingung == null)
				return;
			try
			{
				if (aktBedingung.QueryEditmode())
					MaskenLaden();
				Editiermodus(true);
				tbBezeichnung.Focus();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override bool Speichern()
		{
			if (aktBedingung == null || !tsSpeichern.Enabled || !this.ValidateAllControls(this))
				return false;
			try
			{
				DatenÜbernehmenInBedingung();
				aktBedingung.Save();
				ucSuchPanel.UpdateListViewItem(aktBedingung);
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			finally
			{
				aktBedingung.LeaveEditmode();
			}
			return true;
		}

		protected override void Verwerfen()
		{
			if (aktBedingung == null || !tsVerwerfen.Enabled)
				return;
			try
			{
				BearbeitenVerlassen(true);
				bool neu = aktBedingung.IsNew;
				aktBedingung.Reject();
				if (neu)
				{
					ucSuchPanel.ZahlungsbedingungListView.DeleteItem(aktBedingung.ID);
					aktBedingung = null;
				}
				MaskenLaden();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override void Löschen()
		{
			if (aktBedingung == null || !tsLöschen.Enabled)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Zahlungsbedingung wirklich löschen?"),
				Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			try
			{
				aktBedingung.Delete();
				if (aktBedingung.Deleted)
				{
					ucSuchPanel.ZahlungsbedingungListView.DeleteItem(aktBedingung.ID);
					aktBedingung = null;
				}
				MaskenLaden();
				UpdateButtons();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override void Kopieren()
		{
		}

		protected override void UpdateButtons()
		{
			tsNeu.Enabled = HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.New);
			bool satz = aktBedingung != null;
			tsSpeichern.Enabled = satz && (aktBedingung.Modified || aktBedingung.IsNew || editiermodus);
			tsVerwerfen.Enabled = tsSpeichern.Enabled;
			tsLöschen.Enabled = satz && !aktBedingung.IsNew && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Delete);
			tsBearbeiten.Enabled = satz && !editiermodus && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Edit);
			tsKopieren.Enabled = false;
		}

		#endregion

		#region Events

		private void ZahlungsbedingungListView_ItemActivate(object sender, EventArgs e)
		{
			if (mitSuche)
				buOK_Click(sender, e);
			else if (tsBearbeiten.Enabled)
				Bearbeiten();
		}

		private void ZahlungsbedingungListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (inserting || !Speicherabfrage())
				return;
			if (ucSuchPanel.ZahlungsbedingungListView.SelectedItems.Count != 0)
			{
				Editiermodus(false);
				BedingungAusgewählt((int)ucSuchPanel.ZahlungsbedingungListView.SelectedItems[0].Tag);
			}
			else
			{
				BearbeitenVerlassen(true);
				aktBedingung = null;
				MaskenLaden();
			}
			UpdateButtons();
		}

		#endregion

		private void InitializeComponent()
		{
			this.tcFormular = new ZephirTabControl();
			this.tabBedingung = new TabPage();
			this.tbMatchcode = new ZephirTextBox();
			this.tbBezeichnung = new ZephirTextBox();
			this.tbBeschreibung = new ZephirTextBox();
			this.tbNettoTage = new IntegerTextBox();
			this.tbSkontoTage = new IntegerTextBox();
			this.tbSkontoSatz = new DecimalTextBox();
			this.tbSkontoTage2 = new IntegerTextBox();
			this.tbSkontoSatz2 = new DecimalTextBox();
			this.cbFixeTermine = new ZephirCheckBox();
			this.cbFolgemonat = new ZephirCheckBox();
			this.cbHidden = new ZephirCheckBox();
			this.tcFormular.SuspendLayout();
			this.tabBedingung.SuspendLayout();
			this.SuspendLayout();

			int y = 16;
			foreach (Control[] zeile in new Control[][] {
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Nummer") }, tbMatchcode },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Bezeichnung") }, tbBezeichnung },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Beschreibung") }, tbBeschreibung },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Netto Tage") }, tbNettoTage },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Skonto Tage") }, tbSkontoTage },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Skonto %") }, tbSkontoSatz },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Skonto Tage 2") }, tbSkontoTage2 },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Skonto % 2") }, tbSkontoSatz2 } })
			{
				zeile[0].Location = new Point(16, y + 3);
				zeile[0].Size = new Size(120, 16);
				zeile[1].Location = new Point(144, y);
				zeile[1].Size = new Size(300, 21);
				this.tabBedingung.Controls.AddRange(zeile);
				y += 28;
			}
			foreach (ZephirCheckBox cb in new[] { cbFixeTermine, cbFolgemonat, cbHidden })
			{
				cb.Location = new Point(144, y);
				cb.Size = new Size(300, 20);
				this.tabBedingung.Controls.Add(cb);
				y += 24;
			}
			this.cbFixeTermine.Text = Sprachtools.Translate("Feste Zahlungstermine");
			this.cbFolgemonat.Text = Sprachtools.Translate("Fällig im Folgemonat");
			this.cbHidden.Text = Sprachtools.Translate("Ausgeblendet");
			this.cbHidden.Enabled = false;

			this.tabBedingung.Text = Sprachtools.Translate("Zahlungsbedingung");
			this.tcFormular.Controls.Add(this.tabBedingung);
			this.tcFormular.Dock = DockStyle.Fill;
			this.tcFormular.Name = "tcFormular";

			this.ucSuchPanel.Dock = DockStyle.Left;
			this.ucSuchPanel.Width = 460;
			this.ucSuchPanel.Name = "ucSuchPanel";

			this.ClientSize = new Size(1000, 560);
			this.Controls.Add(this.tcFormular);
			this.Controls.Add(this.ucSuchPanel);
			this.Name = "ZahlungsbedingungFormular";
			this.Text = Sprachtools.Translate("Zahlungsbedingungen");
			this.tabBedingung.ResumeLayout(false);
			this.tcFormular.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
