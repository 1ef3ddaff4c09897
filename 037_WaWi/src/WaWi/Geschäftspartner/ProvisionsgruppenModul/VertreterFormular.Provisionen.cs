/*
 * Provides the commission side of the sales-representative form: handlers for the condition,
 * document and commission lists, toolbar commands, and listings of past periods and their history.
 * OnToolstripItemClick dispatches toolbar clicks to period closing, re-assignment of documents,
 * reset, commission calculation, or starting a document import on a new thread. The fields
 * vertreter, vertreterbelege, vertreterprovision and vertreterkondition hold the loaded
 * representative and the entry being worked on; VertreterLaden and the listing methods refresh
 * them. Period closing and reset run their database changes in one transaction and roll back on
 * any exception. importthread and signal tie together the import, its cancel confirmation and
 * closing the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;

using DatabaseLibrary;

using PersonalModul;

using WaWi.Belege;
using WaWi.Belege.Base;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

using ProvisionsgruppenModul;
namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
	public partial class VertreterFormular : ZephirBaseForm2
	{
		/// <summary>
		/// A cleared selection (null employee) leaves the address already shown in ucAnschrift
		/// unchanged.
		/// </summary>
		private void personalPicker_AuswahlGeändert_1(object sender, EventArgs e)
		{
			if ( personalPicker.Mitarbeiter != null)
			{
				ucAnschrift.Anschrift = personalPicker.Mitarbeiter.Anschrift;
			}
		}

		/// <summary>
		/// Activating a row opens editing only when the edit toolbar button is enabled, so
		/// double-click follows the same gate as the toolbar.
		/// </summary>
		private void lvVertreter_ItemActivate(object sender, EventArgs e)
		{
			if (tsBearbeiten.Enabled)
				Bearbeiten();
		}

		/// <summary>
		/// Adding is allowed in edit mode or while the edit button is enabled; otherwise the
		/// request is dropped without a message.
		/// </summary>
		private void lvKonditionen_ItemHinzufügen_1(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsBearbeiten.Enabled)
				return;
			NeueVertreterkondition();
		}

		private void lvKonditionen_ItemLöschen_1(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsLöschen.Enabled)
				return;
			try
			{
				if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie diese Vertreterkondition wirklich löschen?"),
					Sprachtools.S_Achtung,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Condition rows keep the integer ID in Tag, so the record is loaded from that
					// ID before deletion. The rep's collection and the list change only if Delete
					// reports Deleted, so a failed delete leaves both as they were.
					int id = (int) lvKonditionen.SelectedItems[0].Tag;
					vertreterkondition = new VertreterKonditionen(user, id);
					vertreterkondition.Delete();
					if (vertreterkondition.Deleted)
					{
						vertreter.Vertreterkonditionen.Remove(vertreterkondition);
						lvKonditionen.DeleteItem(vertreterkondition.ID);
					}
				}
			}
			catch (System.ApplicationException nex)
			{
				ZephirEvents.Notification(nex);
			}			
		}

		private void lvBelege_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsLöschen.Enabled)
				return;
			try
			{
				// When the list's Löschabfrage is off, the confirmation dialog is skipped and the
				// entry is deleted at once.
				if (!lvBelege.Löschabfrage ||
					MessageBox.Show(this, Sprachtools.Translate("Wollen Sie diese Position wirklich löschen?"),
					Sprachtools.S_Achtung,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Unlike condition rows, document rows keep the VertreterBelege object itself
					// in Tag.
					vertreterbelege = (VertreterBelege) lvBelege.SelectedItems[0].Tag;
					vertreterbelege.Delete();
					if (vertreterbelege.Deleted)
					{
						vertreter.Vertreterbelege.Remove(vertreterbelege);
						lvBelege.DeleteItem(vertreterbelege);
					}
				}
			}
			catch (System.ApplicationException nex)
			{
				ZephirEvents.Notification(nex);
			}
		}

		private void lvProvision_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsLöschen.Enabled)
				return;
			try
			{
				if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie diese Provision wirklich löschen?"),
					Sprachtools.S_Achtung,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					vertreterprovision = (VertreterProvision) lvProvision.SelectedItems[0].Tag;
					vertreterprovision.Delete();
					if (vertreterprovision.Deleted)
					{
						vertreter.Vertreterprovisionen.Remove(vertreterprovision);
						// The rounded amount comes off the total and off exactly one subtotal:
						// Umsatz reduces ProvisionAufUmsatz, and every other basis reduces
						// ProvisionAufRohgewinn. decimal.Round uses round-half-to-even, so 12.345
						// becomes 12.34.
						vertreter.Gesamtprovision -= decimal.Round(vertreterprovision.Provision, 2);
						if (vertreterprovision.ProvisionBasis == ProvisionBasis.Umsatz)
						{
							vertreter.ProvisionAufUmsatz -= decimal.Round(vertreterprovision.Provision, 2);
						}
						else
						{
							vertreter.ProvisionAufRohgewinn -= decimal.Round(vertreterprovision.Provision, 2);
						}
						// The adjusted totals are saved before the row leaves the list.
						vertreter.Save_Provision();
						lvProvision.DeleteItem(vertreterprovision);
					}
				}
			}
			catch (System.ApplicationException nex)
			{
				ZephirEvents.Notification(nex);
			}
		}

		private void lvKonditionen_ItemBearbeiten_1(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsBearbeiten.Enabled)
				return;
			// The condition is loaded again by its ID. Both it and the rep are passed by ref to
			// the dialog, and the list is refreshed only when the dialog returns OK.
			int id = (int) lvKonditionen.SelectedItems[0].Tag;
			vertreterkondition = new VertreterKonditionen(user, id);
			using (VertreterKonditionenFormular f = new VertreterKonditionenFormular(user, ref vertreterkondition, ref vertreter))
			{
				if (f.ShowDialog(this) == DialogResult.OK)
				{
					UpdateVertreterKonditionenListView();
				}
			}
		}

		private void miUmbuchen_Click(object sender, EventArgs e)
		{
			Umbuchen();
		}

		protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem == tsAbschluss)
			{
				Periodenabschluss();
			}
			else if (e.ClickedItem == tsUmbuchen)
			{
				Umbuchen(); // Belege manuell von einem Vertreter zum anderen umbuchen
			}
			else if (e.ClickedItem == tsReset)
			{
				Reset(); // alle Provisioneneinträge, die zur Abrechnungsperiode gehören löschen
			}
			else if (e.ClickedItem == tsBerechnen)
			{
				// Provision_vorbereiten does nothing when no rep is selected or editing is not
				// allowed. The selected rep is then loaded again and its commissions are listed.
				Provision_vorbereiten();
				if (ucSuchPanel.VertreterListView.SelectedItems.Count != 0)
				{
					VertreterLaden((int) ucSuchPanel.VertreterListView.SelectedItems[0].Tag);
					VertreterprovisionenAuflisten(vertreter);
				}
			}
			else if (e.ClickedItem == tsImport)
			{
				// nur mit dem Recht der Maske zu ändern (Lizenz und Rolle, wie ihr Bearbeiten)
				if (!PermSet.Edit)
					return;
				// Only one import thread may run at a time; a running one is reported instead of a
				// second one being started.
				if (importthread != null && importthread.IsAlive)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Der Prozess der Belegimportierung ist noch aktiv!"));
					return;
				}
				// With unsaved changes, Speicherabfrage is asked first, and a false result cancels
				// the import.
				if (tsSpeichern.Enabled && vertreter.Modified && Speicherabfrage() == false) 
				{
					return;
				}
				// The import runs on a new thread. The thread is kept in importthread so that the
				// cancel button and OnClosing can check IsAlive.
				importthread = new Thread(new ThreadStart(Belege_in_Belegemodul_suchen));
				importthread.Start();
			}
			else if (e.ClickedItem == tsImportAbbrechen)
			{
                // signal is reset before asking, and Abbruchsbestätigung sets it again whichever
                // answer is given, so it stays reset only while the dialog is open.
                signal.Reset();
				if (Abbruchsbestätigung())
				{
					Abbrechen();
				}
			}
			else
			{
				base.OnToolstripItemClick(e);
			}
					
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
			// The form closes, after Abbrechen, when no import thread exists, when it has
			// finished, or when the user confirms cancelling. Otherwise e.Cancel keeps the form
			// open. Abbrechen runs on every close that goes ahead.
			if (importthread == null || ! importthread.IsAlive || Abbruchsbestätigung()) 
			{
				Abbrechen();
				return;
			}
			e.Cancel = true;
		}

		bool Abbruchsbestätigung()
		{
			// Returns true only for OK. signal is set on both paths, so it is never left reset.
			if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie den Import wirklich abbrechen?"),
				Sprachtools.Translate("Import abbrechen"), 
				MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
                signal.Set();
				return true;
			}
            signal.Set();

			return false;
		}

		private void lvBelege_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Switching tabs recomputes the button states and the list flags for the new tab.
			UpdateButtons();
			Set_ListView_Flags();
		}

		private void VertreterFormular_Activated(object sender, EventArgs e)
		{
		}

		private void Umbuchen()
		{
			// Moves a selected, not yet booked document to another rep. The rep is picked in a
			// second VertreterFormular, which is created with true as its second argument and read
			// back through GewählterVertreter.
			if (lvBelege.SelectedItems.Count == 0 || !PermSet.Edit)
			{
				return;
			}
			// The as cast gives null when Tag is not a VertreterBelege. Null is rejected with the
			// same message as a booked document.
			vertreterbelege = lvBelege.SelectedItems[0].Tag as VertreterBelege;
			if (vertreterbelege == null || vertreterbelege.Verbucht) 
			{
				ZephirEvents.Notification(Sprachtools.Translate("Gebuchte Belege können nicht umgebucht werden!"),
					Sprachtools.Translate("Fehler!"));
				return;
			}
			Vertreter newVertreter;
			using (VertreterFormular f = new VertreterFormular(user, true, null))
			{
				// Cancelling the dialog, or confirming without a rep, leaves the document
				// unchanged.
				if (f.ShowDialog(this) != DialogResult.OK || f.GewählterVertreter == null)
				{
					return;
				}
				newVertreter = f.GewählterVertreter;
			}
			vertreterbelege.VertreterID = newVertreter.ID;
			vertreterbelege.Verbucht = false;
			vertreterbelege.Save();
			// Once saved under the new rep ID, the row no longer belongs to this rep's list and is
			// removed from it.
			lvBelege.DeleteItem(vertreterbelege);
		}

		/// <summary>
		/// Lists closed (bAbgeschlossen=1) commissions of the current rep: all of them when cbAlle
		/// is checked, otherwise those of the selected period. With neither, the history list stays
		/// empty after clearing.
		/// </summary>
		private void Historie_Auflisten()
		{
			if (vertreter == null)
			{
				return;
			}
			lvHistorie.Items.Clear();

			string history_query = "SELECT *" + 
				" FROM vertreterprovision " + 
				" WHERE bAbgeschlossen=1 " + 
				" AND VertreterID=" + vertreter.ID.ToString();
			ZephirDataTable dt;
			if (cbAlle.Checked)
			{
				dt = new ZephirDataTable(dbConn, history_query);
				VertreterHistorieAuflisten(dt);
			} 
			else if (lvPeriode.SelectedItems.Count != 0)
			{
				// Period rows carry their integer period ID in Tag, set by Fill_lvPeriode.
				int id = (int) lvPeriode.SelectedItems[0].Tag;

                string sq = history_query + " AND ProvisionberechnungPeriodeID=" + id.ToString();

                dt = new ZephirDataTable(dbConn, sq);
				VertreterHistorieAuflisten(dt);
			}
		}

		private void BelegeAnzeigen()
		{
			if (vertreter == null)
			{
				return;
			}
			// Shows the documents of the selected period; with no period selected, the viewer
			// receives null as its period.
			if (lvPeriode.SelectedItems.Count != 0)
			{
				ProvisionBerechnungPeriode p = new ProvisionBerechnungPeriode(user, (int) lvPeriode.SelectedItems[0].Tag);
				using (WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls.VertreterBelegeAnzeige f =
						   new WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls.VertreterBelegeAnzeige(user, vertreter, p))
				{
					f.ShowDialog(this);
				}

			} 
			else
			{
				using (WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls.VertreterBelegeAnzeige f =
						   new WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls.VertreterBelegeAnzeige(user, vertreter, null))
				{
					f.ShowDialog(this);
				}
			}
		}

		private void Fill_lvPeriode()
		{
			if (vertreter == null)
			{
				return;
			}
			try
			{
				// Builds one row per period with this rep's summed amounts. Because the rep filter
				// is in the LEFT JOIN's ON clause, periods without commissions for the rep still
				// appear, with 0 from IFNULL. The WHERE keeps only IDs lower than that of the
				// period ending latest. The date falls back to the first day of the month after
				// the period's end; an end in month 12 gives 1 January of the next year.
				ZephirDataTable dt = new ZephirDataTable (dbConn, 
					"SELECT p.provisionberechnungperiodeID AS ID, CONCAT(MonatAnfang,' / ', JahrAnfang,' - ', MonatEnde,' / ',JahrEnde) AS Zeitraum, " +
					"IFNULL(SUM(v.fpBerechnungsbetrag),0) AS Betrag, IFNULL(SUM(v.fpProvision),0) AS Provision, p.aBezeichnung AS Bezeichnung, " +
					"IFNULL(v.dateBuchung,DATE_ADD(CONCAT_WS('_',JahrEnde,MonatEnde,1), INTERVAL 1 MONTH)) AS dateBuchung " +
					"FROM vertreterprovisionberechnungperiode p " + 
					"LEFT JOIN vertreterprovision v ON p.ProvisionberechnungPeriodeID=v.ProvisionberechnungPeriodeID " +
					"AND v.VertreterID=" + vertreter.ID.ToString() + " " + 
					"WHERE p.ProvisionberechnungPeriodeID < " + 
					"(SELECT ProvisionberechnungPeriodeID FROM vertreterprovisionberechnungperiode ORDER BY JahrEnde DESC,MonatEnde DESC LIMIT 1) " +
					"GROUP BY p.ProvisionberechnungPeriodeID");

				// BeginUpdate and EndUpdate stop the list from repainting while all rows are
				// rebuilt.
				lvPeriode.BeginUpdate();
				lvPeriode.Items.Clear();
			
				for (dt.First();!dt.EOF; dt.Next())
				{
					// The item starts with one empty subitem per column, so each value can be
					// placed by its column header's Index whatever the column order.
					ListViewItem item = new ListViewItem(new String[lvPeriode.Columns.Count]);
					item.SubItems[chNr.Index].Text = dt.GetString("ID");
					item.SubItems[chZeitraum.Index].Text = dt.GetString("Zeitraum");
					item.SubItems[chPeriode.Index].Text = dt.GetString("Bezeichnung");
					item.SubItems[chAbrechnungsbetrag.Index].Text = dt.GetDecimal("Betrag").ToString("n2");
					item.SubItems[chProvision.Index].Text = dt.GetDecimal("Provision").ToString("n2");
					item.SubItems[chAuswDatum.Index].Text = dt.GetDateTime("dateBuchung").ToShortDateString();
					lvPeriode.Items.Add(item);
					// The integer ID in Tag is what Historie_Auflisten and BelegeAnzeigen read
					// back from the selected period.
					item.Tag = dt.GetInt32("ID");
				}
				lvPeriode.SortBy();
				lvPeriode.EndUpdate();
			}
			catch (ApplicationException nex)
			{
				ZephirEvents.Notification(nex);
			}
		}

		private void Periodenabschluss()
		{
			// nur mit dem Recht der Maske zu ändern (Lizenz und Rolle, wie ihr Bearbeiten)
			if (!PermSet.Edit)
				return;
			WaWiEinrichtung einrichtung = WaWiEinrichtung.GetEinrichtung();
			ProvisionBerechnungPeriode p = einrichtung.AktBerechnungPeriode;
			try
			{
				// Without a current period, the setup dialog is offered and the method returns
				// either way, so closing must be started again afterwards.
				if (p == null)
				{
					if (MessageBox.Show(this, Sprachtools.Translate("Um die Provisionsabrechnung abzuschließen,\n" +
							"müssen Sie zuerst die aktuelle Abrechnungsperiode festlegen.\nMöchten Sie das nun tun?"),
							Sprachtools.S_Achtung, 
							MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						using (WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular f = new WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular(user, EinkaufVerkauf.Verkauf, true))
						{
							f.ShowDialog(this);
						}
					}
					return;
				}

				// When there are no commission IDs, the question is prefixed with a notice that no
				// commissions exist. Answering No ends the method before any transaction begins.
				if (MessageBox.Show(this, Sprachtools.Translate("{0}Möchten sie die Provisionsabrechnung im Zeitraum {1} für ALLE Vertreter wirklich abschließen?", (Vertreter.VertreterProvisionenIDs.Count != 0 ? "" : Sprachtools.Translate("Es sind keine Provisionen vorhanden!\n", p.Name)), p.Name),
					Sprachtools.S_Achtung, 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
				{
					return;
				}
			}
			catch (ApplicationException nex)
			{
				ZephirEvents.Notification(nex);
				return;
			}
			// Everything up to Commit runs in one transaction. Any exception, including the
			// ApplicationException thrown when the user stops at a rep without documents or
			// commissions, rolls it back.
			IDbTransaction trans = null;
			try
			{
				trans = dbConn.BeginTransaction();
				einrichtung.QueryEditmode();
				// The per-rep checks and Periodenabschluss run only when commission IDs exist; the
				// next period is created in either case.
				if (Vertreter.VertreterProvisionenIDs.Count > 0)
				{
					foreach (string vStrID in Vertreter.VertreterIDs)
					{
						// VertreterLaden replaces the form's vertreter with each rep in turn.
						// After the loop the field holds the last rep, which is why the selected
						// rep is loaded again at the end.
						VertreterLaden(int.Parse(vStrID));
						if (vertreter.Vertreterbelege.Count == 0 &&
							MessageBox.Show(this, Sprachtools.Translate("Der Vertreter {0} hat keine Belege!\n" +
								"Wollen Sie den Periodenabschluss fortsetzen?", vertreter.Name),
								Sprachtools.S_Achtung, 
								MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
						{
							throw new ApplicationException(Sprachtools.Translate("Periodenabschluss wurde abgebrochen"));
						}
						if (vertreter.Vertreterprovisionen.Count == 0 && 
							MessageBox.Show(this, Sprachtools.Translate("Der Vertreter {0} hat keine Provisionen!\n" +
							"Wollen Sie den Periodenabschluss fortsetzen?", vertreter.Name),
								Sprachtools.S_Achtung, 
								MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
						{
							throw new ApplicationException(Sprachtools.Translate("Periodenabschluss wurde abgebrochen"));
						}
					}
					Periodenabschluss pa = new Periodenabschluss(user, Vertreter.VertreterIDs);
					pa.Start(p);
				}
				ProvisionBerechnungPeriode nP = new ProvisionBerechnungPeriode(user);
				// The new period is the single month after the current end, wrapping month 12 to
				// month 1 of the next year. A period ending in month 5 gives start and end month 6
				// of the same year, named "6/Y - 6/Y".
				int nMonatEnde = p.MonatEnde + 1;
				nP.MonatAnfang = (nMonatEnde > 12 ? 1 : nMonatEnde);
				nP.JahrAnfang = (nMonatEnde > 12 ? p.JahrEnde + 1 : p.JahrEnde);
				nP.MonatEnde = nP.MonatAnfang;
				nP.JahrEnde = nP.JahrAnfang;
				nP.Name = nP.MonatAnfang.ToString()+"/"+nP.JahrAnfang.ToString()+" - "+nP.MonatEnde.ToString()+"/"+nP.JahrEnde.ToString();
				nP.Save();
				einrichtung.AktBerechnungPeriode = nP;
				einrichtung.Save();
				einrichtung.LeaveEditmode();
				trans.Commit();
			}
			catch(Exception nex)
			{
				if (trans != null) trans.Rollback();
				ZephirEvents.Notification(nex);
			}
			// This runs after either a commit or a rollback, so the lists show whatever state the
			// database was left in.
			if (ucSuchPanel.VertreterListView.SelectedItems.Count > 0)
			{
				VertreterLaden((int) ucSuchPanel.VertreterListView.SelectedItems[0].Tag);
                VertreterbelegeAuflisten(vertreter);
                VertreterprovisionenAuflisten(vertreter);
			}
			Fill_lvPeriode();
			UpdateButtons();
		}

		/// <summary>
		/// After two confirmations, removes the commission entries and rep documents from the start
		/// of the last closed period onward and clears the bVertreterAbgerechnet flag on their
		/// source documents. It then recomputes the rep totals, makes that period current again and
		/// deletes every later period.
		/// </summary>
		private void Reset()
		{
			// nur mit dem Recht der Maske zu ändern (Lizenz und Rolle, wie ihr Bearbeiten)
			if (!PermSet.Edit)
				return;
			ProvisionBerechnungPeriode letztePeriode = new ProvisionBerechnungPeriode(user, ProvisionBerechnungPeriode.LetztePeriodeID());
			if (MessageBox.Show(this, Sprachtools.Translate("Damit werden die gesamten Einträge in der Provisionabrechnung\n" +
				"der letzten abgeschlossenen Abrechnungsperiode ({0}) gelöscht!\nSind Sie sicher dass Sie fortfahren möchten?", ProvisionBerechnungPeriode.LetztePeriode()),
				Sprachtools.S_Achtung,
				MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes &&
				MessageBox.Show(this, Sprachtools.Translate("Sind Sie sich wirklich sicher, das Sie ein Reset durchführen wollen?"), 
				Sprachtools.S_Achtung,
				MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				IDbTransaction trans = null;
				try
				{
					trans = dbConn.BeginTransaction();

					// Months are compared as year*12+month. A period starting in month 3 of year Y
					// gives Y*12+3, so every document booked in that month or later matches.
					string[] ids = dbConn.getSingleColumn("SELECT UrsprBelegID FROM vertreterbelege " + 
						"WHERE (YEAR(dateBuchung) * 12 + MONTH(dateBuchung)) >= " + 
						(letztePeriode.JahrAnfang * 12 + letztePeriode.MonatAnfang).ToString());
					foreach (string i in ids)
					{
						// Documents without a source document ID are skipped.
						if (i != null)
						{
							dbConn.UpdateValues("einkaufbeleg", "BelegID=" + i, 
								new Parameter("bVertreterAbgerechnet", false));
						}
					}

					// Commission rows without any period are deleted as well.
					dbConn.nonquery("DELETE FROM vertreterprovision WHERE ProvisionberechnungPeriodeID IS NULL OR ProvisionberechnungPeriodeID >= " + letztePeriode.ID.ToString());
					dbConn.nonquery("DELETE FROM vertreterbelege   WHERE (YEAR(dateBuchung) * 12 + MONTH(dateBuchung)) >= " + 
						(letztePeriode.JahrAnfang * 12 + letztePeriode.MonatAnfang).ToString());

					// Both totals are recomputed from the commission rows that remain, and the two
					// basis subtotals are set to 0 for every rep.
					dbConn.nonquery("UPDATE Vertreter v SET fpGesamtprovision = (SELECT SUM(fpProvision) FROM vertreterprovision vp WHERE v.vertreterID = vp.VertreterID), fpGebuchteprovision = (SELECT SUM(fpProvision) FROM vertreterprovision vp WHERE v.vertreterID = vp.VertreterID), fpProvisionAufRohgewinn = 0, fpProvisionAufUmsatz = 0");

					WaWiEinrichtung einem = WaWiEinrichtung.GetEinrichtung();
					einem.QueryEditmode();
					einem.AktBerechnungPeriode = letztePeriode;
					einem.Save();
					einem.LeaveEditmode();
					dbConn.nonquery("DELETE FROM vertreterprovisionberechnungperiode WHERE ProvisionberechnungPeriodeID >" + letztePeriode.ID.ToString());
					trans.Commit();
					// After the commit, the current rep is loaded again and the form's lists are
					// reset and reloaded.
					if (vertreter != null)
					{
						vertreter = new Vertreter(user, vertreter.ID);
						Reset_ListViewFlags();
						MaskenLaden();
					}

					MessageBox.Show(this, Sprachtools.Translate("Der Resetvorgang wurde erfolgreich abgeschlossen!"),
						Sprachtools.Translate("Erfolgreich"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch (Exception nex)
				{
					if (trans != null) trans.Rollback();
					ZephirEvents.Notification(nex);
				}
			}
			UpdateButtons();
		}

		/// <summary>
		/// Builds a Provisionsberechnung for the selected rep, then loads the rep again and shows
		/// the totals. The not-booked field is total minus booked: 100.00 total with 60.00 booked
		/// shows 40.00.
		/// </summary>
		private void Provision_vorbereiten()
		{
			if (ucSuchPanel.VertreterListView.SelectedItems.Count == 0 || !PermSet.Edit)
			{
				return;
			}
			VertreterLaden((int) ucSuchPanel.VertreterListView.SelectedItems[0].Tag);
			Provisionsberechnung p = new Provisionsberechnung(vertreter, user);
			VertreterLaden((int) ucSuchPanel.VertreterListView.SelectedItems[0].Tag);
			tbPrSumme.Value = vertreter.Gesamtprovision;
			tbGebuchteProv.Value = vertreter.Gebuchteprovision;
			tbNichtGebuchtProv.Value = vertreter.Gesamtprovision - vertreter.Gebuchteprovision;
			tbProvAufUmsatz.Value = vertreter.ProvisionAufUmsatz;
			tbProvAufRohgew.Value = vertreter.ProvisionAufRohgewinn;
			VertreterprovisionenAuflisten(vertreter);
            UpdateButtons();
        }

		private int Starttest_auf_Belege()
		{
			WaWiEinrichtung einrichtung = WaWiEinrichtung.GetEinrichtung();
			// Counts import candidates. They must be unprotected, have a buchung row with the
			// Belege stack marker, be one of the two listed Belegtyp values and not yet be billed
			// to a rep. They must also be booked according to Abrechnungsquelle (bGebucht for
			// Verkauf, bVerbucht otherwise), optionally be paid, and have dateAusgang inside the
			// current period.
			System.Text.StringBuilder query = new System.Text.StringBuilder("SELECT COUNT(*) FROM einkaufbeleg eb,buchung b");

			query.AppendFormat(" WHERE eb.bGeschuetzt=0 AND b.urBelegID=eb.BelegID AND b.eStapelKennzeichen={0} ", (int) EStapelkennzeichen.Belege);
			query.AppendFormat("AND Belegtyp IN({0},{1}) AND bVertreterAbgerechnet=0", 536870917, 7);

			query.AppendFormat(" AND {0}=1", 
				einrichtung.Abrechnungsquelle == Abrechnungsquelle.Verkauf ? "bGebucht" : "bVerbucht");	

				
			if (einrichtung.BezahlteBelegeImportieren)
			{
				query.Append(" AND bBezahlt=1");
			}

			ProvisionBerechnungPeriode p = einrichtung.AktBerechnungPeriode; 
			// Requires a current period. The first of the month after the period's end, minus one
			// day, is the last day of the end month; month 2 in a non-leap year gives day 28.
			// 23:59:59 is appended so that whole day is included.
			DateTime nP = new DateTime(p.JahrEnde, p.MonatEnde, 1);
			nP = nP.AddMonths(1);
			DateTime endDatum = nP.AddDays(-1);
			query.AppendFormat(" AND dateAusgang BETWEEN '{0}-{1}-01 00:00:00' AND '{2}'",
				p.JahrAnfang, p.MonatAnfang, endDatum.ToString("yyyy-MM-dd") + " 23:59:59");
			
			object result = dbConn.getScalar(query.ToString());
			// A null scalar result counts as 0 documents.
			if (result != null)
			{
				return Convert.ToInt32(result);			
			}
			return 0;
		}

		private void Belege_in_Belegemodul_suchen()
		{
			// The whole import body is handed to InvokeIfRequired with this form. The timer is
			// disabled for the run and enabled again in finally, also after the early return or an
			// exception. Only ApplicationException is caught here.
			InvokeIfRequired(this, new MethodInvoker(() =>
			{
				try
				{
					TimerThreadManager.DisableTimer();

					WaWiEinrichtung einrichtung = WaWiEinrichtung.GetEinrichtung();
					if (einrichtung.AktBerechnungPeriode == null)
					{
						if (MessageBox.Show(this, Sprachtools.Translate("Um die Belege zu importieren\nmüssen Sie zuerst die aktuelle Abrechnungsperiode festlegen.\nMöchten Sie das nun tun?"),
							Sprachtools.S_Achtung, 
							MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							using (WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular f = new WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular(user, EinkaufVerkauf.Verkauf, true))
							{
								f.ShowDialog(this);
							}
						}
						return;
					}

					// importthreadaufruf is set to 1, abbrechen is cleared and a new BelegImport
					// is created before each run of BelegeImportieren.
					importthreadaufruf = 1;
					DoCheapGuiAccess();
					abbrechen = false;
					bi = new BelegImport(user);
					BelegeImportieren();
					if (ucSuchPanel.VertreterListView.SelectedItems.Count > 0)
					{
						VertreterLaden((int) ucSuchPanel.VertreterListView.SelectedItems[0].Tag);
						VertreterbelegeAuflisten(vertreter);
					}
					// The toolbar buttons are switched back only on a normal finish; the early
					// return and the exception path skip these lines.
					tsImportAbbrechen.Enabled = false;
					tsImport.Enabled = true;
				}
				catch (ApplicationException nex)
				{
					ZephirEvents.Notification(nex);
				}
				finally
				{
					TimerThreadManager.EnableTimer();
				}
			}));
		}
	}
}
