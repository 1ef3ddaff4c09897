using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PIMModul.Nachrichten
{
	/// <summary>
	/// Fragt beim Ablehnen einer zugesandten Aufgabe den Grund ab; OK gibt ihn in Ablehnungsgrund zurück.
	/// </summary>
	public class AblehnungsgrundDialog : ZephirDialog
	{
		private readonly TextBox tbGrund = new TextBox();
		private readonly Label laGrund = new Label();

		public AblehnungsgrundDialog()
		{
			Text = Sprachtools.Translate("Aufgabe ablehnen");
			Width = 400;
			Height = 220;
			laGrund.Text = Sprachtools.Translate("Grund der Ablehnung:");
			laGrund.Dock = DockStyle.Top;
			tbGrund.Multiline = true;
			tbGrund.Dock = DockStyle.Fill;
			Controls.Add(tbGrund);
			Controls.Add(laGrund);
			tbGrund.BringToFront();
		}

		public string Ablehnungsgrund
		{
			get { return tbGrund.Text; }
		}
	}
}
