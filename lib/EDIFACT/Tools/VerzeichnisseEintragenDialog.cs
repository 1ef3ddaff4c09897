using System;
using System.IO;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace EDIFACT.Tools
{
	/// <summary>
	/// Datei > Export > EDIFACT > Verzeichnis-Import: liest die UN/EDIFACT-Verzeichnisse (Codelisten
	/// UNCL, Segmente EDSD, Nachrichten TYP_D) eines Ordners in die Tabellen edifactqualifier,
	/// edifactsegment und edifactmessage des Mandanten (Verzeichnis). OK liest ein; der Dialog
	/// bleibt offen und zeigt, was eingetragen wurde.
	/// </summary>
	public class VerzeichnisseEintragenDialog : ZephirDialog
	{
		private readonly User user;
		// das Recht, Verzeichnisse einzutragen: Lizenz und Rolle des EDIFACT-Zuordnungseditors (EdifactMappingEditor)
		private DatensatzPermSet dsPermSet;
		private ZephirLabel laOrdner;
		private ZephirTextBox tbOrdner;
		private ZephirButton buOrdner;
		private ListBox lbProtokoll;

		public VerzeichnisseEintragenDialog(User user) : this(user, "")
		{
		}

		public VerzeichnisseEintragenDialog(User user, string pfad)
		{
			this.user = user;
			dsPermSet = new DatensatzPermSet("43", CallaTia.LizenzTyp.Edifactdevelopeditor, false, this);
			InitializeComponent();
			tbOrdner.Text = pfad ?? "";
			OkButton.Enabled = dsPermSet.New;
			OkButton.DialogResult = DialogResult.None;
			OkButton.Text = Sprachtools.Translate("Einlesen");
			OkButton.Click += new EventHandler(OkButton_Click);
			AbbrechenButton.Text = Sprachtools.Translate("Schließen");
		}

		public string Ordner
		{
			get { return tbOrdner.Text; }
			set { tbOrdner.Text = value; }
		}

		public ListBox Protokoll
		{
			get { return lbProtokoll; }
		}

		/// <summary>
		/// Liest die Verzeichnisse des gewählten Ordners ein und schreibt das Ergebnis ins Protokoll (ohne das Recht dazu nichts: null).
		/// </summary>
		public Verzeichnis Einlesen()
		{
			if (!dsPermSet.New)
				return null;
			if (!Directory.Exists(Ordner))
				throw new DirectoryNotFoundException(Sprachtools.Translate("Den Ordner {0} gibt es nicht.", Ordner));
			Verzeichnis verzeichnis = new Verzeichnis(user.Datenbankverbindung);
			verzeichnis.Einlesen(Ordner);
			lbProtokoll.Items.Add(Sprachtools.Translate("{0}: {1} Codelisten, {2} Segmente, {3} Nachrichten eingetragen", Ordner,
				verzeichnis.Codelisten, verzeichnis.Segmente, verzeichnis.Nachrichten));
			return verzeichnis;
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				Einlesen();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void buOrdner_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				dlg.Description = Sprachtools.Translate("Ordner mit den UN/EDIFACT-Verzeichnissen");
				dlg.SelectedPath = tbOrdner.Text;
				if (dlg.ShowDialog(this) == DialogResult.OK)
					tbOrdner.Text = dlg.SelectedPath;
			}
		}

		private void InitializeComponent()
		{
			laOrdner = new ZephirLabel();
			tbOrdner = new ZephirTextBox();
			buOrdner = new ZephirButton();
			lbProtokoll = new ListBox();
			SuspendLayout();
			laOrdner.Location = new System.Drawing.Point(12, 15);
			laOrdner.Size = new System.Drawing.Size(70, 21);
			laOrdner.Text = Sprachtools.Translate("Ordner");
			tbOrdner.Location = new System.Drawing.Point(88, 12);
			tbOrdner.Size = new System.Drawing.Size(360, 21);
			tbOrdner.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbOrdner.TabIndex = 0;
			buOrdner.Location = new System.Drawing.Point(454, 11);
			buOrdner.Size = new System.Drawing.Size(30, 23);
			buOrdner.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buOrdner.Text = "...";
			buOrdner.TabIndex = 1;
			buOrdner.Click += new EventHandler(buOrdner_Click);
			lbProtokoll.Location = new System.Drawing.Point(12, 44);
			lbProtokoll.Size = new System.Drawing.Size(472, 160);
			lbProtokoll.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lbProtokoll.TabIndex = 2;
			ClientSize = new System.Drawing.Size(496, 256);
			Controls.Add(laOrdner);
			Controls.Add(tbOrdner);
			Controls.Add(buOrdner);
			Controls.Add(lbProtokoll);
			Text = Sprachtools.Translate("EDIFACT-Verzeichnisse eintragen");
			ResumeLayout(false);
		}
	}
}
