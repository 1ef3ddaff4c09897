using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace Mehrsprachigkeit
{
	/// <summary>
	/// Meldung der Plausibilitätsprüfung eines übersetzten Textes (Importieren.Plausi_Scanner_POST): lbMeldung nennt
	/// den Fehler, tbDeutsch zeigt das deutsche Original, tbFremdsprache den fremdsprachigen Text, den der Benutzer
	/// berichtigen kann. "OK" übernimmt ihn (DialogResult.OK), "Abbrechen" verwirft (DialogResult.Cancel).
	/// </summary>
	public class FehlerForm : Form
	{
		public Label lbMeldung;
		public TextBox tbDeutsch;
		public TextBox tbFremdsprache;
		private Label lbDeutsch;
		private Label lbFremdsprache;
		private Button buOK;
		private Button buAbbrechen;

		public FehlerForm()
		{
			InitializeComponent();
			Text = Sprachtools.S_Fehler;
			lbDeutsch.Text = Sprachtools.Translate("Deutsch");
			lbFremdsprache.Text = Sprachtools.Translate("Fremdsprache");
			buOK.Text = Sprachtools.Translate("OK");
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
		}

		private void InitializeComponent()
		{
			lbMeldung = new Label();
			lbDeutsch = new Label();
			tbDeutsch = new TextBox();
			lbFremdsprache = new Label();
			tbFremdsprache = new TextBox();
			buOK = new Button();
			buAbbrechen = new Button();
			SuspendLayout();
			lbMeldung.SetBounds(12, 12, 440, 40);
			lbMeldung.ForeColor = Color.Red;
			lbMeldung.Name = "lbMeldung";
			lbDeutsch.SetBounds(12, 58, 440, 18);
			lbDeutsch.Name = "lbDeutsch";
			tbDeutsch.SetBounds(12, 78, 440, 70);
			tbDeutsch.Multiline = true;
			tbDeutsch.ReadOnly = true;
			tbDeutsch.ScrollBars = ScrollBars.Vertical;
			tbDeutsch.Name = "tbDeutsch";
			lbFremdsprache.SetBounds(12, 156, 440, 18);
			lbFremdsprache.Name = "lbFremdsprache";
			tbFremdsprache.SetBounds(12, 176, 440, 70);
			tbFremdsprache.Multiline = true;
			tbFremdsprache.ScrollBars = ScrollBars.Vertical;
			tbFremdsprache.Name = "tbFremdsprache";
			buOK.SetBounds(272, 258, 84, 26);
			buOK.DialogResult = DialogResult.OK;
			buOK.Name = "buOK";
			buAbbrechen.SetBounds(368, 258, 84, 26);
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.Name = "buAbbrechen";
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			ClientSize = new Size(464, 296);
			Controls.AddRange(new Control[] { lbMeldung, lbDeutsch, tbDeutsch, lbFremdsprache, tbFremdsprache, buOK, buAbbrechen });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "FehlerForm";
			ResumeLayout(false);
		}
	}
}
