using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using Webshop.Shopware;
using WindowsControlLibrary.Globalization;

namespace Webshop
{
	/// <summary>
	/// Lager > Export für Webshop: die Verbindung zur Datenbank des Shops (Server, Port, Datenbank, Benutzer,
	/// Passwort), der Modus (alles, nur Lagerbestand, nur Preise) und "Exportieren" (<see cref="WebshopExport"/>);
	/// darunter das Ergebnis.
	/// </summary>
	public class WebshopExportFormular : Form
	{
		private readonly TextBox tbServer = new TextBox { Text = "localhost" };
		private readonly TextBox tbPort = new TextBox { Text = "3306" };
		private readonly TextBox tbDatenbank = new TextBox();
		private readonly TextBox tbBenutzer = new TextBox();
		private readonly TextBox tbPasswort = new TextBox { UseSystemPasswordChar = true };
		private readonly ComboBox cobModus = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly Button buExportieren = new Button();
		private readonly Label lbErgebnis = new Label();

		public WebshopExportFormular()
		{
			Text = Sprachtools.Translate("Export für Webshop");
			Size = new Size(460, 320);
			int y = 10;
			foreach (var feld in new[] { Tuple.Create("Server", (Control)tbServer), Tuple.Create("Port", (Control)tbPort), Tuple.Create("Datenbank", (Control)tbDatenbank),
				Tuple.Create("Benutzer", (Control)tbBenutzer), Tuple.Create("Passwort", (Control)tbPasswort), Tuple.Create("Export", (Control)cobModus) })
			{
				Controls.Add(new Label { Text = Sprachtools.Translate(feld.Item1), Location = new Point(10, y + 3), Width = 100 });
				feld.Item2.Location = new Point(115, y);
				feld.Item2.Width = 300;
				Controls.Add(feld.Item2);
				y += 28;
			}
			cobModus.Items.AddRange(new object[] { Sprachtools.Translate("Artikel, Bestand und Preise"), Sprachtools.Translate("Lagerbestand"), Sprachtools.Translate("Preise") });
			cobModus.SelectedIndex = 0;
			buExportieren.Text = Sprachtools.Translate("Exportieren");
			buExportieren.Location = new Point(115, y + 4);
			buExportieren.Width = 140;
			buExportieren.Click += delegate
			{
				try
				{
					Exportieren();
				}
				catch (Exception ex)
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
				}
			};
			Controls.Add(buExportieren);
			lbErgebnis.Location = new Point(10, y + 40);
			lbErgebnis.Size = new Size(420, 60);
			Controls.Add(lbErgebnis);
		}

		public TextBox Server => tbServer;
		public TextBox Port => tbPort;
		public TextBox Datenbank => tbDatenbank;
		public TextBox Benutzer => tbBenutzer;
		public TextBox Passwort => tbPasswort;
		public ComboBox Modus => cobModus;
		public string Ergebnis => lbErgebnis.Text;

		/// <summary>Der gewählte Modus des Exports.</summary>
		public swModus GewählterModus
		{
			get
			{
				switch (cobModus.SelectedIndex)
				{
					case 1: return swModus.Lagerbestand;
					case 2: return swModus.Preis;
					default: return swModus.alle;
				}
			}
		}

		/// <summary>Verbindet sich mit der Shop-Datenbank und exportiert im gewählten Modus.</summary>
		public void Exportieren()
		{
			using (DB_Connection shop = new DB_Connection(tbDatenbank.Text, tbServer.Text, uint.Parse(tbPort.Text), tbBenutzer.Text, tbPasswort.Text))
			{
				WebshopExport export = new WebshopExport(shop);
				export.Exportieren(GewählterModus);
				lbErgebnis.Text = Sprachtools.Translate("Neu angelegt") + ": " + export.Neu + "\r\n" + Sprachtools.Translate("Geändert") + ": " + export.Geändert
					+ "\r\n" + Sprachtools.Translate("Nur im Shop") + ": " + export.NurImShop;
			}
		}
	}
}
