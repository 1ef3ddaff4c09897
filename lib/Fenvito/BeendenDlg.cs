using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace Fenvito
{
	/// <summary>
	/// Die Frage beim Schließen des Hauptfensters: OK beendet das Programm (beim Mandantenwechsel, Wert über 0,
	/// startet es danach neu mit der Anmeldung), Abbrechen lässt das Hauptfenster offen.
	/// </summary>
	public class BeendenDlg : ZephirDialog
	{
		private Label laFrage;

		public BeendenDlg(int Mandantenwechsel)
		{
			this.Text = Mandantenwechsel > 0 ? Sprachtools.Translate("Mandantenwechsel") : Sprachtools.Translate("Beenden");
			this.ClientSize = new Size(340, 110);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.AcceptButton = this.OkButton;
			this.CancelButton = this.AbbrechenButton;

			this.laFrage = new Label();
			this.laFrage.Dock = DockStyle.Fill;
			this.laFrage.TextAlign = ContentAlignment.MiddleCenter;
			this.laFrage.Text = Mandantenwechsel > 0
				? Sprachtools.Translate("Wollen Sie ZEPHIR Avenue beenden und sich bei einem anderen Mandanten anmelden?")
				: Sprachtools.Translate("Wollen Sie ZEPHIR Avenue beenden?");
			this.Controls.Add(this.laFrage);
			this.laFrage.BringToFront();
		}
	}
}
