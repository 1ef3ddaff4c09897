using System;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Ressourcen.Maschinen;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Strukturen;

namespace Terminal.Steuerelemente
{
	/// <summary>
	/// Suche einer Maschine am Terminal (Nummer, Matchcode, Bezeichnung), wie die Mitarbeitersuche auf
	/// TerminalBaseDialog; zur gewählten Maschine zeigt sie die laufenden Zeiterfassungen.
	/// </summary>
	public class MaschineSuchDlg : TerminalBaseDialog
	{
		private ColumnHeader chNummer;
		private ColumnHeader chMatchcode;
		private ColumnHeader chBezeichnung;

		public MaschineSuchDlg(string suchtext)
		{
			chNummer = new ColumnHeader();
			chMatchcode = new ColumnHeader();
			chBezeichnung = new ColumnHeader();
			chNummer.Text = "Nummer";
			chNummer.Width = 120;
			chMatchcode.Text = "Matchcode";
			chMatchcode.Width = 200;
			chBezeichnung.Text = "Bezeichnung";
			chBezeichnung.Width = 400;
			vlv.Columns.AddRange(new ColumnHeader[] { chNummer, chMatchcode, chBezeichnung });
			Name = "MaschineSuchDlg";
			Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Maschine suchen");
			tbSuchbegriff.Text = suchtext;
			vlv.SelectedIndexChanged += vlv_SelectedIndexChanged;
			Suche(suchtext);
		}

		/// <summary>Die gewählte Maschine (aus der Trefferliste oder der gewählten Zeiterfassung; null: keine)</summary>
		public Maschine Maschine
		{
			get
			{
				int id = vlv.SelectedItems.Count > 0 ? (int)vlv.SelectedItems[0].Tag : MaschineID;
				return id == 0 ? null : new Maschine(id);
			}
		}

		protected override bool CancelOKClick()
		{
			return vlv.SelectedItems.Count == 0 && MaschineID == 0;
		}

		protected override void Suche(string suchbegriff)
		{
			string query = "SELECT m.MaschinenID, h.aNummer, h.aMatchCode, h.aBezeichnung FROM maschine m"
				+ " JOIN ressourcenheader h ON h.RessourcenHeaderID = m.RessourcenHeaderID"
				+ " WHERE h.TypID = " + ((int)StrukturTyp.Maschine).ToString() + " AND ";
			if (suchbegriff == "") suchbegriff = "*";
			query += SucheToolkit.GetSuchString(new string[] { "h.aNummer", "h.aMatchCode", "h.aBezeichnung" }, suchbegriff);
			vlv.Init(User.Current.Datenbankverbindung, query, "MaschinenID", 100);
		}

		protected override void vlv_QueryItem(ListViewItem lvi, DataRecordEx dr)
		{
			lvi.SubItems[chNummer.Index].Text = dr.GetString("aNummer");
			lvi.SubItems[chMatchcode.Index].Text = new DatabaseLibrary.JSON.ZJson(iso, dr.GetString("aMatchCode")).ToString();
			lvi.SubItems[chBezeichnung.Index].Text = new DatabaseLibrary.JSON.ZJson(iso, dr.GetString("aBezeichnung")).ToString();
			lvi.Tag = dr.GetInt32("MaschinenID");
		}

		private void vlv_SelectedIndexChanged(object sender, EventArgs e)
		{
			int id = vlv.SelectedItems.Count > 0 && vlv.SelectedItems[0].Tag != null ? (int)vlv.SelectedItems[0].Tag : 0;
			LaufendeZeiterfassungenLaden(0, id, 0);
		}
	}
}
