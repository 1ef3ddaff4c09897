using System.Reflection;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace Fenvito
{
	/// <summary>
	/// Hilfe > Info Programm: Programmversion, Lizenzinhaber, Lizenznummer und Schlüsselserver, wie die Lizenz
	/// sie meldet (ohne Schlüssel leer).
	/// </summary>
	public class AboutDialog : ZephirDialog
	{
		private readonly Label lbInfo = new Label();

		public AboutDialog(string Owner, string LizenzNr, string KeyServer)
		{
			Text = Sprachtools.Translate("Info");
			Width = 420;
			Height = 240;
			AbbrechenButton.Visible = false;
			lbInfo.Dock = DockStyle.Fill;
			lbInfo.Padding = new Padding(12);
			lbInfo.Text = Sprachtools.Translate("Version") + ": " + Assembly.GetExecutingAssembly().GetName().Version + "\n\n"
				+ Sprachtools.Translate("Lizenzinhaber") + ": " + Owner + "\n"
				+ Sprachtools.Translate("Lizenznummer") + ": " + LizenzNr + "\n"
				+ Sprachtools.Translate("Schlüsselserver") + ": " + KeyServer;
			Controls.Add(lbInfo);
			lbInfo.BringToFront();
		}

		public string Info => lbInfo.Text;
	}
}
