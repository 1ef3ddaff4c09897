using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WaWi.Belege.UBLXML;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.Verkauf
{
	/// <summary>
	/// Export aller Rechnungen und Gutschriften eines Zeitraums, die noch nicht als exportiert gelten, als
	/// elektronische Rechnung in der Art der WaWi-Einrichtung: UBL über UBLXMLExport (Datei im Exportverzeichnis der
	/// Einrichtung oder Webservice), sonst ZUGFeRD-XML in das gewählte Verzeichnis; danach gelten sie als exportiert.
	/// Ohne die Lizenz, mit der die Verkaufsbelege ihre Exportpunkte zeigen, öffnet es nicht (LicenseException).
	/// </summary>
	public class ElektronischeRechnungExportForm : Form
	{
		private readonly User user;
		private readonly WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung we;
		private WinFormsDateTimePicker dateVon;
		private WinFormsDateTimePicker dateBis;
		private TextBox tbVerzeichnis;
		private Button buExport;
		private Button buSchließen;
		private Label lbErgebnis;

		public ElektronischeRechnungExportForm(User User, WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung WE)
		{
			if (CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp._3eqsc8fbrrbkwwxy8ahoe) == 0)
				throw new CallaTia.LicenseException(CallaTia.LizenzTyp._3eqsc8fbrrbkwwxy8ahoe);
			this.user = User;
			this.we = WE;
			InitializeComponent();
			dateVon.Value = DateTime.Today.AddMonths(-1);
			dateBis.Value = DateTime.Today;
			tbVerzeichnis.Text = we != null ? we.DokPfadERechnungExport : "";
		}

		private void InitializeComponent()
		{
			dateVon = new WinFormsDateTimePicker();
			dateBis = new WinFormsDateTimePicker();
			tbVerzeichnis = new TextBox();
			buExport = new Button();
			buSchließen = new Button();
			lbErgebnis = new Label();
			Label lbVon = new Label();
			Label lbBis = new Label();
			Label lbVerzeichnis = new Label();

			lbVon.Text = Sprachtools.Translate("Von");
			lbVon.SetBounds(12, 15, 90, 20);
			dateVon.Format = dateBis.Format = DateTimePickerFormat.Short;
			dateVon.SetBounds(110, 12, 150, 20);
			lbBis.Text = Sprachtools.Translate("Bis");
			lbBis.SetBounds(12, 43, 90, 20);
			dateBis.SetBounds(110, 40, 150, 20);
			lbVerzeichnis.Text = Sprachtools.Translate("Verzeichnis");
			lbVerzeichnis.SetBounds(12, 71, 90, 20);
			tbVerzeichnis.SetBounds(110, 68, 300, 20);
			lbErgebnis.SetBounds(12, 100, 400, 20);
			buExport.Text = Sprachtools.Translate("Exportieren");
			buExport.SetBounds(230, 130, 88, 24);
			buExport.Click += buExport_Click;
			buSchließen.Text = Sprachtools.Translate("Schließen");
			buSchließen.SetBounds(324, 130, 88, 24);
			buSchließen.DialogResult = DialogResult.Cancel;
			buSchließen.Click += delegate { Close(); };

			Controls.AddRange(new Control[] { lbVon, dateVon, lbBis, dateBis, lbVerzeichnis, tbVerzeichnis, lbErgebnis, buExport, buSchließen });
			CancelButton = buSchließen;
			ClientSize = new System.Drawing.Size(424, 166);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "ElektronischeRechnungExportForm";
			Text = Sprachtools.Translate("Export: alle Rechnungen");
		}

		/// <summary>Die IDs der Rechnungen und Gutschriften des Zeitraums, die noch nicht exportiert sind.</summary>
		private IList OffeneRechnungen()
		{
			return user.Datenbankverbindung.getSingleColumn(
				"SELECT BelegID FROM einkaufbeleg WHERE BelegTyp IN (?,?) AND dateAusgang>=? AND dateAusgang<? AND eUBLXMLExportstatus=0 ORDER BY BelegID",
				new Parameter("Rechnung", (int)BelegTyp.Ausgangsrechnung),
				new Parameter("Gutschrift", (int)BelegTyp.Gutschrift),
				new Parameter("Von", dateVon.Value.Date),
				new Parameter("Bis", dateBis.Value.Date.AddDays(1)));
		}

		private void buExport_Click(object sender, EventArgs e)
		{
			string verzeichnis = tbVerzeichnis.Text.Trim();
			if (verzeichnis.Length == 0 || !Directory.Exists(verzeichnis))
			{
				MessageBox.Show(this, Sprachtools.Translate("Das Verzeichnis existiert nicht."), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			int anzahl = 0;
			BelegController bc = BelegController.CreateBelegControllerStrong(false);
			foreach (object id in OffeneRechnungen())
			{
				BelegBase beleg = bc.Lade_Beleg(Convert.ToInt32(id));
				if (beleg == null)
					continue;
				// UBL schreibt (oder sendet) die Datei selbst, wie die WaWi-Einrichtung es sagt; sonst die ZUGFeRD-XML
				if (we.ElektronischeRechnungArt.ID == ElektronischeRechnungArt.UBLXML.ID)
					new UBLXMLExport(user, beleg, we, true);
				else
				{
					ZugferdXMLExport export = new ZugferdXMLExport(user, beleg, we, true);
					File.WriteAllText(Path.Combine(verzeichnis, Path.ChangeExtension(export.PDFName, ".xml")), export.XML);
				}
				beleg.QueryEditmode();
				beleg.Rechnungexportiert = true;
				beleg.Save();
				beleg.LeaveEditmode();
				anzahl++;
			}
			lbErgebnis.Text = Sprachtools.Translate("{0} Rechnungen exportiert.", anzahl);
		}
	}
}
