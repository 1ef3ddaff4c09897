using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Mandanten
{
	/// <summary>
	/// Die allgemeine Einrichtung des Mandanten (Tabelle zephireinrichtung, eine Zeile): Nachkommastellen
	/// von Mengen, Einzelpreisen (auch der Produktion und des Verkaufs), Beträgen, Zeiten und Umrechnungsfaktoren, die Auflösung des Etikettendruckers und
	/// das Programm der Fernsteuerung. Speichern schreibt die Zeile und lädt
	/// <see cref="ZephirEinrichtung.ZephirEinrichtung"/> neu, Verwerfen schließt ohne zu speichern.
	/// Läuft als MDI-Fenster oder mit ShowDialog.
	/// </summary>
	public class ZephirEinrichtungFormular : Form
	{
		private const string Spalten = "MengenangabenNKS,MengenAnzeigeMinNKS,EinzelpreiseNKS,WaehrungsangabenNKS,UmrechnungsfaktorMengeNKS,EtikettendruckerDPI,aFernsteuerungsExecutable," +
			"MengenangabenNKS_PPS,EinzelpreiseNKS_PPS,EinzelpreiseNKS_VK,ZeitangabenNKS";

		private readonly NumericUpDown nudMengen;
		private readonly NumericUpDown nudMengenMin;
		private readonly NumericUpDown nudMengenPPS;
		private readonly NumericUpDown nudEinzelpreisePPS;
		private readonly NumericUpDown nudEinzelpreiseVK;
		private readonly NumericUpDown nudZeit;
		private readonly NumericUpDown nudEinzelpreise;
		private readonly NumericUpDown nudWährung;
		private readonly NumericUpDown nudUmrechnung;
		private readonly NumericUpDown nudDPI;
		private readonly TextBox tbFernsteuerung;
		private readonly Button buSpeichern;
		private readonly Button buVerwerfen;

		private int zeile;

		public ZephirEinrichtungFormular()
		{
			Text = Sprachtools.Translate("ZEPHIR Einrichtung");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(460, 430);

			nudMengen = Zahlfeld(Sprachtools.Translate("Nachkommastellen Mengenangaben"), 0, 6);
			nudMengenMin = Zahlfeld(Sprachtools.Translate("Mindestens angezeigte Nachkommastellen Mengen"), 0, 6);
			nudEinzelpreise = Zahlfeld(Sprachtools.Translate("Nachkommastellen Einzelpreise"), 0, 6);
			nudMengenPPS = Zahlfeld(Sprachtools.Translate("Nachkommastellen Mengen Produktion"), 0, 6);
			nudEinzelpreisePPS = Zahlfeld(Sprachtools.Translate("Nachkommastellen Einzelpreise Produktion"), 0, 6);
			nudEinzelpreiseVK = Zahlfeld(Sprachtools.Translate("Nachkommastellen Einzelpreise Verkauf"), 0, 6);
			nudWährung = Zahlfeld(Sprachtools.Translate("Nachkommastellen Währungsangaben"), 0, 6);
			nudZeit = Zahlfeld(Sprachtools.Translate("Nachkommastellen Zeitangaben"), 0, 6);
			nudUmrechnung = Zahlfeld(Sprachtools.Translate("Nachkommastellen Umrechnungsfaktoren"), 0, 10);
			nudDPI = Zahlfeld(Sprachtools.Translate("Auflösung Etikettendrucker (DPI)"), 72, 1200);

			Beschriftung(Sprachtools.Translate("Programm der Fernsteuerung"));
			tbFernsteuerung = new TextBox();
			tbFernsteuerung.SetBounds(250, Oben() - 3, 195, 20);
			Controls.Add(tbFernsteuerung);
			zeile++;

			buSpeichern = new Button();
			buSpeichern.Text = Sprachtools.Translate("Speichern");
			buSpeichern.SetBounds(ClientSize.Width - 230, ClientSize.Height - 40, 105, 26);
			buSpeichern.Click += delegate { Speichern(); };
			buVerwerfen = new Button();
			buVerwerfen.Text = Sprachtools.Translate("Verwerfen");
			buVerwerfen.SetBounds(ClientSize.Width - 115, ClientSize.Height - 40, 105, 26);
			buVerwerfen.Click += delegate { Close(); };
			Controls.Add(buSpeichern);
			Controls.Add(buVerwerfen);
			AcceptButton = buSpeichern;
			CancelButton = buVerwerfen;

			if (User.Current == null)
				return;
			Laden();
		}

		private int Oben()
		{
			return 15 + zeile * 32;
		}

		private void Beschriftung(string text)
		{
			Label la = new Label();
			la.Text = text;
			la.AutoEllipsis = true;
			la.SetBounds(12, Oben(), 232, 20);
			Controls.Add(la);
		}

		private NumericUpDown Zahlfeld(string text, int min, int max)
		{
			Beschriftung(text);
			NumericUpDown nud = new BaseControls.ZephirNumericUpDown();
			nud.Minimum = min;
			nud.Maximum = max;
			nud.SetBounds(250, Oben() - 3, 70, 20);
			Controls.Add(nud);
			zeile++;
			return nud;
		}

		private static void Setzen(NumericUpDown nud, object wert)
		{
			if (wert == null || wert is DBNull)
				return;
			nud.Value = Math.Max(nud.Minimum, Math.Min(nud.Maximum, Convert.ToDecimal(wert)));
		}

		/// <summary>
		/// Liest die Einrichtung; ohne Zeile gelten die Voreinstellungen von ZephirEinrichtung.
		/// </summary>
		private void Laden()
		{
			ZephirEinrichtung.ZephirEinrichtung vorgabe = ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
			nudMengen.Value = vorgabe.MengenangabenNKS;
			nudMengenMin.Value = vorgabe.MengenAnzeigeMinNKS;
			nudEinzelpreise.Value = vorgabe.EinzelpreiseNKS;
			nudWährung.Value = vorgabe.WährungsangabenNKS;
			Setzen(nudMengenPPS, vorgabe.MengenAngabenNKS_PPS);
			Setzen(nudEinzelpreisePPS, vorgabe.EinzelpreiseNKS_PPS);
			Setzen(nudEinzelpreiseVK, vorgabe.EinzelpreiseNKS_VK);
			Setzen(nudZeit, vorgabe.ZeitangabenNKS);
			nudUmrechnung.Value = Math.Min(nudUmrechnung.Maximum, vorgabe.MengenAngabenMaxNKS);
			Setzen(nudDPI, vorgabe.EtikettenDruckerDPI);
			tbFernsteuerung.Text = vorgabe.FernsteuerungsExecutable;

			IList row = User.Current.Datenbankverbindung.getSingleRow("SELECT " + Spalten + " FROM zephireinrichtung ORDER BY ZephireinrichtungID LIMIT 1");
			if (row == null || row.Count < 11)
				return;
			Setzen(nudUmrechnung, row[4]);
		}

		/// <summary>
		/// Schreibt die Einrichtung (legt die Zeile an, wenn es keine gibt) und lädt sie für alle Masken neu.
		/// </summary>
		private void Speichern()
		{
			if (nudMengenMin.Value > nudMengen.Value)
			{
				MessageBox.Show(this, Sprachtools.Translate("Es können nicht mehr Nachkommastellen mindestens angezeigt werden, als Mengen haben."),
					Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			DB_Connection db = User.Current.Datenbankverbindung;
			Parameter[] werte = new Parameter[] {
				new Parameter("MengenangabenNKS", (int)nudMengen.Value),
				new Parameter("MengenAnzeigeMinNKS", (int)nudMengenMin.Value),
				new Parameter("EinzelpreiseNKS", (int)nudEinzelpreise.Value),
				new Parameter("WaehrungsangabenNKS", (int)nudWährung.Value),
				new Parameter("UmrechnungsfaktorMengeNKS", (int)nudUmrechnung.Value),
				new Parameter("EtikettendruckerDPI", (int)nudDPI.Value),
				new Parameter("aFernsteuerungsExecutable", tbFernsteuerung.Text.Trim()),
				new Parameter("MengenangabenNKS_PPS", (int)nudMengenPPS.Value),
				new Parameter("EinzelpreiseNKS_PPS", (int)nudEinzelpreisePPS.Value),
				new Parameter("EinzelpreiseNKS_VK", (int)nudEinzelpreiseVK.Value),
				new Parameter("ZeitangabenNKS", (int)nudZeit.Value)
			};
			object id = db.getScalar("SELECT ZephireinrichtungID FROM zephireinrichtung ORDER BY ZephireinrichtungID LIMIT 1");
			if (id == null || id is DBNull)
			{
				db.nonquery("INSERT INTO zephireinrichtung (" + Spalten + ") VALUES (?,?,?,?,?,?,?,?,?,?,?)", werte);
			}
			else
			{
				Parameter[] mitID = new Parameter[werte.Length + 1];
				werte.CopyTo(mitID, 0);
				mitID[werte.Length] = new Parameter("ZephireinrichtungID", Convert.ToInt32(id));
				db.nonquery("UPDATE zephireinrichtung SET MengenangabenNKS=?,MengenAnzeigeMinNKS=?,EinzelpreiseNKS=?,WaehrungsangabenNKS=?," +
					"UmrechnungsfaktorMengeNKS=?,EtikettendruckerDPI=?,aFernsteuerungsExecutable=?," +
					"MengenangabenNKS_PPS=?,EinzelpreiseNKS_PPS=?,EinzelpreiseNKS_VK=?,ZeitangabenNKS=? WHERE ZephireinrichtungID=?", mitID);
			}
			ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().Reload();
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// true, wenn der ActiveX-Berichtsbetrachter von Crystal Reports auf dem Rechner registriert ist
		/// (sonst nimmt der Formulardruck den .NET-Betrachter).
		/// </summary>
		public static bool CheckAxCrystal()
		{
			try
			{
				return Type.GetTypeFromProgID("CrystalReports.ActiveXReportViewer", false) != null
					|| Type.GetTypeFromProgID("CRViewer.CRViewer", false) != null;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
