using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul.Sachkonto
{
	/// <summary>
	/// Die Sachkonten des eingestellten Kontenrahmens: links die Suche (KontoSuchPanel), rechts Nummer,
	/// Bezeichnung, Funktion, Steuerschlüssel, Kontenkategorie, Bilanzposition (Aktiva, Passiva; die Kennzahlen summieren
	/// nach Kategorie die Konten mit Bilanzposition) und Kennzeichen (Automatikkonto, Saldoübernahme) des gewählten Kontos;
	/// ob es ein Saldenvortragkonto der Einrichtung (FiBuParameter) ist, zeigt die Maske an. Als Suchdialog (Suche = true) gibt
	/// AusgewähltesSachKonto das mit OK gewählte Konto zurück.
	/// </summary>
	public class SachKontoFormular : ZephirBaseForm2
	{
		private SachKonto aktKonto;
		private bool inserting;

		private KontoSuchPanel ucSuchPanel;
		private ZephirTabControl tcFormular;
		private TabPage tabKonto;
		private IntegerTextBox tbNummer;
		private ZephirTextBox tbBezeichnung;
		private ZephirComboBox cobFunktion;
		private ZephirCheckBox cbSperre;
		private ZephirCheckBox cbOPKonto;
		private ZephirCheckBox cbKST;
		private ZephirCheckBox cbKassekonto;
		private ZephirCheckBox cbUStVA;
		private ZephirCheckBox cbAutomatik;
		private ZephirCheckBox cbSaldoübernahme;
		private ZephirCheckBox cbSaldenvortrag;
		private SteuerschlüsselPicker ucStSchl;
		private ZephirComboBox cobKategorie;
		private BilanzPicker ucBilanzAktiva;
		private BilanzPicker ucBilanzPassiva;

		public SachKontoFormular(User User)
			: this(User, false, "")
		{
		}

		public SachKontoFormular(User User, bool Suche)
			: this(User, Suche, "")
		{
		}

		public SachKontoFormular(User User, bool Suche, string Nummer)
			: base(User, CallaTia.LizenzTyp.FiBu, "29")
		{
			this.user = User;
			ucSuchPanel = new KontoSuchPanel();
			InitializeComponent();

			this.InitZephirBaseClass(this.ucSuchPanel, this.tcFormular, Suche);

			if (User == null)
				return;
			this.dbConn = this.user.Datenbankverbindung;
			ucSuchPanel.DataBase = dbConn;

			if (Suche)
				this.tcFormular.Visible = false;

			ucSuchPanel.SachKontoListView.SelectedIndexChanged += SachKontoListView_SelectedIndexChanged;
			ucSuchPanel.SachKontoListView.ItemActivate += SachKontoListView_ItemActivate;
			ucSuchPanel.VorauswahlSetzen(Nummer, true);

			Editiermodus(false);
			UpdateButtons();
		}

		#region Eigenschaften

		protected override IDatensatz Datensatz
		{
			get { return aktKonto; }
		}

		/// <summary>
		/// Das gewählte Sachkonto (null: keins).
		/// </summary>
		public SachKonto AusgewähltesSachKonto
		{
			get { return aktKonto; }
		}

		/// <summary>
		/// Zeigt in der Suche nur die Konten dieser Funktion.
		/// </summary>
		public KontoFunktion Kontofunktion
		{
			set { ucSuchPanel.Funktion = value; }
		}

		#endregion

		#region Methoden

		private void KontoAusgewählt(int ID)
		{
			BearbeitenVerlassen(false);
			aktKonto = DatensatzToolkit.IsValidID(ID) ? SachKonto.SachKontoLaden(user, ID) : null;
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			if (aktKonto == null)
			{
				LeereMaskeLaden(this.tcFormular);
				return;
			}
			tbNummer.Value = aktKonto.KontoNr;
			tbBezeichnung.Text = aktKonto.Bezeichnung;
			cobFunktion.SelectedItem = aktKonto.Funktion;
			cbSperre.Checked = aktKonto.Sperre;
			cbOPKonto.Checked = aktKonto.OPKonto;
			cbKST.Checked = aktKonto.KSTRechnung;
			cbKassekonto.Checked = aktKonto.Kassekonto;
			cbUStVA.Checked = aktKonto.UStVA;
			cbAutomatik.Checked = aktKonto.Automatikkonto;
			cbSaldoübernahme.Checked = aktKonto.Saldoübernahme;
			cbSaldenvortrag.Checked = aktKonto.Saldenvortragkonto;
			ucStSchl.Steuerschlüssel = aktKonto.Steuerschlüssel;
			cobKategorie.SelectedItem = KontenKategorie.GetByID(aktKonto.KategorieID);
			ucBilanzAktiva.BilanzPositionID = aktKonto.Bilanz1ID;
			ucBilanzPassiva.BilanzPositionID = aktKonto.Bilanz2ID;
		}

		/// <summary>
		/// Überträgt die Felder der Maske in das Konto.
		/// </summary>
		private void DatenInKontoÜbernehmen()
		{
			aktKonto.KontoNr = tbNummer.Value;
			aktKonto.Bezeichnung = tbBezeichnung.Text;
			if (cobFunktion.SelectedItem is KontoFunktion)
				aktKonto.Funktion = (KontoFunktion)cobFunktion.SelectedItem;
			aktKonto.Sperre = cbSperre.Checked;
			aktKonto.OPKonto = cbOPKonto.Checked;
			aktKonto.KSTRechnung = cbKST.Checked;
			aktKonto.Kassekonto = cbKassekonto.Checked;
			aktKonto.UStVA = cbUStVA.Checked;
			aktKonto.Automatikkonto = cbAutomatik.Checked;
			aktKonto.Saldoübernahme = cbSaldoübernahme.Checked;
			aktKonto.Steuerschlüssel = ucStSchl.Steuerschlüssel;
			if (cobKategorie.SelectedItem is KontenKategorie)
				aktKonto.KategorieID = ((KontenKategorie)cobKategorie.SelectedItem).ID;
			aktKonto.Bilanz1ID = ucBilanzAktiva.BilanzPositionID;
			aktKonto.Bilanz2ID = ucBilanzPassiva.BilanzPositionID;
		}

		protected override void Neu()
		{
			if (!tsNeu.Enabled || !Speicherabfrage())
				return;
			try
			{
				BearbeitenVerlassen(true);
				aktKonto = new SachKonto();
				inserting = true;
				ucSuchPanel.SachKontoListView.InsertNewItem(aktKonto.ID);
				inserting = false;
				MaskenLaden();
				Editiermodus(true);
				tbNummer.Focus();
			}
			catch (ApplicationException ex)
			{
				inserting = false;
				ZephirEvents.Notification(ex);
			}
		}

		protected override void Bearbeiten()
		{
			if (aktKonto == null)
				return;
			try
			{
				if (aktKonto.QueryEditmode())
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
			if (aktKonto == null || !tsSpeichern.Enabled || !this.ValidateAllControls(this))
				return false;
			try
			{
				DatenInKontoÜbernehmen();
				aktKonto.Save_and_LeaveEditmode();
				UpdateListView();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			return true;
		}

		protected override void Verwerfen()
		{
			if (aktKonto == null || !tsVerwerfen.Enabled)
				return;
			try
			{
				BearbeitenVerlassen(true);
				bool neu = aktKonto.IsNew;
				aktKonto.Reject();
				if (neu)
				{
					ucSuchPanel.SachKontoListView.DeleteItem(aktKonto.ID);
					aktKonto = null;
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
			if (aktKonto == null || !tsLöschen.Enabled)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie dieses Sachkonto wirklich löschen?"),
				Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			try
			{
				aktKonto.Delete();
				if (aktKonto.Deleted)
				{
					ucSuchPanel.SachKontoListView.DeleteItem(aktKonto.ID);
					aktKonto = null;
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
			bool satz = aktKonto != null;
			tsSpeichern.Enabled = satz && (aktKonto.Modified || aktKonto.IsNew || editiermodus);
			tsVerwerfen.Enabled = tsSpeichern.Enabled;
			tsLöschen.Enabled = satz && !aktKonto.IsNew && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Delete);
			tsBearbeiten.Enabled = satz && !editiermodus && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Edit);
			tsKopieren.Enabled = false;
		}

		/// <summary>
		/// Schreibt Nummer und Bezeichnung des aktuellen Kontos in seine Zeile der Suchliste.
		/// </summary>
		public void UpdateListView()
		{
			ListViewItem item = ucSuchPanel.SachKontoListView.FindByTag(aktKonto.ID);
			if (item == null)
				return;
			while (item.SubItems.Count < 2)
				item.SubItems.Add("");
			item.SubItems[0].Text = aktKonto.KontoNr.ToString();
			item.SubItems[1].Text = aktKonto.Bezeichnung;
		}

		#endregion

		#region Events

		private void SachKontoListView_ItemActivate(object sender, EventArgs e)
		{
			if (mitSuche)
				buOK_Click(sender, e);
			else if (tsBearbeiten.Enabled)
				Bearbeiten();
		}

		private void SachKontoListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (inserting || !Speicherabfrage())
				return;
			if (ucSuchPanel.SachKontoListView.SelectedItems.Count != 0)
			{
				Editiermodus(false);
				KontoAusgewählt((int)ucSuchPanel.SachKontoListView.SelectedItems[0].Tag);
			}
			else
			{
				BearbeitenVerlassen(true);
				aktKonto = null;
				MaskenLaden();
			}
			UpdateButtons();
		}

		#endregion

		private void InitializeComponent()
		{
			this.tcFormular = new ZephirTabControl();
			this.tabKonto = new TabPage();
			this.tbNummer = new IntegerTextBox();
			this.tbBezeichnung = new ZephirTextBox();
			this.cobFunktion = new ZephirComboBox();
			this.cbSperre = new ZephirCheckBox();
			this.cbOPKonto = new ZephirCheckBox();
			this.cbKST = new ZephirCheckBox();
			this.cbKassekonto = new ZephirCheckBox();
			this.cbUStVA = new ZephirCheckBox();
			this.cbAutomatik = new ZephirCheckBox();
			this.cbSaldoübernahme = new ZephirCheckBox();
			this.cbSaldenvortrag = new ZephirCheckBox();
			this.ucStSchl = new SteuerschlüsselPicker();
			this.ucStSchl.NullZulässig = true;
			this.cobKategorie = new ZephirComboBox();
			this.ucBilanzAktiva = new BilanzPicker { Seite = BilanzSeite.Aktiva };
			this.ucBilanzPassiva = new BilanzPicker { Seite = BilanzSeite.Passiva };
			this.tcFormular.SuspendLayout();
			this.tabKonto.SuspendLayout();
			this.SuspendLayout();

			int y = 16;
			foreach (Control[] zeile in new Control[][] {
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Nummer") }, tbNummer },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Bezeichnung") }, tbBezeichnung },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Funktion") }, cobFunktion },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Steuerschlüssel") }, ucStSchl },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Kontenkategorie") }, cobKategorie },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Bilanz Aktiva") }, ucBilanzAktiva },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Bilanz Passiva") }, ucBilanzPassiva } })
			{
				zeile[0].Location = new Point(16, y + 3);
				zeile[0].Size = new Size(120, 16);
				zeile[1].Location = new Point(144, y);
				zeile[1].Size = new Size(300, 21);
				this.tabKonto.Controls.AddRange(zeile);
				y += 28;
			}
			this.ucBilanzAktiva.Width = this.ucBilanzPassiva.Width = 380;
			this.cobFunktion.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobFunktion.Items.AddRange(KontoFunktion.GetValues());
			this.cobKategorie.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobKategorie.DisplayMember = "VollBezeichnung";
			this.cobKategorie.Items.AddRange(KontenKategorie.GetValues());
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbNummer.Name = "tbNummer";
			foreach (ZephirCheckBox cb in new[] { cbSperre, cbOPKonto, cbKST, cbKassekonto, cbUStVA, cbAutomatik, cbSaldoübernahme, cbSaldenvortrag })
			{
				cb.Location = new Point(144, y);
				cb.Size = new Size(300, 20);
				this.tabKonto.Controls.Add(cb);
				y += 24;
			}
			this.cbSperre.Text = Sprachtools.Translate("Gesperrt");
			this.cbOPKonto.Text = Sprachtools.Translate("OP-Konto");
			this.cbKST.Text = Sprachtools.Translate("Kostenrechnung");
			this.cbKassekonto.Text = Sprachtools.Translate("Kassekonto");
			this.cbUStVA.Text = Sprachtools.Translate("Umsatzsteuervoranmeldung");
			this.cbAutomatik.Text = Sprachtools.Translate("Automatikkonto");
			this.cbSaldoübernahme.Text = Sprachtools.Translate("Saldoübernahme ins Folgejahr");
			this.cbSaldenvortrag.Text = Sprachtools.Translate("Saldenvortragkonto (Einrichtung)");
			this.cbSaldenvortrag.AutoCheck = false;

			this.tabKonto.Text = Sprachtools.Translate("Sachkonto");
			this.tcFormular.Controls.Add(this.tabKonto);
			this.tcFormular.Dock = DockStyle.Fill;
			this.tcFormular.Name = "tcFormular";

			this.ucSuchPanel.Dock = DockStyle.Left;
			this.ucSuchPanel.Width = 460;
			this.ucSuchPanel.Name = "ucSuchPanel";

			this.ClientSize = new Size(1000, 620);
			this.Controls.Add(this.tcFormular);
			this.Controls.Add(this.ucSuchPanel);
			this.Name = "SachKontoFormular";
			this.Text = Sprachtools.Translate("Sachkonten");
			this.tabKonto.ResumeLayout(false);
			this.tcFormular.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
