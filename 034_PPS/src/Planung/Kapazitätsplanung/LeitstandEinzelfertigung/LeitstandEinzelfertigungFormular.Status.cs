/*
 * Fills the evaluation list views of the single-production control form and rebuilds the monthly
 * status from the database. StatusAuswerten is the central refresh: it saves the tree's expansion
 * and selection, loads the month's assignments and time records, refills the machine list,
 * evaluates the orders, adds up the pro-rated order value and external costs, rebuilds the tree
 * and restores the saved view state. The selection handlers cascade from lvFA to lvAG. The Leave
 * handlers write target costs and times into machine-month records and then call StatusAuswerten.
 * They rely on control Tags holding the last shown value and the selected machine item.
 */
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BugReporterDialoge;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.SpecialControls.TreeListView;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	public partial class LeitstandEinzelfertigungFormular : ZephirBaseForm2, IFertigungsauftragGetter
	{
		#region Auswertung

		/// <summary>
		/// AuswertungMO in ListViewItem schreiben. Ist nurSollIst true, werden nur die Soll/Ist-Spalten aktualisiert.
		/// </summary>
		private void AuswertungMO2Lvi(AuswertungMO auswertungMO, ListViewItem lvi, bool nurSollIst)
		{
			#region Darstellung soll/ist-Verhältnis
			// The four values are read once and feed both the ratio or difference columns and,
			// when the full row is written, the absolute and hourly-rate columns.
			decimal planSekunden = auswertungMO.PlanNettoSekunden;
			decimal istSekunden = auswertungMO.IstNettoSekunden;
			decimal planKosten = auswertungMO.Plankosten;
			decimal istKosten = auswertungMO.Istkosten;

			// Ratio mode shows actual as a percentage of plan. For example, plan 3600 s and actual
			// 4500 s gives 125.00 %. The unformatted decimal goes into the subitem's Tag.
			if (rbSollIstVerhältnis.Checked)
			{
				#region Zeit Soll-Ist
				if (planSekunden > 0.0M)
				{
					decimal soll_ist_Zeit = 100.0M * istSekunden / planSekunden;
					lvi.SubItems[chMOzeitRate.Index].Text = soll_ist_Zeit.ToString("n2") + " %";
					lvi.SubItems[chMOzeitRate.Index].Tag =
						soll_ist_Zeit;
				}
				else
				{
					// A plan of zero or less would divide by zero, so the cell shows " -- " and
					// its Tag is 0.
					decimal soll_ist_Zeit = 0.0M;
					lvi.SubItems[chMOzeitRate.Index].Text = " -- ";
					lvi.SubItems[chMOzeitRate.Index].Tag =
						soll_ist_Zeit;
				}
				#endregion Zeit Soll-Ist

				#region Kosten Soll-Ist
				if (planKosten > 0.0M)
				{
					decimal soll_istKosten = 100.0M * istKosten / planKosten;
					lvi.SubItems[chMOkostenRate.Index].Text = soll_istKosten.ToString("n2") + " %";
					lvi.SubItems[chMOkostenRate.Index].Tag =
						soll_istKosten;
				}
				else
				{
					decimal soll_istKosten = 0.0M;
					lvi.SubItems[chMOkostenRate.Index].Text = " -- ";
					lvi.SubItems[chMOkostenRate.Index].Tag =
						soll_istKosten;
				}
				#endregion Kosten Soll-Ist
			}
			else
			{
				// Difference mode shows plan minus actual, so a negative value means over plan.
				// For example, plan 3600 s and actual 4500 s gives -900 s, formatted as a time.
				lvi.SubItems[chMOzeitRate.Index].Text = WertEinheit.Time2String(planSekunden - istSekunden, 14);
				lvi.SubItems[chMOzeitRate.Index].Tag = planSekunden - istSekunden;

				lvi.SubItems[chMOkostenRate.Index].Text = (planKosten - istKosten).ToString(NKSpreis);
				lvi.SubItems[chMOkostenRate.Index].Tag = planKosten - istKosten;
			}
			#endregion darstellung soll/ist-Verhältnis

			// With nurSollIst true only the rate columns above change. The radio-button handlers
			// use this to switch modes without rewriting the rest of the row.
			if (!nurSollIst)
			{
				// Keeping the object in the item Tag lets later handlers re-render the row from
				// it.
				lvi.Tag = auswertungMO;
				// In a .NET custom format "/" is replaced by the culture's date separator, so a
				// culture using "." yields "03.2024"-style text; Replace turns it back into a
				// slash.
				lvi.SubItems[chMO.Index].Text = auswertungMO.Monat.ToString("MM/yyyy").Replace('.', '/');
				lvi.SubItems[chMO.Index].Tag = auswertungMO.Monat;
				lvi.SubItems[chMObeginn.Index].Text = ToLocalString(auswertungMO.BeginnUTC);
				lvi.SubItems[chMOende.Index].Text = ToLocalString(auswertungMO.EndeUTC);
				lvi.SubItems[chMObeginnIst.Index].Text = ToLocalString(auswertungMO.BeginnIstUTC);
				lvi.SubItems[chMOendeIst.Index].Text = ToLocalString(auswertungMO.EndeIstUTC);
				lvi.SubItems[chMOkostenPlan.Index].Text = auswertungMO.Plankosten.ToString(NKSpreis);
				lvi.SubItems[chMOkostenIst.Index].Text = auswertungMO.Istkosten.ToString(NKSpreis);
				lvi.SubItems[chMOzeitSoll.Index].Text = WertEinheit.Time2String(planSekunden, 14);
				lvi.SubItems[chMOzeitSoll.Index].Tag = planSekunden;
				lvi.SubItems[chMOzeitIst.Index].Text = WertEinheit.Time2String(istSekunden, 14);
				lvi.SubItems[chMOzeitIst.Index].Tag = istSekunden;

				// The hourly rate is 3600 × cost / seconds. For example, cost 150 over 5400 s
				// gives 100 per hour. Zero seconds shows 0 instead of dividing.
				if (planSekunden > 0.0M)
					lvi.SubItems[chMOkhSoll.Index].Text = (3600.0M * planKosten / planSekunden).ToString(NKSpreis);
				else
					lvi.SubItems[chMOkhSoll.Index].Text = 0.0M.ToString(NKSpreis);
				if (istSekunden > 0.0M)
					lvi.SubItems[chMOkhIst.Index].Text = (3600.0M * istKosten / istSekunden).ToString(NKSpreis);
				else
					lvi.SubItems[chMOkhIst.Index].Text = 0.0M.ToString(NKSpreis);
			}
		}

		/// <summary>
		/// Macht aus AuswertungBeleg ein ListViewItem.
		/// </summary>
		private void AuswertungBeleg2Lvi(AuswertungBeleg auswertungBeleg, ListViewItem lvi)
		{
			lvi.Tag = auswertungBeleg;
			lvi.SubItems[cbBelege.Index].Text = auswertungBeleg.BelegName;
			lvi.SubItems[chBelegePos.Index].Text = auswertungBeleg.PosNummer;
			lvi.SubItems[chBelegeKndNr.Index].Text = auswertungBeleg.KundeNummer;
			lvi.SubItems[chBelegeKunde.Index].Text = auswertungBeleg.KundeBezeichnung;
			lvi.SubItems[chBelegeMenge.Index].Text = auswertungBeleg.Menge.ToString(NKSmenge) + " " + auswertungBeleg.Einheit;
			lvi.SubItems[chBelegeMenge.Index].Tag = auswertungBeleg.Menge;
			lvi.SubItems[chBelegeEP.Index].Text = auswertungBeleg.Einzelpreis.ToString(NKSpreis);
			lvi.SubItems[chBelegeGP.Index].Text = auswertungBeleg.Gesamtpreis.ToString(NKSpreis);
			// The delivery date is shown only when strictly between MINDATE and MAXDATE; the
			// boundary values themselves leave the cell blank.
			if (auswertungBeleg.Lieferdatum > LeitstandEF.MINDATE && auswertungBeleg.Lieferdatum < LeitstandEF.MAXDATE)
				lvi.SubItems[chBelegeLiefer.Index].Text = auswertungBeleg.Lieferdatum.ToShortDateString();
			else
				lvi.SubItems[chBelegeLiefer.Index].Text = "";
		}



		/// <summary>
		/// Clears all three dependent lists before checking the selection, so deselecting an order
		/// empties them.
		/// </summary>
		private void lvFA_SelectedIndexChanged(object sender, EventArgs e)
		{
			lvAG.Items.Clear();
			lvMO.Items.Clear();
			lvBelege.Items.Clear();
			// A sum row has no operations or documents of its own, so nothing is listed for it.
			if (lvFA.SelectedItems.Count == 0 || ((AuswertungFA)lvFA.SelectedItems[0].Tag).Summeneintrag)
				return;
			foreach (AuswertungAG ag in ((AuswertungFA)lvFA.SelectedItems[0].Tag).Values)
			{
				// With cbNurFilter checked, only operations whose Filter flag is set are listed.
				if (!cbNurFilter.Checked || ag.Filter)
				{
					// One empty string per column creates every subitem in advance, so the fill
					// methods can index SubItems by column Index.
					ListViewItem lvi = new ListViewItem(new string[lvAG.Columns.Count]);
					// Per-subitem styling is enabled so individual cells can differ from the row
					// style.
					lvi.UseItemStyleForSubItems = false;
					AuswertungAG2Lvi(ag, lvi, false);
					lvAG.Items.AddOptimiert(lvi);
				}
			}
			// Items added with AddOptimiert are made visible by this call, so it has to follow the
			// loop.
			lvAG.Items.ShowAddedListViewItems();
			lvAG.SortBy();
			// Selecting the first operation raises lvAG_SelectedIndexChanged, which fills lvMO for
			// it.
			if (lvAG.Items.Count > 0)
				lvAG.Items[0].Selected = true;

			// Documents are listed regardless of cbNurFilter.
			foreach (AuswertungBeleg beleg in ((AuswertungFA)lvFA.SelectedItems[0].Tag).ListAuswertungBeleg.Values)
			{
				ListViewItem lvi = new ListViewItem(new string[lvBelege.Columns.Count]);
				lvi.UseItemStyleForSubItems = false;
				AuswertungBeleg2Lvi(beleg, lvi);
				lvBelege.Items.AddOptimiert(lvi);
			}
			lvBelege.Items.ShowAddedListViewItems();
			lvBelege.SortBy();
			if (lvBelege.Items.Count > 0)
				lvBelege.Items[0].Selected = true;
		}

		private void lvAG_SelectedIndexChanged(object sender, EventArgs e)
		{
			lvMO.Items.Clear();
			if (lvAG.SelectedItems.Count == 0)
				return;
			foreach (AuswertungMO mo in ((AuswertungAG)lvAG.SelectedItems[0].Tag).Values)
			{
				// With cbNurZeitraum checked, only months whose Zeitraum flag is set are listed.
				if (!cbNurZeitraum.Checked || mo.Zeitraum)
				{
					ListViewItem lvi = new ListViewItem(new string[lvMO.Columns.Count]);
					lvi.UseItemStyleForSubItems = false;
					AuswertungMO2Lvi(mo, lvi, false);
					lvMO.Items.AddOptimiert(lvi);
				}
			}
			lvMO.Items.ShowAddedListViewItems();
			lvMO.SortBy();
			if (lvMO.Items.Count > 0)
				lvMO.Items[0].Selected = true;
		}

		/// <summary>
		/// Both filter checkboxes rebuild the whole evaluation display through AuswertungAnzeigen.
		/// </summary>
		private void cbNurZeitraum_CheckedChanged(object sender, EventArgs e)
		{
			AuswertungAnzeigen();
		}

		private void cbNurFilter_CheckedChanged(object sender, EventArgs e)
		{
			AuswertungAnzeigen();
		}

		/// <summary>
		/// Switching radio buttons raises CheckedChanged on both. The Checked test makes only the
		/// newly checked one act. It retitles the rate columns of all three lists and re-renders
		/// only those columns from each item's Tag object.
		/// </summary>
		private void rbSollIstVerhältnis_CheckedChanged(object sender, EventArgs e)
		{
			if (rbSollIstVerhältnis.Checked)
			{
				string kostenRate = Sprachtools.Translate("Kosten Ist/Soll");
				string zeitRate = Sprachtools.Translate("Zeit Ist/Soll");
				chMOkostenRate.Text = kostenRate;
				chMOzeitRate.Text = zeitRate;
				chAGkostenRate.Text = kostenRate;
				chAGzeitRate.Text = zeitRate;
				chFAkostenRate.Text = kostenRate;
				chFAzeitRate.Text = zeitRate;
				foreach (ListViewItem lvi in lvFA.Items)
					AuswertungFA2Lvi((AuswertungFA)lvi.Tag, lvi, true);
				foreach (ListViewItem lvi in lvAG.Items)
					AuswertungAG2Lvi((AuswertungAG)lvi.Tag, lvi, true);
				foreach (ListViewItem lvi in lvMO.Items)
					AuswertungMO2Lvi((AuswertungMO)lvi.Tag, lvi, true);
			}
		}

		/// <summary>
		/// Mirror of rbSollIstVerhältnis_CheckedChanged for difference mode, with plan-minus-actual
		/// headers.
		/// </summary>
		private void rbSollIstDifferenz_CheckedChanged(object sender, EventArgs e)
		{
			if (rbSollIstDifferenz.Checked)
			{
				string kostenRate = Sprachtools.Translate("Kosten Soll-Ist");
				string zeitRate = Sprachtools.Translate("Zeit Soll-Ist");
				chMOkostenRate.Text = kostenRate;
				chMOzeitRate.Text = zeitRate;
				chAGkostenRate.Text = kostenRate;
				chAGzeitRate.Text = zeitRate;
				chFAkostenRate.Text = kostenRate;
				chFAzeitRate.Text = zeitRate;
				foreach (ListViewItem lvi in lvFA.Items)
					AuswertungFA2Lvi((AuswertungFA)lvi.Tag, lvi, true);
				foreach (ListViewItem lvi in lvAG.Items)
					AuswertungAG2Lvi((AuswertungAG)lvi.Tag, lvi, true);
				foreach (ListViewItem lvi in lvMO.Items)
					AuswertungMO2Lvi((AuswertungMO)lvi.Tag, lvi, true);
			}
		}

		#endregion Auswertung

		#region Status

		private void StatusAuswerten()
		{
			// Does nothing while the form is loading, or when the year lies outside the
			// MINDATE/MAXDATE years or the month is outside 1–12.
			if (!isLoading && jahr >= LeitstandEF.MINDATE.Year && jahr <= LeitstandEF.MAXDATE.Year && monat >= 1 && monat <= 12)
			{
				DateTime monatBeginn = new DateTime(jahr, monat, 1);
				// The end is the first of the next month minus one minute. For month 4, that is 30
				// April at 23:59.
				DateTime monatEnde = monatBeginn.AddMonths(1).AddMinutes(-1.0);
				// Machine ID 0 stands for no selection. The ID is used after the refill to select
				// the same machine again.
				int maschNr = lvMaschinen.SelectedItems.Count > 0 ? ((LEFmaschine)lvMaschinen.SelectedItems[0].Tag).ID : 0;
				// Expansion state is stored per order key as bit flags: 0x01 for the order itself,
				// 0x02 for its first child and 0x04 for its second. Only orders with more than one
				// child are recorded, and a repeated key is skipped.
				SortedList<ulong, short> expandedFA = new SortedList<ulong, short>();
				foreach (TreeListViewItem fa in tlvFA.Items)
				{
					if (!expandedFA.Keys.Contains((UInt64)fa.Tag) && fa.Items.Count > 1)
					{
						short flags = 0;
						if (fa.IsExpanded)
							flags |= 0x01;
						if (fa.Items[0].IsExpanded)
							flags |= 0x02;
						if (fa.Items[1].IsExpanded)
							flags |= 0x04;
						expandedFA.Add((UInt64)fa.Tag, flags);
					}
				}
				// Stores the selected item's key and then each ancestor's key, leaf first.
				// Restoring walks the list backwards from the root.
				List<ulong> selectedEntries = new List<UInt64>();
				if (tlvFA.SelectedItems.Count > 0)
				{
					TreeListViewItem tlvi = tlvFA.SelectedItems[0];
					while (tlvi != null)
					{
						selectedEntries.Add((UInt64)tlvi.Tag);
						tlvi = tlvi.Parent;
					}
				}
				// The tree is cleared before loading, so it stays empty if the evaluation throws.
				tlvFA.Items.Clear();
				try
				{
					// The database server's time, converted to UTC, is passed to FillMaschinenLV
					// as the reference moment.
					DateTime dtNow = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();

					SortedList<int, LEFlightWeightFertigungsauftrag> faids = new SortedList<int, LEFlightWeightFertigungsauftrag>();

					// Both loaders add order IDs for the month to the same faids list. The later
					// steps load details only for its keys.
					LEFzuordnung.LadeFaIDs(faids, monatBeginn, monatEnde, 0, 0, 0, 0, 0, this, userSettings);
					LEFmaschZeiterfassung.LadeFaIDs(faids, monatBeginn, monatEnde, 0, 0, 0, 0, 0);


					// The progress bar starts after the ID lookups and is closed both on success
					// and in the catch block.
					ProgressDialogAsync.StartProgressbar(ParentForm, Sprachtools.Translate("Auswertung gestartet..."));

					// Assignments and time records are loaded for the collected IDs and grouped by
					// order ID for AuswertungFA.Init.
					SortedList<int, List<LEFzuordnung>> zuordnungen =
						LEFzuordnung.AufFertigungsaufträgeAufteilen(
							LEFzuordnung.ZurAuswertungLaden(faids.Keys, this, userSettings, true, true));
					SortedList<int, List<ExtendedLEFmaschZeiterfassung>> erfassungen =
						LEFmaschZeiterfassung.NachFertigungsaaufträgenSortiertLaden(faids.Keys);

					List<LEFmaschinenMonat> maschinenMonate = LEFmaschinenMonat.LadeEinträgeSortiert(monatBeginn, null);
					LEFmaschineCollection maschinen = new LEFmaschineCollection();
					maschinen.LadeEinträge();
					SortedList<int, LEFmaschine> sortierteMaschinen = LEFmaschine.SortierteListe(maschinen);
					FillMaschinenLV(maschinenMonate, sortierteMaschinen, monatBeginn, dtNow);
					// A null sender makes the handler run even while
					// lvMaschinen_SelectedIndexChanged_Enabled is false.
					lvMaschinen_SelectedIndexChanged(null, null);

					SortedList<int, AuswertungFA> fas_ausgewertet =
						AuswertungFA.Init(faids, zuordnungen, erfassungen, monatBeginn, monatEnde, 0, 0, maschinenMonate);
					// The two totals are reset here and then summed over all evaluated orders.
					dbKostenFL.Value = 0.0M;
					dbAuftragswert.Value = 0.0M;
					foreach (AuswertungFA fa in fas_ausgewertet.Values)
					{
						decimal auftragsWert;
						decimal kostenEigenleistung = 0.0m, kostenGenzaEigenleistung = 0.0m, kostenGenzaFL = 0.0m;
						decimal sekundenEigenleistung = 0.0m, sekundenGenzaFL = 0.0m;
						// Own-work operations add their full and in-period plan costs and plan
						// seconds. Any other operation adds only its in-period plan cost, which
						// sums into the external-cost total.
						foreach (AuswertungAG ag in fa.Values)
						{
							if (ag.Eigenleistung)
							{
								kostenEigenleistung += ag.Plankosten;
								kostenGenzaEigenleistung += ag.Plankosten_Zeitraum;
								sekundenEigenleistung += ag.PlanNettoSekunden;
								sekundenGenzaFL += ag.PlanNettoSekunden_Zeitraum;
							}
							else
							{
								kostenGenzaFL += ag.Plankosten_Zeitraum;
							}
						}
						// The order value is pro-rated to the month by the in-period share of
						// own-work plan cost, then of own-work plan seconds, then of actual
						// seconds; otherwise the full value counts. For example, value 10000 with
						// own-work plan cost 4000, of which 1000 falls in the period, gives 2500.
						if (kostenEigenleistung > 0.0m)
							auftragsWert = fa.Auftragswert * kostenGenzaEigenleistung / kostenEigenleistung;
						else if (sekundenEigenleistung > 0.0m)
							auftragsWert = fa.Auftragswert * sekundenGenzaFL / sekundenEigenleistung;
						else if (fa.IstNettoSekunden > 0.0m)
							auftragsWert = fa.Auftragswert * fa.IstNettoSekunden_Zeitraum / fa.IstNettoSekunden;
						else
							auftragsWert = fa.Auftragswert;

						dbKostenFL.Value += kostenGenzaFL;
						dbAuftragswert.Value += auftragsWert;
					}
					AuswertungSummenBerechnen();
					FillFertigungsauftragTreeListView(fas_ausgewertet);
					ProgressDialogAsync.DisposeProgressbar();
				}
				catch (Exception ex)
				{
					// On failure the progress bar is closed and the partly filled tree is cleared
					// before the error dialog is shown.
					ProgressDialogAsync.DisposeProgressbar();
					tlvFA.Items.Clear();
					using (ErrorDialog ed = new ErrorDialog(ex, Sprachtools.S_Fehler,
						Sprachtools.Translate("Bei der Auswertung ist ein Fehler aufgetreten.")))
					{
						ed.ExitOnButtonClick = false;
						ed.ShowDialog(this);
					}
				}

				// The machine is reselected by ID, also after a failed evaluation, because the
				// list was refilled.
				if (maschNr > 0)
				{
					foreach (ListViewItem lvi_item in lvMaschinen.Items)
						if (((LEFmaschine)lvi_item.Tag).ID == maschNr)
						{
							lvi_item.Selected = true;
							lvi_item.EnsureVisible();
							break;
						}
				}

				// Saved flags are reapplied only to orders whose key reappears with more than one
				// child.
				foreach (TreeListViewItem tlvi_fa in tlvFA.Items)
					if (expandedFA.Keys.Contains((UInt64)tlvi_fa.Tag) && tlvi_fa.Items.Count > 1)
					{
						short flags = expandedFA[(UInt64)tlvi_fa.Tag];
						if ((flags & 0x01) == 0x01)
							tlvi_fa.Expand();
						if ((flags & 0x02) == 0x02)
							tlvi_fa.Items[0].Expand();
						if ((flags & 0x04) == 0x04)
							tlvi_fa.Items[1].Expand();
					}


				// Walks down from the root one level per stored key, searching each level's items
				// for the key and descending into the match. A key that is not found leaves the
				// pool unchanged, so the deepest match found gets selected.
				TreeListViewItemCollection pool = tlvFA.Items;
				TreeListViewItem active_tlvi = null;
				if (selectedEntries.Count > 0)
				{
					for (int i = selectedEntries.Count - 1; i >= 0; i--)
					{
						for (int x = 0; x < pool.Count; x++)
							if ((UInt64)pool[x].Tag == selectedEntries[i])
							{
								active_tlvi = pool[x];
								pool = pool[x].Items;
								break;
							}
					}
				}
				if (active_tlvi != null)
				{
					active_tlvi.Selected = true;
					active_tlvi.EnsureVisible();
				}
			}
		}

		#endregion Status

		/// <summary>
		/// A null sender, as used by StatusAuswerten, bypasses the enabled flag.
		/// </summary>
		private void lvMaschinen_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!lvMaschinen_SelectedIndexChanged_Enabled && sender != null)
				return;

			if (lvMaschinen.SelectedItems.Count > 0)
			{
				// The machine-month record lives in the Tag of the machine-number subitem, while
				// the machine itself is in the item Tag.
				LEFmaschinenMonat mm = (LEFmaschinenMonat)lvMaschinen.SelectedItems[0].SubItems[chSTmaschNr.Index].Tag;
				tbSollKosten.Value = mm.SollKostenGesamt;
				// The Tags keep the shown values, the costs as decimal and the target time as
				// whole seconds, for comparison in the Leave handlers.
				tbSollKosten.Tag = tbSollKosten.Value;
				ucSollStunden.WertEinheit = new WertEinheit(mm.SollZeit);
				ucSollStunden.Tag = (int)ucSollStunden.WertEinheit.Convert(EinheitenTabelle.GetEinheitByID((uint)Einheit.Sekunden.Zahl)).Wert;
				ucPlanStundenNettoAngebot.WertEinheit = mm.PlanZeitNettoAngebot.Convert(EinheitenTabelle.GetEinheitByID((uint)Einheit.Std_Zeit.Zahl));
				ucPlanStundenNetto.WertEinheit = mm.PlanZeitNetto;
				ucIstStundenNetto.WertEinheit = mm.IstZeitNetto;
				// Target fields are editable only while a machine is selected. lvMaschinen.Tag
				// holds that item for the Leave handlers.
				tbSollKosten.Protected = false;
				ucSollStunden.Protected = false;
				lvMaschinen.Tag = lvMaschinen.SelectedItems[0];
			}
			else
			{
				// Without a selection, all fields show zero in hours, are protected and lose their
				// stored values.
				tbSollKosten.Value = 0.0m;
				tbSollKosten.Tag = 0.0m;
				ucSollStunden.WertEinheit = new WertEinheit(EinheitenTabelle.GetEinheitByID((uint)Einheit.Std_Zeit.Zahl));
				ucSollStunden.Tag = 0;
				ucPlanStundenNettoAngebot.WertEinheit = new WertEinheit(EinheitenTabelle.GetEinheitByID((uint)Einheit.Std_Zeit.Zahl));
				ucPlanStundenNetto.WertEinheit = new WertEinheit(EinheitenTabelle.GetEinheitByID((uint)Einheit.Std_Zeit.Zahl));
				ucIstStundenNetto.WertEinheit = new WertEinheit(EinheitenTabelle.GetEinheitByID((uint)Einheit.Std_Zeit.Zahl));
				tbSollKosten.Protected = true;
				ucSollStunden.Protected = true;
				lvMaschinen.Tag = null;
			}
		}

		private void dbSollkosten_Leave(object sender, EventArgs e)
		{
			if (dbSollkosten.Protected)
				return;
			// && binds tighter than ||, so a null Tag always proceeds. Otherwise the value must
			// have changed and be non-negative.
			if (dbSollkosten.Tag == null || (decimal)dbSollkosten.Tag != dbSollkosten.Value && dbSollkosten.Value >= 0.0m)
			{
				// plan is the previous total from the Tag, or 0 when none was stored.
				decimal plan = dbSollkosten.Tag == null ? 0.0m : (decimal)dbSollkosten.Tag, ausw = dbSollkosten.Value;

				// With a previous total, every machine-month is scaled by the same factor. For
				// example, 10000 changed to 12000 gives a factor of 1.2, so 4000 becomes 4800.
				if (plan > 0.0M)
				{
					decimal faktor = ausw / plan;
					foreach (ListViewItem lvi in lvMaschinen.Items)
					{
						LEFmaschine maschine = (LEFmaschine)lvi.Tag;
						LEFmaschinenMonat mm = (LEFmaschinenMonat)lvi.SubItems[chSTmaschNr.Index].Tag;
						mm.SollKostenGesamt *= faktor;
						mm.Save();
					}
				}
				else
				{
					// Without a previous total, the new total is split equally: machines with
					// Archiv false share it and those with Archiv true get 0. Only if every
					// machine has Archiv true do they share it. For example, 9000 over three
					// machines gives 3000 each.
					List<LEFmaschinenMonat> alteMaschinenMonate = new List<LEFmaschinenMonat>();
					List<LEFmaschinenMonat> archivMaschinenMonate = new List<LEFmaschinenMonat>();
					foreach (ListViewItem lvi in lvMaschinen.Items)
					{
						LEFmaschine maschine = (LEFmaschine)lvi.Tag;
						LEFmaschinenMonat mm = (LEFmaschinenMonat)lvi.SubItems[chSTmaschNr.Index].Tag;
						if (maschine.Archiv)
							alteMaschinenMonate.Add(mm);
						else
							archivMaschinenMonate.Add(mm);
					}
					if (archivMaschinenMonate.Count > 0)
					{
						decimal zuteilung = ausw / archivMaschinenMonate.Count;
						foreach (LEFmaschinenMonat mm in archivMaschinenMonate)
						{
							mm.SollKostenGesamt = zuteilung;
							mm.Save();
						}
						foreach (LEFmaschinenMonat mm in alteMaschinenMonate)
						{
							mm.SollKostenGesamt = 0.0m;
							mm.Save();
						}
					}
					else if (alteMaschinenMonate.Count > 0)
					{
						decimal zuteilung = ausw / alteMaschinenMonate.Count;
						foreach (LEFmaschinenMonat mm in alteMaschinenMonate)
						{
							mm.SollKostenGesamt = zuteilung;
							mm.Save();
						}
					}
				}

				// Reloading refreshes the lists and totals with the saved targets.
				StatusAuswerten();
			}
		}


		private void tbSollKosten_Leave(object sender, EventArgs e)
		{
			if (tbSollKosten.Protected)
				return;
			// Proceeds when no value was stored, or when the value changed while a machine is
			// selected.
			if (tbSollKosten.Tag == null || (decimal)tbSollKosten.Tag != tbSollKosten.Value && lvMaschinen.Tag != null)
			{
				// The Tag is updated first, so leaving again without a change does not save again.
				tbSollKosten.Tag = tbSollKosten.Value;
				LEFmaschinenMonat mm = (LEFmaschinenMonat)((ListViewItem)lvMaschinen.Tag).SubItems[chSTmaschNr.Index].Tag;
				mm.SollKostenGesamt = tbSollKosten.Value;
				mm.Save();
				StatusAuswerten();
			}
		}


		/// <summary>
		/// Unlike the cost handlers, this saves on every leave while a machine is selected. Both
		/// branches store the target time and refresh.
		/// </summary>
		private void ucSollStunden_Leave(object sender, EventArgs e)
		{
			if (ucSollStunden.Protected || lvMaschinen.Tag == null)
				return;
			if (ucSollStunden.Tag == null)
			{
				ucSollStunden.Tag = (int)ucSollStunden.WertEinheit.Convert(EinheitenTabelle.GetEinheitByID((uint)Einheit.Sekunden.Zahl)).Wert;
				LEFmaschinenMonat mm = (LEFmaschinenMonat)((ListViewItem)lvMaschinen.Tag).SubItems[chSTmaschNr.Index].Tag;
				mm.SollZeit = ucSollStunden.WertEinheit;
				mm.Save();
				StatusAuswerten();
			}
			else
			{
				// The Tag keeps the target in whole seconds; the int cast drops fractions, so 1.5
				// hours becomes 5400.
				int sollsekunden = (int)ucSollStunden.WertEinheit.Convert(EinheitenTabelle.GetEinheitByID((uint)Einheit.Sekunden.Zahl)).Wert;
				ucSollStunden.Tag = sollsekunden;
				LEFmaschinenMonat mm = (LEFmaschinenMonat)((ListViewItem)lvMaschinen.Tag).SubItems[chSTmaschNr.Index].Tag;
				mm.SollZeit = ucSollStunden.WertEinheit;
				mm.Save();
				StatusAuswerten();
			}
		}
	}
}
