using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;

namespace Terminal.Steuerelemente
{
	/// <summary>
	/// Suche eines eingesteuerten Fertigungsauftrags am Terminal (Nummer, Bezeichnung), wie die Mitarbeitersuche
	/// auf TerminalBaseDialog: gewählt wird ein Auftrag der Trefferliste oder eine laufende Zeiterfassung
	/// (dann mit ihrer Position, Maschine und Arbeitskraft).
	/// </summary>
	public class FASuchDlg : TerminalBaseDialog
	{
		private ColumnHeader chNummer;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chZeichnung;

		public FASuchDlg(string suchtext)
		{
			chNummer = new ColumnHeader();
			chBezeichnung = new ColumnHeader();
			chZeichnung = new ColumnHeader();
			chNummer.Text = "Nummer";
			chNummer.Width = 150;
			chBezeichnung.Text = "Bezeichnung";
			chBezeichnung.Width = 400;
			chZeichnung.Text = "Zeichnungsnummer";
			chZeichnung.Width = 200;
			vlv.Columns.AddRange(new ColumnHeader[] { chNummer, chBezeichnung, chZeichnung });
			Name = "FASuchDlg";
			Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigungsauftrag suchen");
			tbSuchbegriff.Text = suchtext;
			Suche(suchtext);
			LaufendeZeiterfassungenLaden(0, 0, 0);
		}

		/// <summary>Der gewählte Auftrag (0: keiner)</summary>
		public int FAID
		{
			get
			{
				if (vlv.SelectedItems.Count > 0)
					return (int)vlv.SelectedItems[0].Tag;
				if (UseZeiterfassungAuswahl)
				{
					object id = User.Current.Datenbankverbindung.getScalar("SELECT AuftragID FROM fertigungsauftrag WHERE aAuftragNummer=@nr",
						new Parameter("nr", lvArbeitsgänge.SelectedItems[0].SubItems[chAuftrag.Index].Text));
					return id == null || id == DBNull.Value ? 0 : Convert.ToInt32(id);
				}
				return 0;
			}
		}

		/// <summary>Die Positionsnummer der gewählten Zeiterfassung ("" ohne)</summary>
		public string FAPnummer
		{
			get { return UseZeiterfassungAuswahl ? lvArbeitsgänge.SelectedItems[0].SubItems[chPosition.Index].Text : ""; }
		}

		protected override bool CancelOKClick()
		{
			// Ohne gewählten Auftrag bleibt der Dialog offen.
			return FAID == 0;
		}

		protected override void Suche(string suchbegriff)
		{
			string query = "SELECT f.AuftragID, f.aAuftragNummer, f.aBez2, f.aZeichnungsNummer FROM fertigungsauftrag f"
				+ " WHERE f.bArchiv = 0 AND f.eStatus = " + FertigungsauftragStatus.Eingesteuert.ID.ToString() + " AND ";
			if (suchbegriff == "") suchbegriff = "*";
			query += SucheToolkit.GetSuchString(new string[] { "f.aAuftragNummer", "f.aBez2", "f.aZeichnungsNummer" }, suchbegriff);
			vlv.Init(User.Current.Datenbankverbindung, query, "AuftragID", 100);
		}

		protected override void vlv_QueryItem(ListViewItem lvi, DataRecordEx dr)
		{
			lvi.SubItems[chNummer.Index].Text = dr.GetString("aAuftragNummer");
			lvi.SubItems[chBezeichnung.Index].Text = dr.GetString("aBez2");
			lvi.SubItems[chZeichnung.Index].Text = dr.GetString("aZeichnungsNummer");
			lvi.Tag = dr.GetInt32("AuftragID");
		}
	}
}
