using System;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// The search of the production order panel: the panel set up (InitializeComponent in FertigungsauftragSuchPanel.InitializeComponent.cs),
	/// the query of FertigungsauftragSuchPanel.SucheNach run into the result list, its rows filled, the start-up settings
	/// of the order mask and the user's saved filters.
	/// </summary>
	public partial class FertigungsauftragSuchPanel
	{
		/// <summary>Whether the user may keep his search filters (the panel's check box offers it).</summary>
		private bool suchfilterSpeichern = true;

		public FertigungsauftragSuchPanel()
		{
			InitializeComponent();
			cobSuchfelder.Items.AddRange(new object[]
			{
				Sprachtools.Translate("Auftragsnummer"), Sprachtools.Translate("Artikelnummer 2"), Sprachtools.Translate("Bezeichnung"),
				Sprachtools.Translate("Technologienummer"), Sprachtools.Translate("WaWi-Auftragsnummer"), Sprachtools.Translate("Werkbereich"),
				Sprachtools.Translate("Zeichnungsnummer")
			});
			cobSuchfelder.SelectedIndex = 0;
			cobArt.Items.Add(Sprachtools.Translate("Alle"));
			cobArt.Items.AddRange(FertigungsauftragArt.GetValues());
			cobArt.SelectedIndex = 0;
			// no completion filter until the user enters one
			tbFertiggestelltZuMin.Text = "";
			tbFertiggestelltZuMax.Text = "";
			// the search term, the status boxes, Mat./BG/FL and the tab (offers, orders, all) search again
			tbSuche.TextChanged += OnBenutzereingabe;
			foreach (CheckBox cb in new CheckBox[] { cbErstellt, cbDisponiert, cbTerminiert, cbEingesteuert, cbAusgesteuert, cbAbgeschlossen })
				cb.CheckedChanged += OnBenutzereingabe;
			cbMaterial.CheckStateChanged += cbMaterial_CheckStateChanged;
			cbBaugruppen.CheckStateChanged += cbBaugruppen_CheckStateChanged;
			cbRekursiv.CheckStateChanged += cbRekursiv_CheckStateChanged;
			cbFremdleistungen.CheckStateChanged += cbFremdleistungen_CheckStateChanged;
			tabControl1.SelectedIndexChanged += tabControl1_SelectedIndexChanged;
			tabControl1_SelectedIndexChanged(tabControl1, EventArgs.Empty);
			isLoading = false;
		}

		/// <summary>The search field chosen by its text (the order of cobSuchfelder is that of eSuchFelder).</summary>
		private eSuchFelder BestimmtEnumSuchFelder(string suchFeld)
		{
			int i = cobSuchfelder.Items.IndexOf(suchFeld);
			return i < 0 ? eSuchFelder.NONE : (eSuchFelder)(i + 1);
		}

		/// <summary>Runs the search with the panel's filters and shows the orders found.</summary>
		public override void SucheBeginnen()
		{
			if (dbConn == null)
			{
				user = User.Current;
				dbConn = user.Datenbankverbindung;
			}
			int art = cobArt.SelectedItem is FertigungsauftragArt ? ((FertigungsauftragArt)cobArt.SelectedItem).ID : -1;
			StringBuilder sql = SucheNach(tbSuche.Text, BestimmtEnumSuchFelder(cobSuchfelder.Text), art, false);
			if (sql.Length == 0)
				return;
			vlvSearchResults.Init(dbConn, sql.ToString(), "AuftragID");
			if (vlvSearchResults.ItemCount > 0 && vlvSearchResults.SelectedIndices.Count == 0)
				vlvSearchResults.SelectedIndices.Add(0);
		}

		/// <summary>At the start of the order mask: searches when the user set "search at start".</summary>
		public void SucheBeginnenBeimStart()
		{
			if (SucheBeimStart)
				SucheBeginnen();
		}

		/// <summary>The mask opened with a search term (from another mask): it stands in the search field.</summary>
		public void VorauswahlSetzen(bool suche, string begriff)
		{
			if (suche && begriff != null)
				tbSuche.Text = begriff;
		}

		/// <summary>
		/// Checks the status boxes of the given states (FertigungsauftragStatus IDs); without states the open ones
		/// (created to withdrawn, not completed) are searched.
		/// </summary>
		public void SuchStatiAuswählen(int[] stati)
		{
			bool alt = isLoading;
			isLoading = true;
			if (stati == null || stati.Length == 0)
				stati = new int[] { FertigungsauftragStatus.Erstellt.ID, FertigungsauftragStatus.Disponiert.ID, FertigungsauftragStatus.Eingesteuert.ID,
					FertigungsauftragStatus.Terminiert.ID, FertigungsauftragStatus.Ausgesteuert.ID };
			cbErstellt.Checked = Array.IndexOf(stati, FertigungsauftragStatus.Erstellt.ID) >= 0;
			cbDisponiert.Checked = Array.IndexOf(stati, FertigungsauftragStatus.Disponiert.ID) >= 0;
			cbEingesteuert.Checked = Array.IndexOf(stati, FertigungsauftragStatus.Eingesteuert.ID) >= 0;
			cbTerminiert.Checked = Array.IndexOf(stati, FertigungsauftragStatus.Terminiert.ID) >= 0;
			cbAusgesteuert.Checked = Array.IndexOf(stati, FertigungsauftragStatus.Ausgesteuert.ID) >= 0;
			cbAbgeschlossen.Checked = Array.IndexOf(stati, FertigungsauftragStatus.Abgeschlossen.ID) >= 0;
			isLoading = alt;
		}

		/// <summary>
		/// Loads the user's saved filters: the dates "deliver by", "release by" and "finished by" start empty; the check
		/// box "save settings" and, when it is on, the states and those dates as saved; laden=false keeps the panel as it is.
		/// </summary>
		public void ladeDatumLiefernEinsteuernFertigBis(bool laden)
		{
			if (!laden || User.Current == null)
				return;
			bool alt = isLoading;
			isLoading = true;
			ucLiefernBis.ZephirValue = null;
			ucEinzusteuern.ZephirValue = null;
			ucFertig.ZephirValue = null;
			cbEinstellungenSpeichern.Checked = User.Current.GetBoolValue(GetType(), "FilterSpeichern", false);
			if (cbEinstellungenSpeichern.Checked)
			{
				cbErstellt.Checked = User.Current.GetBoolValue(GetType(), "Erstellt", cbErstellt.Checked);
				cbDisponiert.Checked = User.Current.GetBoolValue(GetType(), "Disponiert", cbDisponiert.Checked);
				cbEingesteuert.Checked = User.Current.GetBoolValue(GetType(), "Eingesteuert", cbEingesteuert.Checked);
				cbTerminiert.Checked = User.Current.GetBoolValue(GetType(), "Terminiert", cbTerminiert.Checked);
				cbAusgesteuert.Checked = User.Current.GetBoolValue(GetType(), "Ausgesteuert", cbAusgesteuert.Checked);
				cbAbgeschlossen.Checked = User.Current.GetBoolValue(GetType(), "Abgeschlossen", cbAbgeschlossen.Checked);
				DatumLaden(ucLiefernBis, "LiefernBis");
				DatumLaden(ucEinzusteuern, "EinsteuernBis");
				DatumLaden(ucFertig, "FertigBis");
			}
			isLoading = alt;
		}

		private void DatumLaden(WindowsControlLibrary.FenvitoDatePicker feld, string schlüssel)
		{
			DateTime d = User.Current.GetDateValue(GetType(), schlüssel, DateTime.MinValue);
			if (d != DateTime.MinValue)
				feld.ZephirValue = d;
		}

		/// <summary>Keeps the panel's filters for the user (read again by ladeDatumLiefernEinsteuernFertigBis).</summary>
		private void speichereSuchEinstellungen()
		{
			if (User.Current == null)
				return;
			User.Current.SetBoolValue(GetType(), "FilterSpeichern", cbEinstellungenSpeichern.Checked);
			User.Current.SetBoolValue(GetType(), "Erstellt", cbErstellt.Checked);
			User.Current.SetBoolValue(GetType(), "Disponiert", cbDisponiert.Checked);
			User.Current.SetBoolValue(GetType(), "Eingesteuert", cbEingesteuert.Checked);
			User.Current.SetBoolValue(GetType(), "Terminiert", cbTerminiert.Checked);
			User.Current.SetBoolValue(GetType(), "Ausgesteuert", cbAusgesteuert.Checked);
			User.Current.SetBoolValue(GetType(), "Abgeschlossen", cbAbgeschlossen.Checked);
			User.Current.SetDateValue(GetType(), "LiefernBis", ucLiefernBis.ZephirValue == null ? DateTime.MinValue : ucLiefernBis.ZephirValue.Date);
			User.Current.SetDateValue(GetType(), "EinsteuernBis", ucEinzusteuern.ZephirValue == null ? DateTime.MinValue : ucEinzusteuern.ZephirValue.Date);
			User.Current.SetDateValue(GetType(), "FertigBis", ucFertig.ZephirValue == null ? DateTime.MinValue : ucFertig.ZephirValue.Date);
		}

		/// <summary>Whether the user keeps his search filters (the order mask then also keeps its planning-board mode).</summary>
		public bool SuchfilterSpeichern
		{
			get { return suchfilterSpeichern && cbEinstellungenSpeichern.Checked; }
		}

		/// <summary>Whether an order of the result list is selected.</summary>
		public bool IstEintragAusgewaehlt
		{
			get { return vlvSearchResults.SelectedIndices.Count > 0; }
		}

		/// <summary>An order was changed elsewhere: the result list reads its rows again.</summary>
		public void UpdateItem(int auftragID)
		{
			if (dbConn != null && vlvSearchResults.SQL != null)
				vlvSearchResults.Neuladen();
		}

		#region Handler

		private void tbFertiggestelltZu_ContentChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void ucKunde_AuswahlGeändert(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void ucMaterial_AuswahlGeändert(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		/// <summary>
		/// The tab chosen sets the type of the orders searched (SucheNach): the result list moves into the tab's
		/// "Suchergebnisse" box and is searched again (not while the panel is set up).
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			(tabControl1.SelectedTab == tabAngebote ? gbAngebote : tabControl1.SelectedTab == tabStruktur ? gbErgebnisse : gbAlleAufträge).Controls.Add(vlvSearchResults);
			if (!isLoading)
				SucheBeginnen();
		}

		private void cbEinstellungenSpeichern_CheckedChanged(object sender, EventArgs e)
		{
			if (!isLoading)
				speichereSuchEinstellungen();
		}

		/// <summary>Fills a row of the result list from its record.</summary>
		private void vlvSearchResults_QueryItem(ListViewItem lvi, DataRecordEx dr)
		{
			FertigungsauftragStatus status = FertigungsauftragStatus.GetByID(dr.GetInt32("eStatus"));
			Setzen(lvi, chStatus, status == null ? "" : status.Bezeichnung);
			Setzen(lvi, chAuftragnummer, dr.GetNullsafeString("aAuftragnummer"));
			Setzen(lvi, chBezeichnung, dr.GetNullsafeString("aBezeichnung"));
			Setzen(lvi, chBezeichnung2, dr.GetNullsafeString("aBez2"));
			Setzen(lvi, chTechnologienummer, dr.GetNullsafeString("aTechnologienummer"));
			Setzen(lvi, chArtikelNummer2, dr.GetNullsafeString("aArtikelNummer2"));
			Setzen(lvi, chZeichnungsNummer, dr.GetNullsafeString("aZeichnungsNummer"));
			Setzen(lvi, chVersion, dr.GetNullsafeString("aVersion"));
			Setzen(lvi, chWerkbereich, dr.GetNullsafeString("Werkbereich"));
			Setzen(lvi, chErstelltAm, Datum(dr, "dateAngelegt"));
			Setzen(lvi, chPositionen, Convert.ToString(dr["Positionen"]));
			Setzen(lvi, chArchiv, Convert.ToInt32(dr["bArchiv"]) != 0 ? Sprachtools.S_Ja : Sprachtools.S_Nein);
			Setzen(lvi, chFertigZuProzent, Format.NKSMinAnzeige(Zahl(dr, "FertigProzent")));
			Setzen(lvi, chSollmenge, Format.NKSMinAnzeige(Zahl(dr, "fpSollmenge")));
			Setzen(lvi, chZusatzmenge, Format.NKSMinAnzeige(Zahl(dr, "fpZusatzmenge")));
			Setzen(lvi, chGutmenge, Format.NKSMinAnzeige(Zahl(dr, "fpGutmenge")));
			Setzen(lvi, chNacharbeit, Format.NKSMinAnzeige(Zahl(dr, "fpNacharbeit")));
			Setzen(lvi, chAusschuss, Format.NKSMinAnzeige(Zahl(dr, "fpAusschuss")));
			Setzen(lvi, chEingelagert, Format.NKSMinAnzeige(Zahl(dr, "fpEingelagert")));
			Setzen(lvi, chFertigZum, Datum(dr, "dateFruehester"));
			Setzen(lvi, chEingesteuertAm, Datum(dr, "dateEingesteuert"));
			Setzen(lvi, chFertiggestelltAm, Datum(dr, "dateFertiggestellt"));
			Setzen(lvi, chWunschstart, Datum(dr, "dateWunschstart"));
			Setzen(lvi, chWunschEnde, Datum(dr, "dateWunschFertig"));
			Setzen(lvi, chLiefernBis, Datum(dr, "dateLieferfrist"));
			Setzen(lvi, chKunde, dr.GetNullsafeString("aFirm1"));
			Setzen(lvi, chAuftrag, Convert.ToString(dr["belegnummer"]));
			Setzen(lvi, chBearbeiter, dr.GetNullsafeString("Bearbeiter"));
			Setzen(lvi, chErstelltVon, dr.GetNullsafeString("erstelltvon"));
		}

		/// <summary>
		/// Marks a row by its delivery date (the list's tool tip reads the mark): 1 overdue, 0 due within three days,
		/// 3 finished after the date, 2 created and waiting for release.
		/// </summary>
		private void vlvSearchResults_QueryAdditionalData(ListViewItem lvi, DataRecordEx dr)
		{
			lvi.ImageIndex = -1;
			int status = dr.GetInt32("eStatus");
			object lf = dr["dateLieferfrist"];
			if (lf is DateTime && (DateTime)lf != DateTime.MinValue)
			{
				DateTime frist = ((DateTime)lf).Date;
				object fertig = dr["dateFertiggestellt"];
				if (status == FertigungsauftragStatus.Abgeschlossen.ID)
				{
					if (fertig is DateTime && ((DateTime)fertig).Date > frist)
						lvi.ImageIndex = 3;
				}
				else if (frist < DateTime.Today)
					lvi.ImageIndex = 1;
				else if (frist <= DateTime.Today.AddDays(3))
					lvi.ImageIndex = 0;
			}
			if (lvi.ImageIndex == -1 && status == FertigungsauftragStatus.Erstellt.ID)
				lvi.ImageIndex = 2;
		}

		private static void Setzen(ListViewItem lvi, ColumnHeader spalte, string text)
		{
			if (spalte.Index >= 0 && spalte.Index < lvi.SubItems.Count)
				lvi.SubItems[spalte.Index].Text = text ?? "";
		}

		private static string Datum(DataRecordEx dr, string spalte)
		{
			object wert = dr[spalte];
			return wert is DateTime && (DateTime)wert != DateTime.MinValue ? ((DateTime)wert).ToShortDateString() : "";
		}

		private static decimal Zahl(DataRecordEx dr, string spalte)
		{
			object wert = dr[spalte];
			return wert == null || wert is DBNull ? 0m : Convert.ToDecimal(wert);
		}

		#endregion Handler

		/// <summary>
		/// Export worker (run by the progress dialog of miFADatenExportExcel_Click): the found orders as a CSV file the
		/// user chooses, one line per order with the texts of the visible columns.
		/// </summary>
		private void AuftragsdatenExportExcel()
		{
			string datei = null;
			Invoke(new MethodInvoker(() =>
			{
				using (SaveFileDialog sfd = new SaveFileDialog())
				{
					sfd.Filter = "CSV (*.csv)|*.csv";
					sfd.FileName = "Fertigungsauftraege.csv";
					if (sfd.ShowDialog(this) == DialogResult.OK)
						datei = sfd.FileName;
				}
			}));
			if (datei == null)
				return;
			StringBuilder sb = new StringBuilder();
			foreach (ColumnHeader ch in vlvSearchResults.Columns)
				sb.Append(ch.Text).Append(';');
			sb.AppendLine();
			for (int i = 0; i < vlvSearchResults.ItemCount; i++)
			{
				ListViewItem lvi = vlvSearchResults.Items2[i];
				foreach (ListViewItem.ListViewSubItem si in lvi.SubItems)
					sb.Append((si.Text ?? "").Replace(';', ',')).Append(';');
				sb.AppendLine();
			}
			System.IO.File.WriteAllText(datei, sb.ToString(), Encoding.UTF8);
		}
	}
}
