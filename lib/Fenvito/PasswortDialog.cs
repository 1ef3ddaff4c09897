using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace Fenvito
{
	/// <summary>
	/// Die Abfrage des internen Passworts vor geschützten Menüpunkten des Hauptfensters: OK schließt mit
	/// DialogResult.OK nur, wenn die Eingabe dem übergebenen Passwort gleicht; sonst bleibt der Dialog offen.
	/// </summary>
	public class PasswortDialog : ZephirDialog
	{
		private readonly string passwort;
		private Label laPasswort;
		private TextBox tbPasswort;

		public PasswortDialog(string Passwort)
		{
			this.passwort = Passwort ?? "";
			this.Text = Sprachtools.Translate("Passwort");
			this.ClientSize = new Size(300, 90);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.AcceptButton = this.OkButton;
			this.CancelButton = this.AbbrechenButton;

			this.laPasswort = new Label();
			this.laPasswort.Text = Sprachtools.Translate("Passwort");
			this.laPasswort.SetBounds(12, 15, 80, 20);
			this.tbPasswort = new TextBox();
			this.tbPasswort.UseSystemPasswordChar = true;
			this.tbPasswort.SetBounds(96, 12, 190, 20);
			this.Controls.Add(this.laPasswort);
			this.Controls.Add(this.tbPasswort);
			// das Feld kommt nach den Schaltflächen der Basis: der Dialog öffnet mit dem Fokus darin, nicht auf OK
			this.ActiveControl = this.tbPasswort;

			this.OkButton.DialogResult = DialogResult.None;
			this.OkButton.Click += delegate { Prüfen(); };
		}

		/// <summary>
		/// true und schließen, wenn die Eingabe stimmt; sonst ein Hinweis, und die Eingabe wird geleert.
		/// </summary>
		private bool Prüfen()
		{
			if (tbPasswort.Text == passwort)
			{
				this.DialogResult = DialogResult.OK;
				return true;
			}
			MessageBox.Show(this, Sprachtools.Translate("Das Passwort ist falsch."), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
			tbPasswort.Text = "";
			tbPasswort.Focus();
			return false;
		}
	}
}
