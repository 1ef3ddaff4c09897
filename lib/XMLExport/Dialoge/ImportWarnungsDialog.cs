using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace XMLExport.Dialoge
{
	/// <summary>
	/// Die Warnung vor einem Import: er schreibt neue Datensätze in den Mandanten, die nicht zurückgenommen werden; OK
	/// importiert, Abbrechen nicht.
	/// </summary>
	public class ImportWarnungsDialog : Form
	{
		public ImportWarnungsDialog()
		{
			Text = Sprachtools.Translate("Import");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new System.Drawing.Size(400, 110);

			Label text = new Label
			{
				Left = 12, Top = 12, Width = 376, Height = 52,
				Text = Sprachtools.Translate("Der Import legt neue Datensätze im Mandanten an; er kann nicht rückgängig gemacht werden. Bitte sichern Sie vorher die Datenbank.\nSoll der Import beginnen?")
			};
			Button ok = new Button { Left = 232, Top = 76, Width = 75, Text = Sprachtools.Translate("OK"), DialogResult = DialogResult.OK };
			Button abbrechen = new Button { Left = 313, Top = 76, Width = 75, Text = Sprachtools.Translate("Abbrechen"), DialogResult = DialogResult.Cancel };
			Controls.AddRange(new Control[] { text, ok, abbrechen });
			AcceptButton = ok;
			CancelButton = abbrechen;
		}
	}
}
