using System;
using System.Windows.Forms;
using CallaTia;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace Logistik.Lieferbedingungen
{
	/// <summary>
	/// Die Lieferbedingungen (Tabelle lieferbedingung): links die Suche, rechts Code und Beschreibung der gewählten.
	/// Im Suchmodus übernimmt "Übernehmen" die gewählte Lieferbedingung (GewählteLieferbedingung).
	/// </summary>
	public class LieferbedingungsFormular : ZephirBaseForm2
	{
		private LieferbedingungSuchPanel suchPanel;
		private TabControl tabControl;
		private TabPage tpLieferbedingung;
		private ZephirTextBox tbCode, tbBeschreibung;
		private ToolStripButton tsÜbernehmen;
		private Lieferbedingung aktLieferbedingung;

		public LieferbedingungsFormular(User User, bool Suche, string Vorauswahl)
			: base(User, LizenzTyp.WaWi_Logistik, "02")
		{
			InitializeComponent();
			if (Suche)
			{
				tsÜbernehmen = new ToolStripButton(Sprachtools.Translate("Übernehmen"));
				toolStripBase.Items.Insert(6, tsÜbernehmen);
			}
			suchPanel.User = User;
			suchPanel.DataBase = User.Datenbankverbindung;
			suchPanel.VorauswahlSetzen(Vorauswahl);
			suchPanel.LieferbedingungsListView.SelectedIndexChanged += ListView_SelectedIndexChanged;
			InitZephirBaseClass(suchPanel, tabControl, Suche);
			Editiermodus(false);
			suchPanel.SucheBeginnen();
		}

		public Lieferbedingung GewählteLieferbedingung => aktLieferbedingung;

		private void InitializeComponent()
		{
			suchPanel = new LieferbedingungSuchPanel();
			suchPanel.Dock = DockStyle.Left;
			suchPanel.Width = 400;
			tabControl = new TabControl();
			tabControl.Dock = DockStyle.Fill;
			tpLieferbedingung = new TabPage(Sprachtools.Translate("Lieferbedingung"));
			tabControl.TabPages.Add(tpLieferbedingung);
			Label laCode = new Label();
			laCode.Text = Sprachtools.Translate("Code");
			laCode.SetBounds(8, 12, 96, 20);
			tbCode = new ZephirTextBox();
			tbCode.SetBounds(108, 10, 120, 20);
			Label laBeschreibung = new Label();
			laBeschreibung.Text = Sprachtools.Translate("Beschreibung");
			laBeschreibung.SetBounds(8, 38, 96, 20);
			tbBeschreibung = new ZephirTextBox();
			tbBeschreibung.Multiline = true;
			tbBeschreibung.SetBounds(108, 36, 320, 120);
			tpLieferbedingung.Controls.AddRange(new Control[] { laCode, tbCode, laBeschreibung, tbBeschreibung });
			Controls.Add(tabControl);
			Controls.Add(suchPanel);
			Text = Sprachtools.Translate("Lieferbedingungen");
			ClientSize = new System.Drawing.Size(860, 420);
		}

		private void ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus || suchPanel.LieferbedingungsListView.SelectedItems.Count == 0)
				return;
			aktLieferbedingung = new Lieferbedingung(user, (int)suchPanel.LieferbedingungsListView.SelectedItems[0].Tag);
			MaskenLaden();
			UpdateButtons();
		}

		protected override bool HatDatensatz => aktLieferbedingung != null;

		protected override void MaskenLaden()
		{
			if (aktLieferbedingung == null)
				return;
			tbCode.Text = aktLieferbedingung.Code;
			tbBeschreibung.Text = aktLieferbedingung.Beschreibung;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			aktLieferbedingung = new Lieferbedingung(user);
			LeereMaskeLaden(tabControl);
			base.Neu();
			tbCode.Focus();
		}

		protected override bool Speichern()
		{
			try
			{
				aktLieferbedingung.Code = tbCode.Text;
				aktLieferbedingung.Beschreibung = tbBeschreibung.Text;
				aktLieferbedingung.Save();
			}
			catch (ArgumentException ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			suchPanel.SucheBeginnen();
			return true;
		}

		protected override void Verwerfen()
		{
			aktLieferbedingung = aktLieferbedingung == null || aktLieferbedingung.IsNew ? null : new Lieferbedingung(user, aktLieferbedingung.ID);
			if (aktLieferbedingung == null)
				LeereMaskeLaden(tabControl);
			base.Verwerfen();
		}

		protected override void Löschen()
		{
			if (aktLieferbedingung == null || MessageBox.Show(this, Sprachtools.Translate("Diese Lieferbedingung wirklich löschen?"), Sprachtools.S_Achtung,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			aktLieferbedingung.Delete();
			aktLieferbedingung = null;
			LeereMaskeLaden(tabControl);
			suchPanel.SucheBeginnen();
			UpdateButtons();
		}

		protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			if (tsÜbernehmen != null && e.ClickedItem == tsÜbernehmen)
			{
				if (aktLieferbedingung == null)
					return;
				DialogResult = DialogResult.OK;
				Close();
				return;
			}
			base.OnToolstripItemClick(e);
		}
	}
}
