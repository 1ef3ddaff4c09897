using System;
using System.Windows.Forms;

using FormularModul;
using JallaNix.Drucken;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace JallaNix.Clipboard
{
	/// <summary>
	/// Das Notizbuch (Tabelle Clipboard): links die eigenen privaten und alle öffentlichen Notizen,
	/// rechts Betreff, Text und "privat" der gewählten Notiz; Neu, Bearbeiten, Speichern, Verwerfen
	/// und Löschen über die Leiste der Maske (MyClipboard), Drucken und Schnelldruck drucken die gewählte
	/// Notiz (ClipboardDruck); Kopieren hat hier keine Aufgabe.
	/// </summary>
	public class ClipboardFormular : FenvitoBaseForm
	{
		private MyClipboard notiz;
		private ListView lvNotizen;
		private ColumnHeader chNummer;
		private ColumnHeader chDatum;
		private ColumnHeader chBetreff;
		private TabControl tcFormular;
		private TabPage tabPageNotiz;
		private ZephirLabel laBetreff;
		private ZephirTextBox tbBetreff;
		private ZephirCheckBox cbPrivat;
		private ZephirRichTextBox rtbNotiz;

		public ClipboardFormular()
		{
			InitializeComponent();
			InitFenvitoBaseClass(null, tcFormular, false);
			this.Text = Sprachtools.Translate("Notizbuch");
			ListeLaden();
			Editiermodus(false);
		}

		/// <summary>Die Notizen neu in die Liste laden (die gewählte bleibt gewählt).</summary>
		private void ListeLaden()
		{
			lvNotizen.BeginUpdate();
			lvNotizen.Items.Clear();
			foreach (MyClipboard n in new MyClipboard(0).Static_Load())
			{
				ListViewItem lvi = new ListViewItem(new string[] { n.Nummer.ToString(), n.Erstelldatum != null ? n.Erstelldatum.Date.ToShortDateString() : "", n.Betreff });
				lvi.Tag = n.ID;
				lvNotizen.Items.Add(lvi);
				if (notiz != null && n.ID == notiz.ID)
					lvi.Selected = true;
			}
			lvNotizen.EndUpdate();
		}

		protected override void MaskenLaden()
		{
			tbBetreff.Text = notiz != null ? notiz.Betreff : "";
			rtbNotiz.Rtf = notiz != null ? notiz.Notiz : WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot("");
			cbPrivat.Checked = notiz != null && notiz.Privat;
		}

		protected override DatabaseLibrary.Base.IDatensatz Datensatz => notiz;

		protected override void Neu()
		{
			notiz = new MyClipboard();
			MaskenLaden();
			base.Neu();
		}

		protected override void Bearbeiten()
		{
			if (notiz == null)
				return;
			notiz.QueryEditmode();
			base.Bearbeiten();
		}

		protected override bool Speichern()
		{
			if (notiz == null)
				return true;
			notiz.Betreff = tbBetreff.Text;
			notiz.Notiz = rtbNotiz.Rtf;
			notiz.Privat = cbPrivat.Checked;
			notiz.Save();
			notiz.LeaveEditmode();
			ListeLaden();
			return true;
		}

		protected override void Verwerfen()
		{
			if (notiz != null && !notiz.IsNew)
			{
				notiz.LeaveEditmode();
				notiz = new MyClipboard(notiz.ID);
			}
			else
				notiz = null;
			base.Verwerfen();
		}

		protected override void Löschen()
		{
			if (notiz == null || notiz.IsNew)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Soll die Notiz gelöscht werden?"), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			notiz.Delete();
			notiz = null;
			MaskenLaden();
			ListeLaden();
			UpdateButtons();
		}

		/// <summary>Druckt die gewählte Notiz über ClipboardDruck (eigener Wert, keine Quelle: Modul JallaNix, Maske 1, die erste
		/// Untermaske); der Schnelldruck der Leiste kommt auch hier an.</summary>
		protected override void Drucken()
		{
			if (notiz == null)
				return;
			try
			{
				PreviewForm f = new PreviewForm(WindowsControlLibrary.Benutzerverwaltung.User.Current, ModulNummer.JallaNix, Formular.Maske.m1,
					Formular.SubMaske.DefaultSubMaske, 0, true, new ClipboardDruck(notiz).Clipboard);
				// im Schnelldruck wird das Vorschaufenster nicht gezeigt
				if (!f.Schnelldruck)
					WindowsControlLibrary.Base.MdiHelper.AddChild(f);
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			// Kopieren hat im Notizbuch keine Aufgabe
			SchaltflächeAktivieren("Kopieren", false);
		}

		private void lvNotizen_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus || lvNotizen.SelectedItems.Count == 0)
				return;
			notiz = new MyClipboard((int)lvNotizen.SelectedItems[0].Tag);
			MaskenLaden();
			UpdateButtons();
		}

		private void InitializeComponent()
		{
			this.lvNotizen = new ListView();
			this.chNummer = new ColumnHeader();
			this.chDatum = new ColumnHeader();
			this.chBetreff = new ColumnHeader();
			this.tcFormular = new TabControl();
			this.tabPageNotiz = new TabPage();
			this.laBetreff = new ZephirLabel();
			this.tbBetreff = new ZephirTextBox();
			this.cbPrivat = new ZephirCheckBox();
			this.rtbNotiz = new ZephirRichTextBox();
			this.tcFormular.SuspendLayout();
			this.tabPageNotiz.SuspendLayout();
			this.SuspendLayout();

			this.chNummer.Text = Sprachtools.Translate("Nr.");
			this.chDatum.Text = Sprachtools.Translate("Datum");
			this.chBetreff.Text = Sprachtools.Translate("Betreff");
			this.chBetreff.Width = 160;
			this.lvNotizen.Columns.AddRange(new ColumnHeader[] { this.chNummer, this.chDatum, this.chBetreff });
			this.lvNotizen.Dock = DockStyle.Left;
			this.lvNotizen.FullRowSelect = true;
			this.lvNotizen.HideSelection = false;
			this.lvNotizen.MultiSelect = false;
			this.lvNotizen.View = View.Details;
			this.lvNotizen.Width = 300;
			this.lvNotizen.SelectedIndexChanged += new EventHandler(this.lvNotizen_SelectedIndexChanged);

			this.laBetreff.Location = new System.Drawing.Point(8, 12);
			this.laBetreff.Size = new System.Drawing.Size(60, 20);
			this.laBetreff.Text = Sprachtools.Translate("Betreff");
			this.tbBetreff.Location = new System.Drawing.Point(70, 10);
			this.tbBetreff.Size = new System.Drawing.Size(300, 20);
			this.cbPrivat.Location = new System.Drawing.Point(390, 10);
			this.cbPrivat.Size = new System.Drawing.Size(100, 20);
			this.cbPrivat.Text = Sprachtools.Translate("privat");
			this.rtbNotiz.Location = new System.Drawing.Point(8, 40);
			this.rtbNotiz.Size = new System.Drawing.Size(480, 360);
			this.rtbNotiz.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tabPageNotiz.Controls.AddRange(new Control[] { this.laBetreff, this.tbBetreff, this.cbPrivat, this.rtbNotiz });
			this.tabPageNotiz.Text = Sprachtools.Translate("Notiz");
			this.tcFormular.Controls.Add(this.tabPageNotiz);
			this.tcFormular.Dock = DockStyle.Fill;

			this.ClientSize = new System.Drawing.Size(820, 460);
			this.Controls.Add(this.tcFormular);
			this.Controls.Add(this.lvNotizen);
			this.tabPageNotiz.ResumeLayout(false);
			this.tcFormular.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
