using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BankenControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace BankenModul
{
	/// <summary>
	/// Die Banken (Tabelle bank): links die Liste mit Bankleitzahl, Name und SWIFT-Code, rechts die
	/// Angaben der gewählten Bank; gespeichert wird über WindowsControlLibrary.BankenControls.Bank.
	/// </summary>
	public partial class BankenFormular : ZephirBaseForm2
	{
		private Bank aktBank;

		private ZephirListView lvBanken;
		private ZephirTabControl tcFormular;
		private TabPage tabBank;
		private ZephirTextBox tbBLZ;
		private ZephirTextBox tbName;
		private ZephirTextBox tbSWIFT;

		public BankenFormular()
			: base(CallaTia.LizenzTyp.FiBu, "29")
		{
			InitializeComponent();
			this.InitZephirBaseClass(this.lvBanken, this.tcFormular, false);
			lvBanken.SelectedIndexChanged += lvBanken_SelectedIndexChanged;
			if (dbConn != null)
				ListeLaden();
			Editiermodus(false);
			UpdateButtons();
		}

		/// <summary>
		/// Die gewählte Bank (null: keine).
		/// </summary>
		public Bank Bank
		{
			get { return aktBank; }
		}

		/// <summary>
		/// Füllt die Liste mit allen Banken, nach Bankleitzahl.
		/// </summary>
		public void ListeLaden()
		{
			lvBanken.BeginUpdate();
			lvBanken.Items.Clear();
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT BankID, aBLZ, aBankname, aSWIFT FROM bank ORDER BY aBLZ, aBankname"))
			{
				while (rd.Read())
				{
					ListViewItem lvi = new ListViewItem(new[] { rd.GetNullsafeString("aBLZ"), rd.GetNullsafeString("aBankname"), rd.GetNullsafeString("aSWIFT") });
					lvi.Tag = rd.GetInt32("BankID");
					lvBanken.Items.Add(lvi);
				}
			}
			lvBanken.EndUpdate();
		}

		protected override void MaskenLaden()
		{
			tbBLZ.Text = aktBank != null ? aktBank.BLZ : "";
			tbName.Text = aktBank != null ? aktBank.Name : "";
			tbSWIFT.Text = aktBank != null ? aktBank.SWIFT : "";
		}

		protected override void Neu()
		{
			if (!tsNeu.Enabled || !Speicherabfrage())
				return;
			lvBanken.SelectedItems.Clear();
			aktBank = new Bank();
			MaskenLaden();
			Editiermodus(true);
			tbBLZ.Focus();
			UpdateButtons();
		}

		protected override void Bearbeiten()
		{
			if (aktBank == null)
				return;
			Editiermodus(true);
			tbName.Focus();
			UpdateButtons();
		}

		protected override bool Speichern()
		{
			if (aktBank == null || !this.ValidateAllControls(this))
				return false;
			try
			{
				aktBank.BLZ = tbBLZ.Text.Trim();
				aktBank.Name = tbName.Text.Trim();
				aktBank.SWIFT = tbSWIFT.Text.Trim();
				aktBank.Save();
				int id = aktBank.ID;
				ListeLaden();
				ListViewItem item = lvBanken.FindByTag(id);
				if (item != null)
					item.Selected = true;
				Editiermodus(false);
				UpdateButtons();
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
			if (aktBank != null && !aktBank.IsNew)
				aktBank = new Bank(aktBank.ID);
			else
				aktBank = null;
			MaskenLaden();
			Editiermodus(false);
			UpdateButtons();
		}

		protected override void Löschen()
		{
			if (aktBank == null || aktBank.IsNew)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Bank wirklich löschen?"), Sprachtools.S_Achtung,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			try
			{
				dbConn.nonquery("DELETE FROM bank WHERE BankID=@id", new Parameter("@id", aktBank.ID));
				aktBank = null;
				ListeLaden();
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
			tsNeu.Enabled = !editiermodus && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.New);
			tsBearbeiten.Enabled = aktBank != null && !editiermodus && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Edit);
			tsSpeichern.Enabled = aktBank != null && editiermodus;
			tsVerwerfen.Enabled = tsSpeichern.Enabled;
			tsLöschen.Enabled = aktBank != null && !aktBank.IsNew && !editiermodus && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Delete);
			tsKopieren.Enabled = false;
		}

		private void lvBanken_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvBanken.SelectedItems.Count == 0 || !Speicherabfrage())
				return;
			Editiermodus(false);
			aktBank = new Bank((int)lvBanken.SelectedItems[0].Tag);
			MaskenLaden();
			UpdateButtons();
		}

		private void InitializeComponent()
		{
			this.lvBanken = new ZephirListView();
			this.tcFormular = new ZephirTabControl();
			this.tabBank = new TabPage();
			this.tbBLZ = new ZephirTextBox();
			this.tbName = new ZephirTextBox();
			this.tbSWIFT = new ZephirTextBox();
			this.tbBLZ.Name = "tbBLZ";
			this.tbName.Name = "tbName";
			this.tbSWIFT.Name = "tbSWIFT";
			this.SuspendLayout();

			this.lvBanken.View = View.Details;
			this.lvBanken.FullRowSelect = true;
			this.lvBanken.MultiSelect = false;
			this.lvBanken.HideSelection = false;
			this.lvBanken.Columns.Add(Sprachtools.Translate("BLZ"), 90);
			this.lvBanken.Columns.Add(Sprachtools.Translate("Bankname"), 220);
			this.lvBanken.Columns.Add(Sprachtools.Translate("SWIFT"), 100);
			this.lvBanken.Dock = DockStyle.Left;
			this.lvBanken.Width = 430;
			this.lvBanken.Name = "lvBanken";

			int y = 16;
			foreach (Control[] zeile in new Control[][] {
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("BLZ") }, tbBLZ },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Bankname") }, tbName },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("SWIFT") }, tbSWIFT } })
			{
				zeile[0].Location = new Point(16, y + 3);
				zeile[0].Size = new Size(100, 16);
				zeile[1].Location = new Point(124, y);
				zeile[1].Size = new Size(300, 21);
				this.tabBank.Controls.AddRange(zeile);
				y += 28;
			}
			this.tabBank.Text = Sprachtools.Translate("Bank");
			this.tcFormular.Controls.Add(this.tabBank);
			this.tcFormular.Dock = DockStyle.Fill;
			this.tcFormular.Name = "tcFormular";

			this.ClientSize = new Size(900, 480);
			this.Controls.Add(this.tcFormular);
			this.Controls.Add(this.lvBanken);
			this.Name = "BankenFormular";
			this.Text = Sprachtools.Translate("Banken");
			this.ResumeLayout(false);
		}
	}
}
