using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lieferantenkatalog
{
	/// <summary>
	/// Fragt, ob zum Artikel einer Einkaufsposition ein Katalogartikel angelegt wird, mit Bestellnummer und
	/// Bezeichnungen (vorbelegt, änderbar). "Ja" legt an (Yes), "Nein" nicht (No).
	/// </summary>
	public class KatalogartikelNeuForm : ZephirDialog
	{
		public ZephirTextBox tbBestellnummer;
		public ZephirTextBox tbBez1;
		public ZephirTextBox tbBez2;

		public KatalogartikelNeuForm(string Bestellnummer, string Bezeichnung1, string Bezeichnung2)
		{
			tbBestellnummer = new ZephirTextBox { Location = new System.Drawing.Point(110, 40), Width = 300, Text = Bestellnummer };
			tbBez1 = new ZephirTextBox { Location = new System.Drawing.Point(110, 70), Width = 300, Text = Bezeichnung1 };
			tbBez2 = new ZephirTextBox { Location = new System.Drawing.Point(110, 100), Width = 300, Text = Bezeichnung2 };
			Controls.Add(new Label { Text = Sprachtools.Translate("Für diesen Artikel gibt es keinen Katalogartikel. Soll einer angelegt werden?"), Location = new System.Drawing.Point(8, 10), AutoSize = true });
			Controls.Add(new Label { Text = Sprachtools.Translate("Bestellnummer"), Location = new System.Drawing.Point(8, 43), AutoSize = true });
			Controls.Add(new Label { Text = Sprachtools.Translate("Bezeichnung 1"), Location = new System.Drawing.Point(8, 73), AutoSize = true });
			Controls.Add(new Label { Text = Sprachtools.Translate("Bezeichnung 2"), Location = new System.Drawing.Point(8, 103), AutoSize = true });
			Controls.Add(tbBestellnummer);
			Controls.Add(tbBez1);
			Controls.Add(tbBez2);
			Button buJa = new Button { Text = Sprachtools.Translate("Ja"), DialogResult = DialogResult.Yes, Location = new System.Drawing.Point(254, 135) };
			Button buNein = new Button { Text = Sprachtools.Translate("Nein"), DialogResult = DialogResult.No, Location = new System.Drawing.Point(335, 135) };
			Controls.Add(buJa);
			Controls.Add(buNein);
			AcceptButton = buJa;
			CancelButton = buNein;
			ClientSize = new System.Drawing.Size(420, 170);
			Text = Sprachtools.Translate("Katalogartikel anlegen");
		}
	}
}
