using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace Mehrsprachigkeit
{
	/// <summary>
	/// Rückfrage, bevor die Sprachverwaltung eine Sprache mit allen ihren Texten löscht: "Ja" gibt DialogResult.Yes,
	/// "Nein" DialogResult.No.
	/// </summary>
	public class SicherheitsabfrageFom : Form
	{
		private Label lbAchtung;
		private Label lbFrage;
		private Button buJa;
		private Button buNein;

		public SicherheitsabfrageFom(string Sprache)
		{
			InitializeComponent();
			Text = Sprachtools.S_ZEPHIR_Sicherheit;
			lbAchtung.Text = Sprachtools.Translate("Achtung!");
			lbFrage.Text = Sprachtools.Translate("Die Sprache '{0}' wird mit allen ihren Texten gelöscht.", Sprache) + "\r\n\r\n"
				+ Sprachtools.Translate("Möchten Sie fortfahren?");
			buJa.Text = Sprachtools.S_Ja;
			buNein.Text = Sprachtools.S_Nein;
		}

		private void InitializeComponent()
		{
			lbAchtung = new Label();
			lbFrage = new Label();
			buJa = new Button();
			buNein = new Button();
			SuspendLayout();
			lbAchtung.Font = new Font(Font, FontStyle.Bold);
			lbAchtung.ForeColor = Color.Red;
			lbAchtung.SetBounds(16, 12, 360, 22);
			lbAchtung.Name = "lbAchtung";
			lbFrage.SetBounds(16, 40, 360, 80);
			lbFrage.Name = "lbFrage";
			buJa.SetBounds(196, 132, 84, 26);
			buJa.DialogResult = DialogResult.Yes;
			buJa.Name = "buJa";
			buNein.SetBounds(292, 132, 84, 26);
			buNein.DialogResult = DialogResult.No;
			buNein.Name = "buNein";
			AcceptButton = buNein;
			CancelButton = buNein;
			ClientSize = new Size(392, 172);
			Controls.AddRange(new Control[] { lbAchtung, lbFrage, buJa, buNein });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "SicherheitsabfrageFom";
			ResumeLayout(false);
		}
	}
}
