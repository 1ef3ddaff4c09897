using System;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary.Base;
using Logistik.Transportdienste;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace Transportdienste
{
	/// <summary>
	/// Stammdaten der Transportdienste (Tabelle transportdienste) mit ihren Transportarten (transportarten): links die
	/// Suche, rechts Kontaktdaten und Transportarten des gewählten Dienstes. Im Suchmodus wählt "Übernehmen" Dienst
	/// und Transportart (für den TransportdienstPicker).
	/// </summary>
	public class TransportdienstFormular : ZephirBaseForm2
	{
		private TransportdienstSuchPanel suchPanel;
		private TabControl tabControl;
		private TabPage tpAllgemein;
		private ZephirTextBox tbMatchCode, tbBezeichnung, tbVorw, tbTel, tbFaxVorw, tbFax, tbEmail, tbHomepage, tbNotizen;
		private ListView lvArten;
		private ZephirTextBox tbArtBezeichnung, tbArtMatchCode;
		private Button btnArtHinzu;
		private ToolStripButton tsÜbernehmen;
		private Transportdienst aktTransportdienst;
		private Transportart gewählteTransportart;

		public TransportdienstFormular(User User) : this(User, false, null, null)
		{
		}

		public TransportdienstFormular(User User, bool Suche, string Transportdienst, string Transportart)
			: base(User, LizenzTyp.WaWi_Logistik, "02")
		{
			this.user = User;
			InitializeComponent();
			if (Suche)
			{
				tsÜbernehmen = new ToolStripButton(Sprachtools.Translate("Übernehmen"));
				toolStripBase.Items.Insert(6, tsÜbernehmen);
			}
			suchPanel.User = User;
			suchPanel.DataBase = User.Datenbankverbindung;
			suchPanel.TransportdiensteListView.SelectedIndexChanged += TransportdiensteListView_SelectedIndexChanged;
			suchPanel.TransportartenListView.SelectedIndexChanged += (s, e) => TransportartMerken();
			suchPanel.VorauswahlSetzen(Transportdienst, Transportart);
			InitZephirBaseClass(suchPanel, tabControl, Suche);
			Editiermodus(false);
		}

		protected override IDatensatz Datensatz => aktTransportdienst;

		public Transportdienst GewählterTransportdienst => aktTransportdienst;

		public Transportart GewählteTransportart => gewählteTransportart;

		private static ZephirTextBox Feld(Control Container, string Beschriftung, int Zeile)
		{
			Label la = new Label();
			la.Text = Sprachtools.Translate(Beschriftung);
			la.SetBounds(8, 12 + Zeile * 26, 100, 20);
			ZephirTextBox tb = new ZephirTextBox();
			tb.SetBounds(112, 10 + Zeile * 26, 240, 20);
			Container.Controls.Add(la);
			Container.Controls.Add(tb);
			return tb;
		}

		private void InitializeComponent()
		{
			suchPanel = new TransportdienstSuchPanel();
			tabControl = new TabControl();
			tpAllgemein = new TabPage(Sprachtools.Translate("Transportdienst"));
			tbMatchCode = Feld(tpAllgemein, "Matchcode", 0);
			tbBezeichnung = Feld(tpAllgemein, "Bezeichnung", 1);
			tbVorw = Feld(tpAllgemein, "Vorwahl", 2);
			tbTel = Feld(tpAllgemein, "Telefon", 3);
			tbFaxVorw = Feld(tpAllgemein, "Fax-Vorwahl", 4);
			tbFax = Feld(tpAllgemein, "Fax", 5);
			tbEmail = Feld(tpAllgemein, "E-Mail", 6);
			tbHomepage = Feld(tpAllgemein, "Homepage", 7);
			tbNotizen = Feld(tpAllgemein, "Notizen", 8);
			lvArten = new ListView();
			lvArten.View = View.Details;
			lvArten.FullRowSelect = true;
			lvArten.Columns.Add(Sprachtools.Translate("Transportart"), 160);
			lvArten.Columns.Add(Sprachtools.Translate("Matchcode"), 100);
			lvArten.SetBounds(8, 248, 344, 120);
			tbArtBezeichnung = new ZephirTextBox();
			tbArtBezeichnung.SetBounds(8, 374, 160, 20);
			tbArtMatchCode = new ZephirTextBox();
			tbArtMatchCode.SetBounds(172, 374, 100, 20);
			btnArtHinzu = new Button();
			btnArtHinzu.Text = Sprachtools.Translate("Hinzufügen");
			btnArtHinzu.SetBounds(276, 372, 76, 24);
			btnArtHinzu.Click += btnArtHinzu_Click;
			tpAllgemein.Controls.AddRange(new Control[] { lvArten, tbArtBezeichnung, tbArtMatchCode, btnArtHinzu });
			tabControl.TabPages.Add(tpAllgemein);
			suchPanel.Dock = DockStyle.Left;
			suchPanel.Width = 420;
			tabControl.Dock = DockStyle.Fill;
			Controls.Add(tabControl);
			Controls.Add(suchPanel);
			Text = Sprachtools.Translate("Transportdienste");
			ClientSize = new System.Drawing.Size(820, 480);
		}

		private void TransportdiensteListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus || suchPanel.TransportdiensteListView.SelectedItems.Count == 0)
				return;
			aktTransportdienst = new Transportdienst((int)suchPanel.TransportdiensteListView.SelectedItems[0].Tag);
			suchPanel.TransportartenAuflisten(aktTransportdienst);
			MaskenLaden();
			UpdateButtons();
		}

		private void TransportartMerken()
		{
			gewählteTransportart = suchPanel.TransportartenListView.SelectedItems.Count == 0 ? null
				: suchPanel.TransportartenListView.SelectedItems[0].Tag as Transportart;
		}

		protected override void MaskenLaden()
		{
			if (aktTransportdienst == null)
				return;
			tbMatchCode.Text = aktTransportdienst.MatchCode;
			tbBezeichnung.Text = aktTransportdienst.Bezeichnung;
			tbVorw.Text = aktTransportdienst.Vorw;
			tbTel.Text = aktTransportdienst.Tel;
			tbFaxVorw.Text = aktTransportdienst.FaxVorw;
			tbFax.Text = aktTransportdienst.Fax;
			tbEmail.Text = aktTransportdienst.Email;
			tbHomepage.Text = aktTransportdienst.Hompage;
			tbNotizen.Text = aktTransportdienst.Notizen;
			MaskenLadenArten();
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			aktTransportdienst = new Transportdienst();
			MaskenLaden();
			base.Neu();
			tbMatchCode.Focus();
		}

		protected override void Bearbeiten()
		{
			if (aktTransportdienst == null)
				return;
			try
			{
				if (aktTransportdienst.QueryEditmode())
					MaskenLaden();
				base.Bearbeiten();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		private void btnArtHinzu_Click(object sender, EventArgs e)
		{
			if (aktTransportdienst == null || !editiermodus || tbArtBezeichnung.Text == "")
				return;
			Transportart art = new Transportart(aktTransportdienst);
			art.Bezeichnung = tbArtBezeichnung.Text;
			art.MatchCode = tbArtMatchCode.Text;
			tbArtBezeichnung.Text = tbArtMatchCode.Text = "";
			MaskenLadenArten();
			DatensatzWurdeVerändert();
		}

		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			// "Hinzufügen" only where its handler adds a kind: a service in the edit mode
			btnArtHinzu.Enabled = aktTransportdienst != null && editiermodus;
		}

		private void MaskenLadenArten()
		{
			lvArten.Items.Clear();
			foreach (Transportart art in aktTransportdienst.Transportarten)
				lvArten.Items.Add(new ListViewItem(new[] { art.Bezeichnung, art.MatchCode }) { Tag = art });
		}

		protected override bool Speichern()
		{
			if (tbMatchCode.Text == "" || tbBezeichnung.Text == "")
			{
				MessageBox.Show(this, Sprachtools.Translate("Matchcode und Bezeichnung dürfen nicht leer sein."), Text,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			aktTransportdienst.MatchCode = tbMatchCode.Text;
			aktTransportdienst.Bezeichnung = tbBezeichnung.Text;
			aktTransportdienst.Vorw = tbVorw.Text;
			aktTransportdienst.Tel = tbTel.Text;
			aktTransportdienst.FaxVorw = tbFaxVorw.Text;
			aktTransportdienst.Fax = tbFax.Text;
			aktTransportdienst.Email = tbEmail.Text;
			aktTransportdienst.Hompage = tbHomepage.Text;
			aktTransportdienst.Notizen = tbNotizen.Text;
			try
			{
				aktTransportdienst.Save();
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
			if (aktTransportdienst != null && !aktTransportdienst.IsNew)
				aktTransportdienst = new Transportdienst(aktTransportdienst.ID);
			else
				aktTransportdienst = null;
			base.Verwerfen();
		}

		protected override void Löschen()
		{
			if (aktTransportdienst == null || MessageBox.Show(this, Sprachtools.Translate("Diesen Transportdienst wirklich löschen?"),
				Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			try
			{
				aktTransportdienst.Delete();
				aktTransportdienst = null;
				LeereMaskeLaden(tabControl);
				suchPanel.SucheBeginnen();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
			UpdateButtons();
		}

		protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			if (tsÜbernehmen != null && e.ClickedItem == tsÜbernehmen)
			{
				if (aktTransportdienst == null)
					return;
				if (gewählteTransportart == null && aktTransportdienst.Transportarten.Count > 0)
					gewählteTransportart = aktTransportdienst.Transportarten[0];
				DialogResult = DialogResult.OK;
				Close();
				return;
			}
			base.OnToolstripItemClick(e);
		}
	}
}
