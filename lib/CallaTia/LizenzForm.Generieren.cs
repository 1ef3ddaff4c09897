using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace CallaTia
{
	/// <summary>
	/// Die Eingaben zum Generieren einer Spezialberichtslizenz (SpezialBerichteFormular.LizenzGenerieren):
	/// Gültig bis, Kunde, Schlüssel-ID, Verzeichnis, Passwort. Generiert wird über
	/// Lizenzen.CheckExtendedFeature(-2, ...); der Dialog nimmt nur die Werte auf.
	/// </summary>
	public partial class LizenzForm
	{
		public ZephirDatePicker datePicker1;
		public TextBox tbKunde;
		public TextBox tbKeyID;
		public TextBox tbVerzeichnis;
		public TextBox tbPassword;

		public LizenzForm()
		{
			Text = Sprachtools.Translate("Lizenz generieren");
			Width = 420;
			Height = 240;
			datePicker1 = new ZephirDatePicker();
			tbKunde = new TextBox();
			tbKeyID = new TextBox();
			tbVerzeichnis = new TextBox();
			tbPassword = new TextBox();
			tbPassword.UseSystemPasswordChar = true;
			string[] texte = { "Gültig bis", "Kunde", "Schlüssel-ID", "Verzeichnis", "Passwort" };
			Control[] felder = { datePicker1, tbKunde, tbKeyID, tbVerzeichnis, tbPassword };
			for (int i = 0; i < felder.Length; i++)
			{
				Label lb = new Label();
				lb.Text = Sprachtools.Translate(texte[i]);
				lb.SetBounds(10, 14 + i * 28, 100, 20);
				felder[i].SetBounds(115, 12 + i * 28, 270, 20);
				Controls.Add(lb);
				Controls.Add(felder[i]);
			}
		}
	}
}
