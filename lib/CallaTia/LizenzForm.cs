using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace CallaTia
{
	/// <summary>
	/// Hilfe > Lizenzdatei: zeigt, was die Lizenz meldet (Lizenznummer, Schlüsseltyp, Inhaber, Schlüsselserver,
	/// Ablaufdatum, letzter Fehler). Ohne Schlüssel steht dort "keine Lizenz"; der Dialog ändert nichts.
	/// </summary>
	public partial class LizenzForm : ZephirDialog
	{
		private readonly ListView lvLizenz = new ListView();

		public LizenzForm(Lizenz Lizenz)
		{
			Text = Sprachtools.Translate("Lizenzdatei");
			Width = 480;
			Height = 300;
			AbbrechenButton.Visible = false;
			lvLizenz.Dock = DockStyle.Fill;
			lvLizenz.View = View.Details;
			lvLizenz.Columns.Add(Sprachtools.Translate("Eigenschaft"), 160);
			lvLizenz.Columns.Add(Sprachtools.Translate("Wert"), 280);
			Controls.Add(lvLizenz);
			lvLizenz.BringToFront();
			foreach (string[] zeile in Angaben(Lizenz))
				lvLizenz.Items.Add(new ListViewItem(zeile));
		}

		/// <summary>Die Angaben der Lizenz, je Zeile Bezeichnung und Wert.</summary>
		public static string[][] Angaben(Lizenz Lizenz)
		{
			bool gültig = Lizenz != null && Lizenz.bValid;
			DateTime ende = Lizenzen.Get_EndDate();
			return new string[][]
			{
				new string[] { Sprachtools.Translate("Lizenz"), gültig ? Sprachtools.Translate("gültig") : Sprachtools.Translate("keine Lizenz") },
				new string[] { Sprachtools.Translate("Lizenznummer"), Lizenzen.Get_LizenzNr(Lizenz) },
				new string[] { Sprachtools.Translate("Schlüsseltyp"), Lizenzen.Get_DongleType(Lizenz) },
				new string[] { Sprachtools.Translate("Inhaber"), gültig ? Lizenz.Owner : "" },
				new string[] { Sprachtools.Translate("Schlüsselserver"), gültig ? Lizenz.KeyServer : "" },
				new string[] { Sprachtools.Translate("Gültig bis"), ende == DateTime.MinValue ? "" : ende.ToShortDateString() },
				new string[] { Sprachtools.Translate("Letzter Fehler"), Lizenzen.Get_LastError() },
			};
		}
	}
}
