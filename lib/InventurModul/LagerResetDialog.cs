using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace InventurModul
{
	/// <summary>
	/// Rückfrage vor dem Zurücksetzen der Lagerbestände (Datei > Dienste): label2 nennt, was der Dienst tut (die
	/// Belege-Löschung setzt dort ihren eigenen Text), "Ja" gibt DialogResult.Yes, "Nein" DialogResult.No.
	/// </summary>
	public class LagerResetDialog : Form
	{
		public Label label1;
		public Label label2;
		private Button buJa;
		private Button buNein;

		public LagerResetDialog()
		{
			InitializeComponent();
			Text = Sprachtools.Translate("Achtung");
			label1.Text = Sprachtools.Translate("Achtung!");
			label2.Text = Sprachtools.Translate("Dieser Dienst setzt alle Lagerbestände auf 0\r\nund löscht alle Lagerobjekte!") + "\r\n\r\n"
				+ Sprachtools.Translate("Möchten Sie fortfahren?");
			buJa.Text = Sprachtools.Translate("Ja");
			buNein.Text = Sprachtools.Translate("Nein");
		}

		private void InitializeComponent()
		{
			label1 = new Label();
			label2 = new Label();
			buJa = new Button();
			buNein = new Button();
			SuspendLayout();
			label1.Font = new Font(Font, FontStyle.Bold);
			label1.ForeColor = Color.Red;
			label1.SetBounds(16, 12, 360, 22);
			label1.Name = "label1";
			label2.SetBounds(16, 40, 360, 80);
			label2.Name = "label2";
			buJa.SetBounds(196, 132, 84, 26);
			buJa.Name = "buJa";
			buJa.DialogResult = DialogResult.Yes;
			buNein.SetBounds(292, 132, 84, 26);
			buNein.Name = "buNein";
			buNein.DialogResult = DialogResult.No;
			AcceptButton = buNein;
			CancelButton = buNein;
			ClientSize = new Size(392, 172);
			Controls.AddRange(new Control[] { label1, label2, buJa, buNein });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "LagerResetDialog";
			ResumeLayout(false);
		}
	}
}
