/*
 * Edits the machine time entries (setup and processing) of one order position on one machine, and
 * the net time per month derived from them; nothing reaches the database until the dialog closes
 * with OK. The constructor fills the header and the planned totals from the assignment list, then
 * turns each time entry into a row of lv whose Tag is the entry itself. AktualisiereGUI recomputes
 * the actual totals from those rows and rebuilds the monthly net list, which shows one processing
 * row and one setup row per month. Selecting a row first writes the editor fields back into the
 * previously selected entry (aktuell) via DatenAusGUI and then loads the new one. The edit
 * handlers follow the same order: change aktuell, call AktualisiereGUI, then rerun the selection
 * handler. OnClosing saves, deletes and switches BDE timers in one transaction.
 */
using PPS.Ressourcen.Mitarbeiter;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Fertigungsaufträge.BDE;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Ressourcen;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace LeitstandEinzelfertigung.Datenklassen
{
	public partial class LeitstandEFZeiterfassungDialog : ZephirDialog
	{
		#region Konstruktor

		/// <summary>
		/// The two passed lists are used in place: manual monthly values added to or flagged in
		/// listeNettoIst are saved from that same list in OnClosing. The three IDs are stored
		/// before InitializeComponent so that every later handler has them.
		/// </summary>
		public LeitstandEFZeiterfassungDialog(string caption, string maschine, IList<LEFmaschZeiterfassung> listeMze, IList<LEFnettoIstZeit> listeNettoIst, IList<LEFzuordnung> listeLefz, int fapID, int maschID, int lefMaschID, DateTime sollBeginnLocal, DateTime sollEndeLocal)
		{
			this.fapID = fapID;
			this.maschID = maschID;
			this.lefMaschID = lefMaschID;

			this.InitializeComponent();
			this.InitListViewSort();

			ucNettoZeit.EinheitKategorie = EinheitKategorie.Zeit;

			this.listeNettoIst = listeNettoIst;
			this.listeLefz = listeLefz;

			ucMitarbeiter.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskräfte;

			Text = this.Text + " " + caption + " - " + Sprachtools.Translate("Maschine") + " " + maschine;

			// The article comes from the first assignment. Failing that, it is looked up through
			// the order position of the first time entry. With neither, both article fields stay
			// empty.
			if(listeLefz.Count > 0)
			{
				tbArtNum.Text = listeLefz[0].ArtikelNummer;
				tbArt.Text = listeLefz[0].ArtikelBezeichnung;
			}
			else if(listeMze.Count > 0)
			{
				var s = "SELECT v.aartikelnummer, v.abez FROM varianten v JOIN fertigungsauftrag f ON f.originaltechnologieid=v.technologieid JOIN fertigungsauftragsposition fap ON fap.auftragid=f.auftragid AND fap.positionid=" + listeMze[0].FapAgID;

				using(var dr = User.Current.Datenbankverbindung.getResultReaderEx(s))
					if(dr.Read())
					{
						tbArtNum.Text = dr.GetNullsafeString("aartikelnummer");
						tbArt.Text = dr.GetNullsafeString("abez");
					}
			}

			// Without a current user the constructor stops here. The lists stay empty, and
			// lv_SelectedIndexChanged_Enabled stays false, so the edit handlers return at once.
			if(User.Current == null)
				return;

			// Existing manual monthly values preselect manual entry; otherwise the estimate option
			// is kept.
			if(listeNettoIst.Count == 0)
				rbNettoBerechnen.Checked = true;
			else
				rbNettoEingeben.Checked = true;

			//Planungswerte
			long rüstBruttoMin = 0;
			long rüstNettoMin = 0;
			long bearbeiteBruttoMin = 0;
			long bearbeiteNettoMin = 0;

			// Only assignments with IsEigenleistung count toward the planned totals. Every type
			// other than Rüst is added to processing.
			foreach(var lefz in listeLefz)
				if(lefz.IsEigenleistung)
					if(lefz.BearbTyp == Bearbeitungstyp.Rüst)
					{
						rüstBruttoMin += lefz.BruttoMinuten;
						rüstNettoMin += lefz.NettoMinuten;
					}
					else
					{
						bearbeiteBruttoMin += lefz.BruttoMinuten;
						bearbeiteNettoMin += lefz.NettoMinuten;
					}

			// Planned dates and times are filled only when assignments exist. The minute sums are
			// multiplied by 60 because Time2String is given seconds here, e.g. 90 setup minutes
			// become 5400.
			if(listeLefz.Count > 0)
			{
				dtSummeStartSoll.Value = sollBeginnLocal;
				dtSummeEndeSoll.Value = sollEndeLocal;

				tbRüstSummeSoll.Text = WertEinheit.Time2String(rüstBruttoMin * 60, 14);
				tbRüstSummeNettoSoll.Text = WertEinheit.Time2String(rüstNettoMin * 60, 14);

				tbBearbeitenSummeSoll.Text = WertEinheit.Time2String(bearbeiteBruttoMin * 60, 14);
				tbBearbeitenSummeNettoSoll.Text = WertEinheit.Time2String(bearbeiteNettoMin * 60, 14);
			}

			#region ListViews initialisieren

			var lvtypen = new ZephirColumnTypes[lv.Columns.Count];
			lvtypen[chBeginn.Index] = ZephirColumnTypes.DateTime;
			lvtypen[chEnde.Index] = ZephirColumnTypes.DateTime;
			lvtypen[chDauer.Index] = ZephirColumnTypes.WertEinheit;
			lvtypen[chArbeiter.Index] = ZephirColumnTypes.Text;
			lvtypen[chTyp.Index] = ZephirColumnTypes.Text;
			lv.SetColumnTypes(lvtypen);

			// The list's stock context menu entries are replaced by the three commands of this
			// dialog.
			lv.ContextMenu.MenuItems.Clear();
			lv.ContextMenu.MenuItems.Add(new System.Windows.Forms.MenuItem(Sprachtools.Translate("Neu - Rüstzeit"), this.miNeuRüsten));
			lv.ContextMenu.MenuItems.Add(new System.Windows.Forms.MenuItem(Sprachtools.Translate("Neu - Bearbeitungszeit"), this.miNeuBearbeiten));
			lv.ContextMenu.MenuItems.Add(new System.Windows.Forms.MenuItem(Sprachtools.Translate("Löschen"), this.miLöschen));

			// Unit 11 is kept as sekunde. Durations in this dialog are WertEinheit values in that
			// unit, and the numeric ListView tags hold seconds.
			sekunde = EinheitenTabelle.GetEinheitByID(11);

			// A single timestamp is taken so that every running entry is measured against the same
			// instant.
			var now = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();

			//alle existierenden Einträge anzeigen
			foreach(var zeit in listeMze)
			{
				var lvi = new System.Windows.Forms.ListViewItem(new string[lv.Columns.Count]);

				// An entry whose conversion throws gets no row. Because OnClosing saves only
				// listed rows, such an entry is neither shown nor saved again.
				if(ZE2LVI(zeit, lvi, now))
					lv.Items.AddOptimiert(lvi);
			}

			lv.Items.ShowAddedListViewItems();

			#endregion

			// The rows were just built, so they are not converted a second time.
			AktualisiereGUI(false);

			if(HandBuchTyp != HandBuchTyp.Leitstand_EF_Zeiterfassung)
				HandBuchTyp = HandBuchTyp.Leitstand_EF_Zeiterfassung;
		}
		#endregion

		#region InitListViewSort()
		/// <summary>
		/// Registers the column data types so that the lists sort dates and durations by value
		/// rather than by text.
		/// </summary>
		private void InitListViewSort()
		{
			var lvtypen = new ZephirColumnTypes[lv.Columns.Count];
			lvtypen[chBeginn.Index] = ZephirColumnTypes.DateTime;
			lvtypen[chEnde.Index] = ZephirColumnTypes.DateTime;
			lvtypen[chDauer.Index] = ZephirColumnTypes.WertEinheit;
			lvtypen[chArbeiter.Index] = ZephirColumnTypes.Text;
			lvtypen[chTyp.Index] = ZephirColumnTypes.Text;
			lv.SetColumnTypes(lvtypen);

			lvtypen = new ZephirColumnTypes[lvNettoZeit.Columns.Count];
			lvtypen[chMonat.Index] = ZephirColumnTypes.WertEinheit;
			lvtypen[chBrutto.Index] = ZephirColumnTypes.WertEinheit;
			lvtypen[chNetto.Index] = ZephirColumnTypes.WertEinheit;
			lvtypen[chManuell.Index] = ZephirColumnTypes.Text;
			lvNettoZeit.SetColumnTypes(lvtypen);
		}
		#endregion

		#region AktualisiereGUI()
		/// <param name="aktualisiereListViewItems">TRUE um die ListViewItems zu aktualisieren, sonst FALSE</param>
		private void AktualisiereGUI(bool aktualisiereListViewItems)
		{
			// One database timestamp serves for all running entries, so every total is measured up
			// to the same instant.
			var nowUTC = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();

			WertEinheit rüst = new WertEinheit(0, sekunde), bearbeiten = new WertEinheit(0, sekunde);
			// The limits start inverted so that the first entry replaces both. They are only used
			// when at least one row exists.
			DateTime min = LeitstandEF.MAXDATE, max = LeitstandEF.MINDATE;
			bool läuft = false;

			foreach(System.Windows.Forms.ListViewItem lvi in lv.Items)
			{
				var zeit = (LEFmaschZeiterfassung)lvi.Tag;

				if(aktualisiereListViewItems)
					this.ZE2LVI(zeit, lvi, nowUTC);

				// SekundenVor is called with nowUTC for every entry; the result is summed
				// separately for setup and for everything else. For finished entries it is
				// presumably limited by their end, but that is not shown here.
				if(zeit.Bearbeitungstyp == Bearbeitungstyp.Rüst)
					rüst += new WertEinheit(zeit.SekundenVor(nowUTC, true), sekunde);
				else
					bearbeiten += new WertEinheit(zeit.SekundenVor(nowUTC, true), sekunde);

				if(min > zeit.StartZeitUTC)
					min = zeit.StartZeitUTC;

				if(max < zeit.EndeZeitUTC)
					max = zeit.EndeZeitUTC;

				// A single running entry is enough to show the total end as now instead of the
				// latest end.
				läuft |= zeit.Läuft;
			}

			// Sorting and reselecting would fire SelectedIndexChanged. The guard keeps
			// lv_SelectedIndexChanged from calling DatenAusGUI in the middle of this refresh.
			lv_SelectedIndexChanged_Enabled = false;
			lv.SortBy();
			// After sorting, the row of the edited entry is found again by object identity through
			// its Tag.
			if(aktuell != null)
				foreach(System.Windows.Forms.ListViewItem lvi in lv.Items)
					if(lvi.Tag == aktuell)
					{
						lvi.Selected = true;
						lvi.EnsureVisible();
						break;
					}
			lv_SelectedIndexChanged_Enabled = true;

			// With no rows left, the totals are cleared and the method returns. The monthly net
			// list is then not rebuilt and keeps its last content.
			if(lv.Items.Count == 0)
			{
				dtSummeStart.ZephirValue = null;
				dtSummeEnde.ZephirValue = null;

				tbBearbeitenSumme.Text = "";
				tbBearbeitenSummeNetto.Text = "";

				tbRüstSumme.Text = "";
				tbRüstSummeNetto.Text = "";

				return;
			}

			dtSummeStart.Value = min.ToLocalTime();

			if(läuft)
				dtSummeEnde.ZephirValue = (ZephirDate)User.Current.Datenbankverbindung.GetDateTime();//z.B. [MIN(dtStartZeit) .. JETZT]
			else
				dtSummeEnde.Value = max.ToLocalTime();

			tbBearbeitenSumme.Text = WertEinheit.Time2String(bearbeiten, false, 14);
			tbRüstSumme.Text = WertEinheit.Time2String(rüst, false, 14);

			// The net list is built from the current rows first, and then its tags are summed into
			// the net total fields.
			UpdateNettoZeitListView();
			UpdateNettoZeitTextBox();
		}
		#endregion

		#region UpdateNettoZeitTextBox()
		/// <summary>
		/// Sums the net seconds stored in the Tags of the monthly rows, split by the row type tag.
		/// Rows tagged Durchlauf go to processing.
		/// </summary>
		private void UpdateNettoZeitTextBox()
		{
			uint rüstNetto = 0, bearbNetto = 0;

			foreach(System.Windows.Forms.ListViewItem lvi in lvNettoZeit.Items)
				if((Bearbeitungstyp)lvi.SubItems[chIstTyp.Index].Tag == Bearbeitungstyp.Rüst)
					rüstNetto += (uint)lvi.SubItems[chNetto.Index].Tag;
				else
					bearbNetto += (uint)lvi.SubItems[chNetto.Index].Tag;

			tbRüstSummeNetto.Text = WertEinheit.Time2String(rüstNetto, 14);
			tbBearbeitenSummeNetto.Text = WertEinheit.Time2String(bearbNetto, 14);
		}
		#endregion

		#region UpdateNettoZeitListView()
		/// <summary>
		/// Rebuilds the monthly rows from scratch from the current entries, the monthly values and
		/// the assignments. The selected month and type are kept so the same row can be selected
		/// again afterwards.
		/// </summary>
		private void UpdateNettoZeitListView()
		{
			var zeiten = new List<LEFmaschZeiterfassung>();
			foreach(System.Windows.Forms.ListViewItem lvi in lv.Items)
				zeiten.Add((LEFmaschZeiterfassung)lvi.Tag);

			var lz = new LEFzeitenObjektSortedList(zeiten, listeNettoIst, listeLefz);

			// With no selection, selmonat stays at DateTime.MinValue and the restore step below is
			// skipped; seltyp is then not used.
			DateTime selmonat = lvNettoZeit.SelectedItems.Count == 0 ? DateTime.MinValue : (DateTime)lvNettoZeit.SelectedItems[0].SubItems[chMonat.Index].Tag;
			Bearbeitungstyp seltyp = lvNettoZeit.SelectedItems.Count == 0 ? Bearbeitungstyp.Durchlauf : (Bearbeitungstyp)lvNettoZeit.SelectedItems[0].SubItems[chIstTyp.Index].Tag;
			// While rows are cleared and re-added, the guarded handler does nothing. It is called
			// once explicitly at the end, so the editor shows the restored selection, or an empty
			// state.
			lvNettoZeit_SelectedIndexChanged_Enabled = false;
			lvNettoZeit.Items.Clear();
			foreach(var zeit in lz)
			{
				var lvi = new System.Windows.Forms.ListViewItem(new string[lvNettoZeit.Columns.Count]);
				// The row Tag and the month sub-item Tag both hold the month key. The handlers
				// match values in listeNettoIst against the row Tag.
				lvi.Tag = zeit.Key;

				lvi.SubItems[chMonat.Index].Text = Monat2String(zeit.Key);
				lvi.SubItems[chMonat.Index].Tag = zeit.Key;
				lvi.SubItems[chBrutto.Index].Text = WertEinheit.Time2String((decimal)zeit.Value.IstBruttoSekBearb, 14);
				lvi.SubItems[chBrutto.Index].Tag = zeit.Value.IstBruttoSekBearb;
				lvi.SubItems[chNetto.Index].Text = WertEinheit.Time2String((decimal)zeit.Value.IstNettoSekBearb, 14);
				lvi.SubItems[chNetto.Index].Tag = zeit.Value.IstNettoSekBearb;
				lvi.SubItems[chManuell.Index].Text = Sprachtools.Translate(zeit.Value.FesteIstNettoZeitBearb ? "manuell" : "geschätzt");
				lvi.SubItems[chManuell.Index].Tag = zeit.Value.FesteIstNettoZeitBearb;
				lvi.SubItems[chIstTyp.Index].Text = Sprachtools.Translate("Bearb.");
				// Processing rows are tagged Durchlauf. This is the same value that Neu uses for
				// new processing entries, and the one the monthly values are matched against.
				lvi.SubItems[chIstTyp.Index].Tag = Bearbeitungstyp.Durchlauf;

				lvNettoZeit.Items.AddOptimiert(lvi);

				lvi = new System.Windows.Forms.ListViewItem(new string[lvNettoZeit.Columns.Count]);
				lvi.Tag = zeit.Key;

				lvi.SubItems[chMonat.Index].Text = Monat2String(zeit.Key);
				lvi.SubItems[chMonat.Index].Tag = zeit.Key;
				lvi.SubItems[chBrutto.Index].Text = WertEinheit.Time2String((decimal)zeit.Value.IstBruttoSekRüst, 14);
				lvi.SubItems[chBrutto.Index].Tag = zeit.Value.IstBruttoSekRüst;
				lvi.SubItems[chNetto.Index].Text = WertEinheit.Time2String((decimal)zeit.Value.IstNettoSekRüst, 14);
				lvi.SubItems[chNetto.Index].Tag = zeit.Value.IstNettoSekRüst;
				lvi.SubItems[chManuell.Index].Text = Sprachtools.Translate(zeit.Value.FesteIstNettoZeitRüst ? "manuell" : "geschätzt");
				lvi.SubItems[chManuell.Index].Tag = zeit.Value.FesteIstNettoZeitRüst;
				lvi.SubItems[chIstTyp.Index].Text = Sprachtools.Translate("Rüst.");
				lvi.SubItems[chIstTyp.Index].Tag = Bearbeitungstyp.Rüst;

				lvNettoZeit.Items.AddOptimiert(lvi);
			}

			lvNettoZeit.Items.ShowAddedListViewItems();
			lvNettoZeit.SortBy();

			// The row is reselected only if a row with the same month and the same type still
			// exists after the rebuild.
			if(selmonat > DateTime.MinValue)
			{
				foreach(System.Windows.Forms.ListViewItem lvi in lvNettoZeit.Items)
					if((DateTime)lvi.SubItems[chMonat.Index].Tag == selmonat && (Bearbeitungstyp)lvi.SubItems[chIstTyp.Index].Tag == seltyp)
					{
						lvi.Selected = true;
						lvi.EnsureVisible();
						break;
					}
			}

			lvNettoZeit_SelectedIndexChanged_Enabled = true;
			lvNettoZeit_SelectedIndexChanged(null, null);
		}
		#endregion
		#region DatenAusGUI()
		/// <summary>
		/// Copies the editor fields into the selected entry. It must run before aktuell changes, or
		/// edits to the previous entry are lost. A missing worker is stored as 0;
		/// lv_SelectedIndexChanged then colors that row red and disables OK.
		/// </summary>
		private void DatenAusGUI()
		{
			if(aktuell == null)
				return;

			if(ucMitarbeiter.Ressource == null)
				aktuell.ArbeitskraftID = 0;
			else
				aktuell.ArbeitskraftID = ucMitarbeiter.Ressource.ID;

			// A running entry stops every other entry of the same type and the same worker, so
			// each worker has at most one running entry of that type in the list. The end time is
			// only written for stopped entries; a running one keeps its stored end.
			if(cbLäuft.Checked)
			{
				aktuell.Läuft = true;

				foreach(System.Windows.Forms.ListViewItem lvi in lv.Items)
				{
					var zeit = (LEFmaschZeiterfassung)lvi.Tag;

					if(zeit != aktuell && zeit.Bearbeitungstyp == aktuell.Bearbeitungstyp && zeit.ArbeitskraftID == aktuell.ArbeitskraftID)
						zeit.Läuft = false;
				}
			}
			else
			{
				aktuell.Läuft = false;
				aktuell.EndeZeitUTC = dtEnde.Value.ToUniversalTime();
			}

			aktuell.StartZeitUTC = dtStart.Value.ToUniversalTime();
		}

		#endregion

		#region GetArbeitskraft(int id)
		/// <summary>
		/// Workers are cached by ID. IDs below 1 give null without any lookup. A failed load also
		/// gives null but is not cached, so the lookup is tried again on the next call.
		/// </summary>
		private Arbeitskraft GetArbeitskraft(int id)
		{
			if(id < 1)
				return null;

			Arbeitskraft ak;

			if(!akList.TryGetValue(id, out ak))
				try
				{
					ak = new Arbeitskraft(id);
					akList.Add(id, ak);
				}
				catch
				{//Arbeitskraft nicht gefunden
					ak = null;
				}

			return ak;
		}
		#endregion
		#region ZE2LVI(Zeiterfassung ze, System.Windows.Forms.ListViewItem lvi)
		/// <param name="ze">Zeiterfassung die in einen ListViewItem umgewandelt werden soll</param>
		/// <param name="lvi">Das betreffende Item</param>
		/// <param name="nowUTC">Aktuelle UTC-Zeit als Vergleichswert am Anfang der Aktualisierung</param>
		private bool ZE2LVI(LEFmaschZeiterfassung ze, System.Windows.Forms.ListViewItem lvi, DateTime nowUTC)
		{
			// Any exception while filling the row returns false, and the caller then skips the
			// row.
			try
			{
				lvi.Tag = ze;

				var arbeiter = new WertEinheit(0, sekunde);

				// The worker object is stored as the sub-item Tag. The text is left empty when no
				// worker is assigned or the worker cannot be loaded.
				var ak = GetArbeitskraft(ze.ArbeitskraftID);

				lvi.SubItems[chArbeiter.Index].Text = ak == null ? "" : (ak.Nummer + " - " + ak.Bezeichnung);
				lvi.SubItems[chArbeiter.Index].Tag = ak;

				// For a running entry the Dauer text is cleared. Only its Tag receives the
				// duration up to nowUTC, which is used for sorting.
				if(ze.Läuft)
				{
					arbeiter.Wert = ze.SekundenVor(nowUTC, true);
					lvi.SubItems[chEnde.Index].Text = Sprachtools.Translate("läuft");
					lvi.SubItems[chDauer.Index].Text = "";
				}
				else
				{
					arbeiter.Wert = ze.SekundenVor(ze.EndeZeitUTC, true);
					lvi.SubItems[chEnde.Index].Text = ze.EndeZeitUTC.ToLocalTime().ToString();
					lvi.SubItems[chDauer.Index].Text = WertEinheit.Time2String(arbeiter, false/*Tage*/, 14);
				}
				lvi.SubItems[chDauer.Index].Tag = arbeiter;

				// Times are stored in UTC and shown in local time.
				lvi.SubItems[chBeginn.Index].Text = ze.StartZeitUTC.ToLocalTime().ToString();

				lvi.SubItems[chTyp.Index].Text = Sprachtools.Translate(ze.Bearbeitungstyp == Bearbeitungstyp.Rüst ? "Rüst." : "Bearb.");

				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion

		/// <summary>
		/// In the "MM/yyyy" custom format, '/' is replaced by the culture's date separator, which
		/// is '.' in German. The Replace call turns it back into '/' so that every culture shows
		/// the same text.
		/// </summary>
		string Monat2String(DateTime monat)
		{
			return monat.ToString("MM/yyyy").Replace('.', '/');//Konsistenz
		}

		#region Benutzeroberfläche
		/// <summary>
		/// Switching the selected month to estimation flags its manual value as deleted. It is only
		/// deleted from the database in OnClosing. The rebuild then shows the estimate, and its
		/// call to the selection handler sets the warning label again, which is why the method may
		/// return before the label line.
		/// </summary>
		private void rbNettoBerechnen_CheckedChanged(object sender, EventArgs e)
		{
			if(rbNettoBerechnen.Checked)
			{
				ucNettoZeit.Protected = true;//nach rbNettoBerechnen_CheckedChanged(), weil Methode ucNettoZeit_Leave() verwendet

				//vorhandenen manuellen Monatswert löschen
				if(lvNettoZeit.SelectedItems.Count > 0)
					foreach(LEFnettoIstZeit nettoIstZeit in listeNettoIst)
						if(nettoIstZeit.Monat == (DateTime)lvNettoZeit.SelectedItems[0].Tag && nettoIstZeit.Bearbeitungstyp == (Bearbeitungstyp)lvNettoZeit.SelectedItems[0].SubItems[chIstTyp.Index].Tag)
						{
							nettoIstZeit.Gelöscht = true;
							UpdateNettoZeitListView();
							return;
						}

				labelÜberschreitet.Visible = false;
			}
		}

		/// <summary>
		/// Switching to manual entry reuses an existing value for the selected month and type,
		/// undeleting it if needed. If there is none, a new one is created from the editor value.
		/// An empty or negative value is replaced by an empty hour value, and values above 730 of
		/// unit 14 are capped at that amount.
		/// </summary>
		private void rbNettoEingeben_CheckedChanged(object sender, EventArgs e)
		{
			if(!rbNettoEingeben.Checked)
				return;

			if(lvNettoZeit.SelectedItems.Count == 0)
			{
				ucNettoZeit.Protected = true;//nach rbNettoBerechnen_CheckedChanged(), weil Methode ucNettoZeit_Leave() verwendet
				return;
			}

			LEFnettoIstZeit labelItem = null;
			foreach(LEFnettoIstZeit nettoIstZeit in listeNettoIst)
				if(nettoIstZeit.Monat == (DateTime)lvNettoZeit.SelectedItems[0].Tag && nettoIstZeit.Bearbeitungstyp == (Bearbeitungstyp)lvNettoZeit.SelectedItems[0].SubItems[chIstTyp.Index].Tag)
				{
					labelItem = nettoIstZeit;
					labelItem.Gelöscht = false; //Bugfix: Ressource im monatlichen Wechsel verwenden würde aus unerfindlichen Gründen einen gelöschten Monatswert prüfen
					break;
				}
			//labelItem ist nun der bzgl. zeitraum gesuchte Manuele Monatswert, sofern es diesn gibt.

			#region ucWertEinheit neu anlegen falls vorher noch nichts eingegeben wurde wurde(löschen)
			WertEinheit wertEinheit = ucNettoZeit.WertEinheit;
			if(wertEinheit == null || wertEinheit.Wert < 0)
				wertEinheit = new WertEinheit(EinheitenTabelle.GetEinheitByID(13)); // Stunde
			else if(wertEinheit > new WertEinheit(730, EinheitenTabelle.GetEinheitByID(14)))
				wertEinheit = new WertEinheit(730, EinheitenTabelle.GetEinheitByID(14));
			#endregion

			uint numSeconds = (uint)wertEinheit.Convert(sekunde).Wert;

			// Only a newly created value gets numSeconds here. An existing value keeps its stored
			// seconds until ucNettoZeit_Leave writes the edited value.
			if(labelItem == null)
				listeNettoIst.Add(new LEFnettoIstZeit((DateTime)lvNettoZeit.SelectedItems[0].Tag, numSeconds, fapID, maschID, lefMaschID, (Bearbeitungstyp)lvNettoZeit.SelectedItems[0].SubItems[chIstTyp.Index].Tag));

			ucNettoZeit.Protected = false;

			lvNettoZeit.SelectedItems[0].SubItems[chManuell.Index].Text = Sprachtools.Translate("manuell");
			lvNettoZeit.SelectedItems[0].SubItems[chManuell.Index].Tag = true;

			// The red warning appears when the row's net seconds exceed its gross seconds.
			labelÜberschreitet.Visible = (uint)lvNettoZeit.SelectedItems[0].SubItems[chNetto.Index].Tag > (uint)lvNettoZeit.SelectedItems[0].SubItems[chBrutto.Index].Tag;
		}

		/// <summary>
		/// Loads the selected monthly row into the editor. Setting a radio button runs its
		/// CheckedChanged handler, which is why those handlers check the state and the selection
		/// themselves.
		/// </summary>
		private void lvNettoZeit_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(!lvNettoZeit_SelectedIndexChanged_Enabled)
				return;

			if(lvNettoZeit.SelectedItems.Count == 0)
			{
				ucNettoZeit.Protected = true;//wird beim Erhalt der Werte aktiviert. Es muss aber in lvNettoZeit_SelectedIndexChanged() immer geprüft werden ob Zeile selektiert, daher lieber deaktiviert.
				rbNettoBerechnen.Protected = true;
				rbNettoEingeben.Protected = true;//da keine Zeitzeile selektiert ist kann wieder manuell oder automatisch gewählt werden

				ucNettoZeit.WertEinheit = new WertEinheit(EinheitenTabelle.GetEinheitByID(13)); // Stunde
				tbNettoZeit.Text = "";
				return;
			}

			if((bool)lvNettoZeit.SelectedItems[0].SubItems[chManuell.Index].Tag)
				rbNettoEingeben.Checked = true;
			else
				rbNettoBerechnen.Checked = true;

			ucNettoZeit.Protected = rbNettoBerechnen.Checked;
			rbNettoBerechnen.Protected = false;
			rbNettoEingeben.Protected = false;

			// The net seconds are shown in the largest unit reached. For example, 7200 s is at
			// least 2880 and below 1728000, so it is shown in hours; 300 s is shown in minutes; 90
			// s stays in seconds. Zero already matches the first test and goes to unit 14.
			WertEinheit zeitwert = new WertEinheit((uint)lvNettoZeit.SelectedItems[0].SubItems[chNetto.Index].Tag, sekunde);

			tbNettoZeit.Text = lvNettoZeit.SelectedItems[0].SubItems[chNetto.Index].Text;

			if(zeitwert.Wert == 0 || zeitwert.Wert >= 1728000)
				zeitwert.ConvertTo(EinheitenTabelle.GetEinheitByID(14));
			else if(zeitwert.Wert == 0 || zeitwert.Wert >= 2880)
				zeitwert.ConvertTo(EinheitenTabelle.GetEinheitByID(13)); // Stunde
			else if(zeitwert.Wert == 0 || zeitwert.Wert >= 120)
				zeitwert.ConvertTo(EinheitenTabelle.GetEinheitByID(12)); // Minute

			ucNettoZeit.WertEinheit = zeitwert;

			labelÜberschreitet.Visible = (uint)lvNettoZeit.SelectedItems[0].SubItems[chNetto.Index].Tag > (uint)lvNettoZeit.SelectedItems[0].SubItems[chBrutto.Index].Tag;
		}

		/// <summary>
		/// Only an editable editor with a selected row writes back. The value is clamped and its
		/// unit chosen as in the selection handler. The seconds are then stored in the matching
		/// monthly value and in the row's text and Tag, and the net totals are recomputed.
		/// </summary>
		private void ucNettoZeit_Leave(object sender, EventArgs e)
		{
			if(!ucNettoZeit.Protected && lvNettoZeit.SelectedItems.Count > 0)
			{
				WertEinheit zeitwert = ucNettoZeit.WertEinheit;

				if(zeitwert == null || zeitwert.Wert < 0)
				{
					zeitwert = new WertEinheit(EinheitenTabelle.GetEinheitByID(13)); // Stunde
					ucNettoZeit.WertEinheit = zeitwert;
				}
				else
				{
					if(zeitwert > new WertEinheit(730, EinheitenTabelle.GetEinheitByID(14)))
						zeitwert = new WertEinheit(730, EinheitenTabelle.GetEinheitByID(14));

					tbNettoZeit.Text = lvNettoZeit.SelectedItems[0].SubItems[chNetto.Index].Text;

					if(zeitwert.Wert == 0 || zeitwert.Wert >= 1728000)
						zeitwert.ConvertTo(EinheitenTabelle.GetEinheitByID(14));
					else if(zeitwert.Wert == 0 || zeitwert.Wert >= 2880)
						zeitwert.ConvertTo(EinheitenTabelle.GetEinheitByID(13)); // Stunde
					else if(zeitwert.Wert == 0 || zeitwert.Wert >= 120)
						zeitwert.ConvertTo(EinheitenTabelle.GetEinheitByID(12)); // Minute

					ucNettoZeit.WertEinheit = zeitwert;
				}

				var numSeconds = (uint)zeitwert.Convert(sekunde).Wert;

				foreach(LEFnettoIstZeit nettoIstZeit in listeNettoIst)
					if(nettoIstZeit.Monat == (DateTime)lvNettoZeit.SelectedItems[0].Tag && nettoIstZeit.Bearbeitungstyp == (Bearbeitungstyp)lvNettoZeit.SelectedItems[0].SubItems[chIstTyp.Index].Tag)
					{
						nettoIstZeit.IstNettoZeitSekunden = numSeconds;
						break;
					}
				//kein else - Jeder Monat hat einen Eintrag

				tbNettoZeit.Text = WertEinheit.Time2String(numSeconds, 14);
				lvNettoZeit.SelectedItems[0].SubItems[chNetto.Index].Text = tbNettoZeit.Text;
				lvNettoZeit.SelectedItems[0].SubItems[chNetto.Index].Tag = numSeconds;
				labelÜberschreitet.Visible = numSeconds > (uint)lvNettoZeit.SelectedItems[0].SubItems[chBrutto.Index].Tag;

				UpdateNettoZeitTextBox();
			}
		}

		/// <summary>
		/// The guard is set at once and restored in finally, so the property changes below cannot
		/// re-enter this handler through other events.
		/// </summary>
		private void lv_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(!lv_SelectedIndexChanged_Enabled)
				return;

			lv_SelectedIndexChanged_Enabled = false;

			var now = User.Current.Datenbankverbindung.GetDateTime();
			var nowUTC = now.ToUniversalTime();

			try
			{
				// The edits still held in the controls belong to the previous entry. They are
				// stored before aktuell moves to the new selection.
				DatenAusGUI();

				if(lv.SelectedItems.Count == 0)
				{
					aktuell = null;

					gbAuswahl.Text = Sprachtools.Translate("ausgewählter Eintrag");

					dtStart.Protected = true;
					dtStart.ZephirValue = null;
					dtEnde.Protected = true;
					dtEnde.ZephirValue = null;

					tbDauer.Text = "";
					cbLäuft.Protected = true;
					cbLäuft.Checked = false;
					ucMitarbeiter.Protected = true;
					ucMitarbeiter.Ressource = null;

					foreach(System.Windows.Forms.ListViewItem lvi in lv.Items)
						lvi.BackColor = System.Drawing.SystemColors.Window;
				}
				else
				{
					aktuell = (LEFmaschZeiterfassung)lv.SelectedItems[0].Tag;
					gbAuswahl.Text = Sprachtools.Translate(aktuell.Bearbeitungstyp == Bearbeitungstyp.Rüst ? "ausgewählte Rüstzeit (TA)" : "ausgewählte Bearbeitungszeit (TS Masch)");

					dtStart.Protected = false;
					dtStart.ZephirValue = (ZephirDate)aktuell.StartZeitUTC.ToLocalTime();
					dtEnde.Protected = aktuell.Läuft;
					// A running entry shows now as its end and its end field is locked. Its
					// duration in tbDauer is measured up to the same database timestamp.
					dtEnde.ZephirValue = aktuell.Läuft ? (ZephirDate)User.Current.Datenbankverbindung.GetDateTime() : new ZephirDate(aktuell.EndeZeitUTC.ToLocalTime());
					tbDauer.Text = WertEinheit.Time2String(aktuell.SekundenVor(aktuell.Läuft ? nowUTC : aktuell.EndeZeitUTC, true), 14);
					cbLäuft.Protected = false;
					cbLäuft.Checked = aktuell.Läuft;
					ucMitarbeiter.Protected = false;
					ucMitarbeiter.Ressource = GetArbeitskraft(aktuell.ArbeitskraftID);

					foreach(System.Windows.Forms.ListViewItem lvi in lv.Items)
					{
						var zeit = (LEFmaschZeiterfassung)lvi.Tag;

						// Other rows are marked yellow when their time overlaps the selected
						// entry, or when both are running. For example, selected 08:00–10:00 and
						// another entry starting at 09:00: that start lies inside the range, so
						// the row turns yellow.
						if(aktuell != lvi.Tag)
							if(zeit.Läuft && aktuell.Läuft || zeit.Läuft && aktuell.EndeZeitUTC > zeit.StartZeitUTC
								|| aktuell.Läuft && zeit.EndeZeitUTC > aktuell.StartZeitUTC
								|| zeit.StartZeitUTC > aktuell.StartZeitUTC && zeit.StartZeitUTC < aktuell.EndeZeitUTC
								|| aktuell.StartZeitUTC > zeit.StartZeitUTC && aktuell.StartZeitUTC < zeit.EndeZeitUTC)
								lvi.BackColor = System.Drawing.Color.Yellow;
							else
								lvi.BackColor = System.Drawing.SystemColors.Window;
					}
				}
				#region Prüfen ob alle etwas zugewiesen bekommen haben und entsprechend OKButton anzeigen oder nicht
				// This check runs after the overlap coloring, so red for a missing worker
				// overrides yellow. OK stays disabled while any row has worker ID 0.
				bool mitarbeiterfehlen = false;
				foreach(System.Windows.Forms.ListViewItem lvi in lv.Items)
					if(((LEFmaschZeiterfassung)lvi.Tag).ArbeitskraftID == 0)
					{
						lvi.BackColor = System.Drawing.Color.Red;
						mitarbeiterfehlen = true;
					}

				OkButton.Enabled = !mitarbeiterfehlen;
				labelArbeitskraft.Visible = mitarbeiterfehlen;
				labelDefault.Visible = !mitarbeiterfehlen;

				lv.Refresh();
				#endregion
			}
			finally
			{
				lv_SelectedIndexChanged_Enabled = true;
			}
		}

		private void miNeuBearbeiten(object sender, EventArgs e)
		{
			Neu(Bearbeitungstyp.Durchlauf);
		}

		private void miNeuRüsten(object sender, EventArgs e)
		{
			Neu(Bearbeitungstyp.Rüst);
		}

		/// <summary>
		/// A new entry starts and ends at now, is not running and takes the worker currently shown
		/// in the picker. It is added with the guard off, so selecting its row does not run
		/// DatenAusGUI before the list is refreshed.
		/// </summary>
		void Neu(Bearbeitungstyp typ)
		{
			var new_lefmaschzeiterfassung = new LEFmaschZeiterfassung();

			var now = User.Current.Datenbankverbindung.GetDateTime();
			var nowUTC = now.ToUniversalTime();

			var lvi = new System.Windows.Forms.ListViewItem(new string[lv.Columns.Count]);

			new_lefmaschzeiterfassung.MaschID = maschID;
			new_lefmaschzeiterfassung.FapAgID = fapID;

			if(ucMitarbeiter.Ressource == null)
				new_lefmaschzeiterfassung.ArbeitskraftID = 0;
			else
				new_lefmaschzeiterfassung.ArbeitskraftID = ucMitarbeiter.Ressource.ID;

			new_lefmaschzeiterfassung.StartZeitUTC = nowUTC;
			new_lefmaschzeiterfassung.EndeZeitUTC = nowUTC;
			new_lefmaschzeiterfassung.Läuft = false;
			new_lefmaschzeiterfassung.Bearbeitungstyp = typ;

			if(ZE2LVI(new_lefmaschzeiterfassung, lvi, nowUTC))
			{
				lv_SelectedIndexChanged_Enabled = false;
				lv.Items.Add(lvi);
				lvi.Selected = true;
				lv_SelectedIndexChanged_Enabled = true;

				AktualisiereGUI(true);
				// The handler runs after the refresh, so the previous entry's edits are stored and
				// the editor is loaded from the current selection.
				this.lv_SelectedIndexChanged(null, null);
			}
		}

		/// <summary>
		/// A removed entry goes into gelöscht and is only deleted from the database on OK. The
		/// neighbour to select is computed from the count before removal. With 3 rows, deleting
		/// index 2 selects index 1. Deleting the only row gives −1, so nothing is selected.
		/// </summary>
		private void miLöschen(object sender, EventArgs e)
		{
			if(lv.SelectedIndices.Count > 0)
			{
				gelöscht.Add((LEFmaschZeiterfassung)lv.SelectedItems[0].Tag);

				int selIdxTmp = Math.Min(lv.SelectedIndices[0], lv.Items.Count - 2);

				lv_SelectedIndexChanged_Enabled = false;
				lv.Items.RemoveAt(lv.SelectedIndices[0]);

				if(selIdxTmp >= 0)
					lv.Items[selIdxTmp].Selected = true;

				lv_SelectedIndexChanged_Enabled = true;

				AktualisiereGUI(true);

				this.lv_SelectedIndexChanged(null, null);
			}
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// Delete removes the selected entry only while the time list has focus; in other
			// controls the key keeps its normal behaviour.
			if(keyData == System.Windows.Forms.Keys.Delete && lv.Focused)
			{
				miLöschen(null, null);
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void dtStart_Leave(object sender, EventArgs e)
		{
			#region Prüfungen
			// The guard check stops this handler while the list itself is changing the date
			// controls.
			if(aktuell == null || !lv_SelectedIndexChanged_Enabled)
				return;

			// An empty, too early or future start is replaced by now. An end before the start is
			// then moved to one second after it; for example, start 10:00 and end 09:30 give end
			// 10:00:01.
			if(dtStart.ZephirValue == null || dtStart.Value <= LeitstandEF.MINDATE || dtStart.Value > User.Current.Datenbankverbindung.GetDateTime())
				dtStart.Value = User.Current.Datenbankverbindung.GetDateTime();

			if(dtEnde.ZephirValue != null && dtEnde.Value < dtStart.Value)
				dtEnde.Value = dtStart.Value.AddSeconds(1);//Ja, Ende muss größer Anfang sein
			#endregion

			aktuell.StartZeitUTC = dtStart.Value.ToUniversalTime();
			aktuell.EndeZeitUTC = dtEnde.Value.ToUniversalTime();//falls nötig wurde Ende im if oberhalb verändert

			AktualisiereGUI(true);
			this.lv_SelectedIndexChanged(null, null);
		}

		private void dtEnde_Leave(object sender, EventArgs e)
		{
			#region Prüfungen
			if(aktuell == null || !lv_SelectedIndexChanged_Enabled)
				return;

			// This mirrors dtStart_Leave: an invalid end becomes now, and a start after the end is
			// moved to one second before it.
			if(dtEnde.ZephirValue == null || dtEnde.Value <= LeitstandEF.MINDATE || dtEnde.Value > User.Current.Datenbankverbindung.GetDateTime())
				dtEnde.Value = User.Current.Datenbankverbindung.GetDateTime();

			if(dtEnde.Value < dtStart.Value)
				dtStart.Value = dtEnde.Value.AddSeconds(-1);
			#endregion

			aktuell.StartZeitUTC = dtStart.Value.ToUniversalTime();
			aktuell.EndeZeitUTC = dtEnde.Value.ToUniversalTime();//falls nötig wurde Start im if oberhalb verändert

			AktualisiereGUI(true);

			this.lv_SelectedIndexChanged(null, null);
		}

		private void cbLäuft_CheckedChanged(object sender, EventArgs e)
		{
			if(aktuell == null || !lv_SelectedIndexChanged_Enabled)
				return;

			// Only the flag is set here. The selection handler called below runs DatenAusGUI,
			// which also stops the other running entries of the same type and worker.
			aktuell.Läuft = cbLäuft.Checked;

			AktualisiereGUI(true);

			this.lv_SelectedIndexChanged(null, null);
		}

		/// <summary>
		/// The new worker is not written here. It reaches aktuell through DatenAusGUI, which the
		/// selection handler calls at its start.
		/// </summary>
		private void ucMitarbeiter_AuswahlGeändert(object sender, EventArgs e)
		{
			if(aktuell == null || !lv_SelectedIndexChanged_Enabled)
				return;

			AktualisiereGUI(true);

			this.lv_SelectedIndexChanged(null, null);
		}
		#endregion

		#region OnClosing(CancelEventArgs e)
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			// Saving happens only for OK. Entries, deletions, BDE timer changes and monthly values
			// share one transaction, so any exception rolls all of them back.
			if(DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				//SortedList für Prüfung nach BDE-Zeiterfassung (nach Änderung KORREKT)
				var akDoppelBool = new SortedList<int, DoppelBool>();	//Arbeitskraft	<<Rüstung>, <Arbeit>>

				User.Current.Datenbankverbindung.BeginTransaction();

				try
				{
					DoppelBool doppelBool;

					foreach(System.Windows.Forms.ListViewItem lvi in lv.Items)
					{
						var zeit = (LEFmaschZeiterfassung)lvi.Tag;

						// Only entries whose Save returns true contribute to the per-worker
						// running flags.
						if(zeit.Save())
						{	//hinzufügen in sortedlist für BDE-Zeiterfassung

							if(!akDoppelBool.TryGetValue(zeit.ArbeitskraftID, out doppelBool))
							{
								doppelBool = new DoppelBool();
								akDoppelBool.Add(zeit.ArbeitskraftID, doppelBool);
							}

							if(zeit.Bearbeitungstyp == Bearbeitungstyp.Rüst)
								doppelBool.Rüst |= zeit.Läuft;
							else
								doppelBool.Bearb |= zeit.Läuft;
						}
					}

					foreach(var zeit in gelöscht)
						zeit.Delete();

					// For each BDE record of this position and machine whose worker has saved
					// entries here, setup (TA) and machine (TS) timing is started if that worker
					// has a running entry of the type, and stopped otherwise. Workers with no
					// saved entry here are not touched.
					if(akDoppelBool.Count > 0) // TA / TSMaschine - Zeiterfassung
					{
						foreach(var bde in Zeiterfassung.GetZeiterfassungen(fapID, 0, maschID))
							if(akDoppelBool.TryGetValue(bde.MitarbeiterID, out doppelBool))//Mitarbeiter ist in der Liste vorhanden
							{
								if(doppelBool.Rüst)
									bde.StarteTA();
								else
									bde.StoppeTA();

								if(doppelBool.Bearb)
									bde.StarteTSMaschine();
								else
									bde.StoppeTSMaschine();
							}
					}

					// Monthly values flagged as deleted are removed; all others, including new and
					// unchanged ones, are saved.
					foreach(var netto in listeNettoIst)
						if(netto.Gelöscht)
							netto.Delete();
						else
							netto.Save();

					User.Current.Datenbankverbindung.Commit();
				}
				catch
				{
					// After the rollback only a message is shown; e.Cancel is not set, so the
					// dialog still closes.
					User.Current.Datenbankverbindung.Rollback();

					System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Beim Speichern ist ein Fehler aufgetreten. Änderungen wurden rückgängig gemacht."),
						Sprachtools.Translate("Zeiterfassung Maschine"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				}
			}
		}

		private List<LEFmaschZeiterfassung> gelöscht = new List<LEFmaschZeiterfassung>();
		#endregion

		#region private class DoppelBool
		/// <summary>
		/// Per-worker result of the save loop: whether any running setup entry and any running
		/// processing entry was saved for that worker.
		/// </summary>
		private class DoppelBool
		{
			public bool Rüst;	// TA Zeit
			public bool Bearb;	// TS-Masch Zeit
		}
		#endregion

		#region private members
		/// <summary>
		/// The entry whose values the editor currently shows, or null when no row is selected.
		/// </summary>
		private LEFmaschZeiterfassung aktuell;
		private SortedList<int, Arbeitskraft> akList = new SortedList<int, Arbeitskraft>();

		/// <summary>
		/// The selection guard starts false, so events raised during construction do nothing until
		/// AktualisiereGUI first sets it to true.
		/// </summary>
		bool lv_SelectedIndexChanged_Enabled = false;
		bool lvNettoZeit_SelectedIndexChanged_Enabled = true;

		int fapID;
		int maschID;
		int lefMaschID;

		IList<LEFnettoIstZeit> listeNettoIst;
		IList<LEFzuordnung> listeLefz;

		/// <summary>
		/// Set in the constructor and used as the unit for all durations measured in seconds.
		/// </summary>
		private Einheit sekunde;
		#endregion
	}
}
