using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using WindowsControlLibrary.BaseControls;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace PPS
{
	/// <summary>
	/// Dienst PPS-Migration (nur boss/admin): zeigt die PPS-Datenmigrationen mit ihrem Stand aus dbwartung
	/// und führt die offenen aus. Die eine, die der Code kennt, ist die Korrektur der Materialreservierungen
	/// eingesteuerter Aufträge (Version 2.1.02, Materialentnahmeschein.KorrigiereReservierungen); sie
	/// schreibt ihre Marke selbst und läuft je Datenbank nur einmal.
	/// </summary>
	public class PPS_MigrationForm : Form
	{
		private ListView lvSchritte;
		private ZephirButton buAusführen;
		private ZephirButton buSchließen;

		public PPS_MigrationForm()
		{
			InitializeComponent();
			Laden();
		}

		private void InitializeComponent()
		{
			lvSchritte = new ListView();
			buAusführen = new ZephirButton();
			buSchließen = new ZephirButton();
			SuspendLayout();

			lvSchritte.Location = new Point(8, 8);
			lvSchritte.Size = new Size(476, 150);
			lvSchritte.View = View.Details;
			lvSchritte.FullRowSelect = true;
			lvSchritte.Columns.Add("Version", 70);
			lvSchritte.Columns.Add("Migration", 230);
			lvSchritte.Columns.Add("Ausgeführt", 150);
			buAusführen.Location = new Point(272, 166);
			buAusführen.Size = new Size(100, 26);
			buAusführen.Text = "Ausführen";
			buAusführen.Click += buAusführen_Click;
			buSchließen.Location = new Point(384, 166);
			buSchließen.Size = new Size(100, 26);
			buSchließen.Text = "Schließen";
			buSchließen.DialogResult = DialogResult.Cancel;

			ClientSize = new Size(492, 200);
			Controls.AddRange(new Control[] { lvSchritte, buAusführen, buSchließen });
			CancelButton = buSchließen;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			Name = "PPS_MigrationForm";
			Text = "PPS-Migration";
			ResumeLayout(false);
		}

		public ListView Schritte
		{
			get { return lvSchritte; }
		}

		/// <summary>Zeigt die Migrationen mit dem Zeitpunkt ihrer Ausführung (leer: offen).</summary>
		public void Laden()
		{
			lvSchritte.Items.Clear();
			object zeitpunkt = Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(
				"SELECT Zeitpunkt FROM dbwartung WHERE aVersion=@version AND eTyp=2 ORDER BY WartungID LIMIT 1", new Parameter("version", "2.1.02"));
			ListViewItem lvi = new ListViewItem("2.1.02");
			lvi.SubItems.Add("Korrektur Reservierungen");
			lvi.SubItems.Add(zeitpunkt is DateTime ? ((DateTime)zeitpunkt).ToString("g") : "");
			lvSchritte.Items.Add(lvi);
		}

		/// <summary>Führt die offenen Migrationen aus.</summary>
		public void Ausführen()
		{
			Materialentnahmeschein.KorrigiereReservierungen();
			Laden();
		}

		private void buAusführen_Click(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				Ausführen();
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
	}
}
