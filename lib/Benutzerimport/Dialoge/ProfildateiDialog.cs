using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace Benutzerimport.Dialoge
{
	/// <summary>
	/// Fragt beim Erstellen einer Profildatei (Importdialog, Profil > Profildatei erstellen) den Pfad der .zpd-Datei und
	/// den Lizenzschlüssel ab, mit dem Profildatei.ProfildateiGenerieren sie schreibt. OK schließt nur mit beidem.
	/// </summary>
	public class ProfildateiDialog : Form
	{
		private readonly TextBox tbPfad = new TextBox();
		private readonly TextBox tbLizenzschlüssel = new TextBox();
		private readonly Button buSuchen = new Button();
		private readonly Button buOK = new Button();
		private readonly Button buAbbrechen = new Button();

		public ProfildateiDialog()
		{
			Text = Sprachtools.Translate("Profildatei erstellen");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(420, 130);

			Label lbPfad = new Label { Text = Sprachtools.Translate("Profildatei"), Location = new Point(10, 15), AutoSize = true };
			tbPfad.SetBounds(110, 12, 230, 20);
			buSuchen.SetBounds(346, 10, 64, 24);
			buSuchen.Text = "...";
			buSuchen.Click += new EventHandler(buSuchen_Click);
			Label lbSchlüssel = new Label { Text = Sprachtools.Translate("Lizenzschlüssel"), Location = new Point(10, 50), AutoSize = true };
			tbLizenzschlüssel.SetBounds(110, 47, 300, 20);
			buOK.SetBounds(250, 92, 75, 26);
			buOK.Text = Sprachtools.Translate("OK");
			buOK.Click += new EventHandler(buOK_Click);
			buAbbrechen.SetBounds(335, 92, 75, 26);
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			buAbbrechen.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { lbPfad, tbPfad, buSuchen, lbSchlüssel, tbLizenzschlüssel, buOK, buAbbrechen });
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
		}

		/// <summary>
		/// Der Pfad der zu schreibenden Profildatei.
		/// </summary>
		public string Pfad
		{
			get { return tbPfad.Text; }
			set { tbPfad.Text = value; }
		}

		/// <summary>
		/// Der Lizenzschlüssel, für den die Profildatei geschrieben wird.
		/// </summary>
		public string Lizenzschlüssel
		{
			get { return tbLizenzschlüssel.Text; }
			set { tbLizenzschlüssel.Text = value; }
		}

		private void buSuchen_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog sfd = new SaveFileDialog())
			{
				sfd.Title = Sprachtools.Translate("Profildatei speichern");
				sfd.Filter = "Profildateien (*.zpd)|*.zpd";
				if (sfd.ShowDialog(this) == DialogResult.OK)
					tbPfad.Text = sfd.FileName;
			}
		}

		private void buOK_Click(object sender, EventArgs e)
		{
			if (Pfad.Trim().Length == 0 || Lizenzschlüssel.Trim().Length == 0)
				return;
			DialogResult = DialogResult.OK;
		}
	}
}
