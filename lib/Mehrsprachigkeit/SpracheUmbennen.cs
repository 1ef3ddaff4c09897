using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace Mehrsprachigkeit
{
	/// <summary>
	/// Neue Bezeichnung einer Mandantensprache (SprachModul: Umbenennen, Doppelklick auf den Reiter): zeigt
	/// Grundsprache, Landeseinstellung und ISO-Code, EigeneSprache ist die eingegebene Bezeichnung.
	/// </summary>
	public class SpracheUmbennen : Form
	{
		private Label lbBasisSprache;
		private TextBox tbBasisSprache;
		private Label lbCultureName;
		private TextBox tbCultureName;
		private Label lbISO;
		private TextBox tbISO;
		private Label lbEigeneSprache;
		private TextBox tbEigeneSprache;
		private Button buOK;
		private Button buAbbrechen;

		public SpracheUmbennen(string EigeneSprache, string BasisSprache, string CultureName, string ISO639_2B)
		{
			InitializeComponent();
			Text = Sprachtools.Translate("Umbenennen");
			lbBasisSprache.Text = Sprachtools.Translate("Sprache");
			lbCultureName.Text = Sprachtools.Translate("Landeseinstellung");
			lbISO.Text = Sprachtools.Translate("ISO 639-2");
			lbEigeneSprache.Text = Sprachtools.Translate("Bezeichnung");
			buOK.Text = Sprachtools.Translate("OK");
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");

			tbBasisSprache.Text = BasisSprache;
			tbCultureName.Text = CultureName;
			tbISO.Text = ISO639_2B;
			tbEigeneSprache.Text = EigeneSprache;
		}

		/// <summary>Die neue Bezeichnung der Sprache.</summary>
		public string EigeneSprache
		{
			get { return tbEigeneSprache.Text.Trim(); }
		}

		private void tbEigeneSprache_TextChanged(object sender, EventArgs e)
		{
			buOK.Enabled = EigeneSprache != "";
		}

		private void InitializeComponent()
		{
			lbBasisSprache = new Label();
			tbBasisSprache = new TextBox();
			lbCultureName = new Label();
			tbCultureName = new TextBox();
			lbISO = new Label();
			tbISO = new TextBox();
			lbEigeneSprache = new Label();
			tbEigeneSprache = new TextBox();
			buOK = new Button();
			buAbbrechen = new Button();
			SuspendLayout();
			lbBasisSprache.SetBounds(12, 15, 120, 20);
			tbBasisSprache.SetBounds(140, 12, 230, 21);
			tbBasisSprache.ReadOnly = true;
			tbBasisSprache.TabStop = false;
			lbCultureName.SetBounds(12, 45, 120, 20);
			tbCultureName.SetBounds(140, 42, 230, 21);
			tbCultureName.ReadOnly = true;
			tbCultureName.TabStop = false;
			lbISO.SetBounds(12, 75, 120, 20);
			tbISO.SetBounds(140, 72, 230, 21);
			tbISO.ReadOnly = true;
			tbISO.TabStop = false;
			lbEigeneSprache.SetBounds(12, 105, 120, 20);
			tbEigeneSprache.SetBounds(140, 102, 230, 21);
			tbEigeneSprache.Name = "tbEigeneSprache";
			tbEigeneSprache.TextChanged += tbEigeneSprache_TextChanged;
			buOK.SetBounds(190, 140, 84, 26);
			buOK.DialogResult = DialogResult.OK;
			buOK.Name = "buOK";
			buAbbrechen.SetBounds(286, 140, 84, 26);
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.Name = "buAbbrechen";
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			ClientSize = new Size(384, 178);
			Controls.AddRange(new Control[] { lbBasisSprache, tbBasisSprache, lbCultureName, tbCultureName, lbISO, tbISO, lbEigeneSprache, tbEigeneSprache, buOK, buAbbrechen });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ActiveControl = tbEigeneSprache;
			Name = "SpracheUmbennen";
			ResumeLayout(false);
		}
	}
}
