using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace Mehrsprachigkeit
{
	/// <summary>
	/// Auswahl der Grundsprache (Tabelle sprache) und der eigenen Bezeichnung einer neuen Mandantensprache
	/// (SprachModul: Neu, Kopieren, Reiter "Neu"). OK nur mit gewählter Sprache und Bezeichnung.
	/// </summary>
	public class NeueSprache : Form
	{
		private Label lbSprache;
		private ComboBox cbSprache;
		private Label lbEigeneSprache;
		private TextBox tbEigeneSprache;
		private Button buOK;
		private Button buAbbrechen;

		public NeueSprache()
		{
			InitializeComponent();
			Text = Sprachtools.Translate("Neue Sprache");
			lbSprache.Text = Sprachtools.Translate("Sprache");
			lbEigeneSprache.Text = Sprachtools.Translate("Bezeichnung");
			buOK.Text = Sprachtools.Translate("OK");
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");

			if (User.Current == null)
				return;

			using (var rdr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aSprache FROM sprache ORDER BY aSprache"))
			{
				while (rdr.Read())
					cbSprache.Items.Add(rdr.GetString(0));
			}
			KnöpfeSetzen();
		}

		/// <summary>Die gewählte Grundsprache (sprache.aSprache).</summary>
		public string GewählteSprache
		{
			get { return cbSprache.SelectedItem == null ? "" : cbSprache.SelectedItem.ToString(); }
			set { cbSprache.SelectedItem = value; }
		}

		/// <summary>Die Bezeichnung der neuen Mandantensprache.</summary>
		public string EigeneSprache
		{
			get { return tbEigeneSprache.Text.Trim(); }
			set { tbEigeneSprache.Text = value; }
		}

		private void cbSprache_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ohne eigene Bezeichnung heißt die neue Sprache wie die gewählte.
			if (tbEigeneSprache.Text.Trim() == "")
				tbEigeneSprache.Text = GewählteSprache;
			KnöpfeSetzen();
		}

		private void tbEigeneSprache_TextChanged(object sender, EventArgs e)
		{
			KnöpfeSetzen();
		}

		private void KnöpfeSetzen()
		{
			buOK.Enabled = GewählteSprache != "" && EigeneSprache != "";
		}

		private void InitializeComponent()
		{
			lbSprache = new Label();
			cbSprache = new ComboBox();
			lbEigeneSprache = new Label();
			tbEigeneSprache = new TextBox();
			buOK = new Button();
			buAbbrechen = new Button();
			SuspendLayout();
			lbSprache.SetBounds(12, 15, 100, 20);
			lbSprache.Name = "lbSprache";
			cbSprache.SetBounds(120, 12, 250, 21);
			cbSprache.DropDownStyle = ComboBoxStyle.DropDownList;
			cbSprache.Name = "cbSprache";
			cbSprache.SelectedIndexChanged += cbSprache_SelectedIndexChanged;
			lbEigeneSprache.SetBounds(12, 45, 100, 20);
			lbEigeneSprache.Name = "lbEigeneSprache";
			tbEigeneSprache.SetBounds(120, 42, 250, 21);
			tbEigeneSprache.Name = "tbEigeneSprache";
			tbEigeneSprache.TextChanged += tbEigeneSprache_TextChanged;
			buOK.SetBounds(190, 80, 84, 26);
			buOK.DialogResult = DialogResult.OK;
			buOK.Name = "buOK";
			buAbbrechen.SetBounds(286, 80, 84, 26);
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.Name = "buAbbrechen";
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			ClientSize = new Size(384, 118);
			Controls.AddRange(new Control[] { lbSprache, cbSprache, lbEigeneSprache, tbEigeneSprache, buOK, buAbbrechen });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "NeueSprache";
			ResumeLayout(false);
		}
	}
}
