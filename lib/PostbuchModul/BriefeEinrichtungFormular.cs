using System;
using System.IO;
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
	/// Vorlagen der Briefdokumente (Tabelle vorlagen): links die Suche (BriefeEinrichtungSuchPanel), rechts Bezeichnung und
	/// Datei der gewählten Vorlage. "Datei laden" liest eine Datei als Inhalt der Vorlage ein (Vorlage.Data).
	/// </summary>
	public class BriefeEinrichtungFormular : ZephirBaseForm2
	{
		private BriefeEinrichtungSuchPanel suchPanel;
		private TabControl tabControl;
		private TabPage tpAllgemein;
		private ZephirTextBox tbName, tbDatei;
		private Button buDateiLaden;
		private Vorlage aktVorlage;

		public BriefeEinrichtungFormular(User User)
			: base(User, LizenzTyp.Professional, "70")
		{
			this.user = User;
			InitializeComponent();
			suchPanel.User = User;
			suchPanel.VorlagenListView.SelectedIndexChanged += VorlagenListView_SelectedIndexChanged;
			InitZephirBaseClass(suchPanel, tabControl, false);
			Editiermodus(false);
			suchPanel.SucheBeginnen();
		}

		protected override IDatensatz Datensatz => aktVorlage;

		/// <summary>Die Vorlage, die die Maske zeigt.</summary>
		public Vorlage GewählteVorlage => aktVorlage;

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

		private void InitializeComponent()
		{
			suchPanel = new BriefeEinrichtungSuchPanel();
			tabControl = new TabControl();
			tpAllgemein = new TabPage(Sprachtools.Translate("Vorlage"));
			tbName = Feld(tpAllgemein, "Bezeichnung", 0);
			tbDatei = Feld(tpAllgemein, "Datei", 1);
			tbDatei.ReadOnly = true;
			buDateiLaden = new Button();
			buDateiLaden.Text = Sprachtools.Translate("Datei laden...");
			buDateiLaden.SetBounds(112, 62, 120, 24);
			buDateiLaden.Click += buDateiLaden_Click;
			tpAllgemein.Controls.Add(buDateiLaden);
			tabControl.TabPages.Add(tpAllgemein);
			suchPanel.Dock = DockStyle.Left;
			suchPanel.Width = 420;
			tabControl.Dock = DockStyle.Fill;
			Controls.Add(tabControl);
			Controls.Add(suchPanel);
			Text = Sprachtools.Translate("Vorlagen");
			ClientSize = new System.Drawing.Size(860, 420);
		}

		private void VorlagenListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus || suchPanel.VorlagenListView.SelectedItems.Count == 0)
				return;
			aktVorlage = new Vorlage(user, (int)suchPanel.VorlagenListView.SelectedItems[0].Tag);
			MaskenLaden();
			UpdateButtons();
		}

		/// <summary>Liest die Datei "Pfad" als Inhalt der Vorlage ein.</summary>
		public void DateiLaden(string Pfad)
		{
			aktVorlage.Data = File.ReadAllBytes(Pfad);
			aktVorlage.Filename = Path.GetFileName(Pfad);
			tbDatei.Text = aktVorlage.Filename;
			aktVorlage.SetModified();
		}

		private void buDateiLaden_Click(object sender, EventArgs e)
		{
			if (aktVorlage == null || !editiermodus)
				return;
			using (OpenFileDialog dlg = new OpenFileDialog())
				if (dlg.ShowDialog(this) == DialogResult.OK)
					DateiLaden(dlg.FileName);
		}

		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			// "Datei laden..." only where its handler reads the file: a template in the edit mode
			buDateiLaden.Enabled = aktVorlage != null && editiermodus;
		}

		protected override void MaskenLaden()
		{
			if (aktVorlage == null)
				return;
			tbName.Text = aktVorlage.Name;
			tbDatei.Text = aktVorlage.Filename;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			aktVorlage = new Vorlage(user);
			aktVorlage.Name = "";
			aktVorlage.Filename = "";
			MaskenLaden();
			base.Neu();
			tbName.Focus();
		}

		protected override void Bearbeiten()
		{
			if (aktVorlage == null)
				return;
			if (!aktVorlage.IsNew && !aktVorlage.Editiermodus)
				aktVorlage.QueryEditmode();
			MaskenLaden();
			base.Bearbeiten();
		}

		protected override bool Speichern()
		{
			if (tbName.Text.Trim() == "" || aktVorlage.Data == null)
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie eine Bezeichnung an und laden Sie eine Datei."), Text,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			aktVorlage.Name = tbName.Text.Trim();
			try
			{
				aktVorlage.Save();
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
			if (aktVorlage != null)
			{
				if (aktVorlage.IsNew)
				{
					aktVorlage = null;
					LeereMaskeLaden(tabControl);
				}
				else
				{
					aktVorlage.Reject();
					aktVorlage = new Vorlage(user, aktVorlage.ID);
				}
			}
			base.Verwerfen();
		}

		protected override void Löschen()
		{
			if (aktVorlage == null || MessageBox.Show(this, Sprachtools.Translate("Diese Vorlage wirklich löschen?"),
				Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			try
			{
				aktVorlage.Delete();
				aktVorlage = null;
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
