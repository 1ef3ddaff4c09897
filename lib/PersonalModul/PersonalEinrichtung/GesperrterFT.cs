using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.PersonalEinrichtung
{
	/// <summary>
	/// Sperrt einen Feiertag des Systems (gesetzlich oder beweglich) für das Bundesland oder gibt ihn frei: der
	/// Aufrufer setzt ckbxDeaktivieren nach dem Status des Feiertags und übernimmt ihn nach OK.
	/// </summary>
	public class GesperrterFT : ZephirBaseDialog
	{
		public readonly ZephirCheckBox ckbxDeaktivieren = new ZephirCheckBox();

		public GesperrterFT()
		{
			Text = Sprachtools.Translate("Feiertag sperren");
			ClientSize = new Size(300, 90);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;

			ckbxDeaktivieren.Text = Sprachtools.Translate("Feiertag deaktivieren");
			ckbxDeaktivieren.Location = new Point(16, 16);
			ckbxDeaktivieren.Size = new Size(268, 20);
			Controls.Add(ckbxDeaktivieren);

			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(112, 54), Size = new Size(80, 24) };
			Button abbrechen = new Button { Text = Sprachtools.Translate("Abbrechen"), DialogResult = DialogResult.Cancel, Location = new Point(204, 54), Size = new Size(80, 24) };
			Controls.Add(ok);
			Controls.Add(abbrechen);
			AcceptButton = ok;
			CancelButton = abbrechen;
		}
	}
}
