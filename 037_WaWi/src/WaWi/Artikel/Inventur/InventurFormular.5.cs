/*
 * Handles the saving and starting of an inventory record, and keeps the toolbar, the search-panel
 * row and the count-list view in step with the record's status. Speichern is the central save
 * path: it logs history, stores base values, writes the selection assignments through
 * SpeichernZuordnung, copies control values onto aktInventur and saves it. SpeichernZuordnung
 * reports failure through the zuordnungFehler field. Start checks its preconditions, stores
 * assignments, runs Selection, marks the record as running and saves it, and restores the status
 * if saving fails. StartInventur runs the selection save on a background worker with the timer
 * disabled. It sets anzahlpositionen, which Start passes to Zählliste.CreateStandardStartZählliste
 * and then resets to zero.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using WaWi.Artikel;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.JALRONO;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Inventur
{
	public partial class InventurFormular : ZephirBaseForm2
	{
		/// <summary>
		/// Set by SpeichernZuordnung when inserting or updating an assignment throws, and reset to
		/// false at the start of every run. Speichern reads it right after that call and stops
		/// before the inventory itself is saved.
		/// </summary>
		private bool zuordnungFehler;
		/// <summary>
		/// Opens the stock-booking selection dialog, but only while the current inventory is in
		/// Bearbeitung status; with no inventory or any other status nothing happens. Neu true
		/// creates a new selection seeded with the target area and place defaults. False edits the
		/// selection stored in the Tag of the first selected row of lvZusammenfassungLagerbuchung.
		/// </summary>
		private void SelektionLagerbuchungBilden(bool Neu)
		{
			if (aktInventur == null)
			{
				return;
			}
			else if (aktInventur.Status == StatusTyp.Bearbeitung)
			{
				// The form switches into edit mode first if it is not already in it.
				if (!editiermodus)
				{
					Editiermodus(true);
				}
				if (Neu)
				{
					using (LagerbuchungSelektionFormular lagerbuchungSelektionFormular = new LagerbuchungSelektionFormular(user, ucZielLagerVorgabe.LagerBereich, (LagerPlatz)cobZielLagerplatzVorgabe.SelectedItem, lvZusammenfassungLagerbuchung, new ZuordnungLagerbuchungselektion(user)))
					{
						if (lagerbuchungSelektionFormular.ShowDialog(this) == DialogResult.OK)
						{
							// Only an OK result adds the chosen variant, source and target store,
							// quantity and selection to the summary list; Cancel leaves the list
							// unchanged.
							HinzulvZusammenfassungLagerbuchung(lagerbuchungSelektionFormular.variante, lagerbuchungSelektionFormular.ausgangslager, lagerbuchungSelektionFormular.ziellager, lagerbuchungSelektionFormular.menge, lagerbuchungSelektionFormular.lagerbuchungselektion);
						}
					}
				}
				else
				{
					// Needs at least one selected row, because SelectedItems[0] throws when
					// nothing is selected.
					ZuordnungLagerbuchungselektion lbse = (ZuordnungLagerbuchungselektion)lvZusammenfassungLagerbuchung.SelectedItems[0].Tag;
					using (LagerbuchungSelektionFormular lagerbuchungSelektionFormular = new LagerbuchungSelektionFormular(user, lbse, lvZusammenfassungLagerbuchung))
					{
						if (lagerbuchungSelektionFormular.ShowDialog(this) == DialogResult.OK)
						{
							// After an edit both save buttons are enabled, so that Speichern can
							// write the change.
							buSpeichernVorgabe.Enabled = true;
							AktuallisierelvZusammenfassungLagerbuchung(lagerbuchungSelektionFormular.variante, lagerbuchungSelektionFormular.ausgangslager, lagerbuchungSelektionFormular.ziellager, lagerbuchungSelektionFormular.menge, lagerbuchungSelektionFormular.lagerbuchungselektion);
							tsSpeichern.Enabled = true;
						}
					}
				}
			}
		}
		/// <summary>
		/// Scans lvZusammenfassung from index 1 for any row whose first column equals the
		/// translated text Mindestmenge. If one is found, counting at zero stock is unchecked and
		/// locked. Otherwise the checkbox is only unlocked in edit mode and keeps its checked
		/// state; outside edit mode its lock is left as it was.
		/// </summary>
		public void SelektionNachMenge()
		{
			bool mindmenge = false;
			for (int i = 1; i < lvZusammenfassung.Items.Count; i++)
			{
				if (lvZusammenfassung.Items[i].SubItems[0].Text.ToString() == Sprachtools.Translate("Mindestmenge"))
				{
					mindmenge = true;
				}
			}
			if (mindmenge)
			{
				cbInvBeiNullbestand.Checked = false;
				cbInvBeiNullbestand.Protected = true;
			}
			else
			{
				if (editiermodus)
				{
					cbInvBeiNullbestand.Protected = false;
				}
			}
		}
		private void SollvorgabeWertbasisSpeichern()
		{
			// The combo indices are cast directly to the enums, so the order of the combo items
			// must match the enum values.
			aktInventur.Wertbasis = (Wertbasis)cobWertbasis.SelectedIndex;
			aktInventur.Fehlmengenbasis = (Fehlmengenbasis)cobFehlmengenbasis.SelectedIndex;
			aktInventur.RahmenwerteSpeichern();
		}
		/// <summary>
		/// Decides whether the form may be left. A finished inventory, or no unsaved change in
		/// Datensatz, allows it at once. Otherwise Yes allows it only if Speichern succeeds, No
		/// discards the changes, and Cancel keeps the form open.
		/// </summary>
		protected override bool Speicherabfrage()
		{
			if (aktInventur != null && aktInventur.Status == StatusTyp.Fertig)
			{
				return true;
			}
			else if (Datensatz != null && Datensatz.Modified)
			{
				switch(MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die vorgenommenen Änderungen speichern?"), Sprachtools.S_Speichern, MessageBoxButtons.YesNoCancel))
				{
					case DialogResult.Yes:
						return Speichern();
					case DialogResult.No:
						return true;
					case DialogResult.Cancel:
						return false;
				}
			}
			return true;
		}
		protected override bool Speichern()
		{
			// Returns false and writes nothing when there is no inventory, any control fails
			// validation or the user lacks write permission.
			if (aktInventur == null || !ValidateAllControls(this) || !user.RolePermission(Rolle, RoleAccess.Write))
			{
				return false;
			}
			// History gets an "added" entry for a new record and a "changed" entry otherwise.
			// These entries are only persisted by History.Save after the inventory save succeeds.
			if(aktInventur.IsNew)
			{
				aktInventur.History.LogItemHinzugefügt("Inventur", aktInventur.InventurID.ToString());
			}
			else
			{
				aktInventur.History.LogItemGeändert("Inventur", aktInventur.InventurID.ToString());
			}
			// Base values are stored only for a normal inventory that is still in Bearbeitung.
			if (aktInventur.Status == StatusTyp.Bearbeitung)
			{
				if (aktInventur.Art == Art.Normalinventur)
				{
					SollvorgabeWertbasisSpeichern();
				}
			}
			// Assignments are written before the header fields. On any assignment error the method
			// returns false, so a failed assignment never reaches aktInventur.Save.
			SpeichernZuordnung();
			if (zuordnungFehler)
			{
				return false;
			}
			// Control values are copied onto the record only after the assignments succeeded.
			aktInventur.BearbeiterID = upBearbeiter.UserID;
			aktInventur.Bezeichnung = tbBezeichnung.Text;
			aktInventur.Art = GenericEnumWrapper<Art>.GetByID(cobArt.SelectedIndex);
			aktInventur.Info = tbInfo.Text;
			aktInventur.InventurNr = tbNummer.Value;
			aktInventur.LagerFürNichtZugeordneteArtikel = ucStandardlager.Lagerplatz;
			aktInventur.ChargennummerVerwaltung = cbChargennummern.Checked;
			aktInventur.SeriennummerVerwaltung = cbSeriennummern.Checked;
			aktInventur.ZeichnungsnummerVerwaltung = cbZeichnungsnummern.Checked;
			try
			{
				// For Art IDs 0 and 3 a fresh selection object is built from the record and the
				// number field is locked; any other ID builds none.
				switch (aktInventur.Art.ID)
				{
					case 0:
						// The actual value from tbIstwert is carried by the new InventurAuswahl.
						aktInventurauswahl = new InventurAuswahl(aktInventur);
						aktInventurauswahl.ISTWert = tbIstwert.Value;
						tbNummer.Protected = true;
						break;
					case 3:
						aktLagerbuchungAuswahl = new LagerbuchungAuswahl(aktInventur);
						tbNummer.Protected = true;
						break;
				}
				aktInventur.Save();
				aktInventur.History.Save();
				// A finished inventory also writes its completion date onto the variants linked to
				// it.
				if (aktInventur.Status == StatusTyp.Fertig)
				{
					UpdateAbschlussDatum();
				}
				// The matching search-panel row is refreshed and both save buttons are disabled,
				// since no unsaved change remains.
				UpdateListViewItem();
				tsSpeichern.Enabled = false;
				tsVerwerfen.Enabled = false;
			}
			catch (Exception ex)
			{
				// Any failure in building, saving or refreshing is reported and turned into false
				// instead of being rethrown.
				ZephirEvents.Notification(ex);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Writes each summary row from index 1 as a separate SelektionsVorgabe under the shared
		/// name nameVorgabe. Range, link type and the all-stores flag are copied from the row's
		/// Zuordnungselektionsvorgabe Tag.
		/// </summary>
		private void SpeichernVorgabe()
		{
			try
			{
				for (int i = 1; i < lvZusammenfassung.Items.Count; i++)
				{
					SelektionsVorgabe selektionsvorgabe = new SelektionsVorgabe(user);
					Zuordnungselektionsvorgabe zuordnung = (Zuordnungselektionsvorgabe)lvZusammenfassung.Items[i].Tag;
					selektionsvorgabe.vorgArt = zuordnung.vorgArt;
					selektionsvorgabe.NameVon = zuordnung.VonString;
					selektionsvorgabe.NameBis = zuordnung.BisString;
					selektionsvorgabe.vorgVerknuepfung = zuordnung.vorgVerknuepfung;
					selektionsvorgabe.VonID = zuordnung.VonInt;
					selektionsvorgabe.BisID = zuordnung.BisInt;
					selektionsvorgabe.Name = nameVorgabe;
					selektionsvorgabe.AlleLager = zuordnung.alleLager;
					// Individual stores are copied into template entries only when the row does
					// not cover all stores.
					if (!selektionsvorgabe.AlleLager)
					{
						foreach (ZuordnungLagerselektion lzs in zuordnung.Lagerliste)
						{
							ZuordnungLagerselektionsvorlage zlsvl = new ZuordnungLagerselektionsvorlage(user);
							zlsvl.LagerBereichID = lzs.LagerBereichID;
							zlsvl.LagerBereichBezeichnung = lzs.LagerBereichBezeichnung;
							zlsvl.LagerID = lzs.LagerID;
							zlsvl.LagerBezeichnung = lzs.LagerBezeichnung;
							selektionsvorgabe.Lagerliste.Add(zlsvl);
						}
					}
					selektionsvorgabe.SaveVorgabe();
				}
				// The template delete button is enabled only after every row has been saved. An
				// exception skips this step and is only reported, so rows saved before it remain
				// stored.
				buLöschenVorgabe.Enabled = true;
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}
		/// <summary>
		/// Persists selection assignments for Art IDs 0 and 3. Any other ID writes nothing and
		/// leaves zuordnungFehler false.
		/// </summary>
		private void SpeichernZuordnung()
		{
			zuordnungFehler = false;
			switch (aktInventur.Art.ID)
			{
				case 0:
					try
					{
						for(int i = 1; i < lvZusammenfassung.Items.Count; i++)
						{
							Zuordnungselektionsvorgabe zuordnung = (Zuordnungselektionsvorgabe)lvZusammenfassung.Items[i].Tag;
							// For Art ID 0 only rows whose ZuordnungsID is still -1 are inserted,
							// each tagged with the inventory ID; rows with any other ID are not
							// touched.
							if (zuordnung.ZuordnungsID == -1)
							{
								zuordnung.InventurID = aktInventur.InventurID;
								zuordnung.Insert();
							}
						}
					}
					catch (Exception ex)
					{
						// The first exception ends the loop, so later rows stay unwritten, and the
						// flag makes Speichern stop.
						zuordnungFehler = true;
						ZephirEvents.Notification(ex);
					}
					break;
				case 3:
					try
					{
						for(int i = 1; i < lvZusammenfassungLagerbuchung.Items.Count; i++)
						{
							ZuordnungLagerbuchungselektion lbsev = (ZuordnungLagerbuchungselektion)lvZusammenfassungLagerbuchung.Items[i].Tag;
							// For Art ID 3, rows with ID -1 are inserted with the inventory ID,
							// and every other row is updated on each call.
							if (lbsev.ZuordnungLagerbuchungselektionID == -1)
							{
								lbsev.InventurID = aktInventur.InventurID;
								lbsev.Insert();
							}
							else
							{
								lbsev.Update();
							}
						}
					}
					catch (Exception ex)
					{
						zuordnungFehler = true;
						ZephirEvents.Notification(ex);
					}
					break;
			};
		}
		private void Start()
		{
			// Starting needs a valid Bearbeiter ID, an existing summary and the user's
			// confirmation; each failed check returns with nothing changed.
			if (!DatensatzToolkit.IsValidID(upBearbeiter.UserID))
			{
				ZephirEvents.Notification(Sprachtools.Translate("Sie müssen einen Bearbeiter eingeben, bevor die Inventur gestartet werden kann."));
				return;
			}
			if (!ZusammenfassungVorhanden())
			{
				ZephirEvents.Notification(Sprachtools.Translate("Selektieren Sie zuerst die Artikel zu dieser Inventur."), Sprachtools.S_Achtung);
				return;
			}
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die Inventur starten?\r\nDieser Vorgang kann einige Zeit dauern."), Sprachtools.S_Achtung, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
			{
				resetTabPages();
				// The start time comes from the database connection, not the local clock, and is
				// shown as date plus long time.
				DateTime now = dbConn.GetDateTime();
				aktInventur.start = now;
				tbStart.Text = String.Format("{0} {1}", now.ToShortDateString(), now.ToLongTimeString());
				if (aktInventur.Art == Art.Normalinventur)
				{
					SollvorgabeWertbasisSpeichern();
				}
				// Base values and assignments are stored before Selection runs. A false result
				// from Selection stops the start with the status still unchanged.
				SpeichernZuordnung();
				if(!Selection())
				{
					return;
				}
				// Status is set to Laufend before Speichern so the record is saved as running; if
				// that save fails it is set back to Bearbeitung.
				aktInventur.Status = StatusTyp.Laufend;
				if (!Speichern())
				{
					aktInventur.Status = StatusTyp.Bearbeitung;
					return;
				}
				// Flipping gestartet and start makes UpdateButtons relabel the start button as
				// completion and Verwerfen as Abbrechen.
				gestartet = true;
				start = false;
				tsSpeichern.Enabled = false;
				UpdateButtons();
				Editiermodus(true);
				// One standard count list is created with selection type Anzahl, count 1 and
				// anzahlpositionen as the position count, which is then reset to zero.
				ZähllistenOption zno = new ZähllistenOption();
				zno.art = ZähllistenAuswahlArt.Anzahl;
				zno.anzahl = 1;
				zno.aufzählungsart = AufzählungsArtBestimmenZählliste();
				Zählliste.CreateStandardStartZählliste(user, zno, aktInventur, anzahlpositionen);
				anzahlpositionen = 0;
				tcFormular.SelectedTab = tabPageInventurListe;
			}
		}
		/// <summary>
		/// BackroundWorker
		/// -> startet Inventur
		/// -> blockiert Timer
		/// </summary>
		public void StartInventur(ZephirBackgroundWorker Worker, DoWorkEventArgs e)
		{
			try
			{
				// The timer stays disabled for the whole run and is re-enabled in finally, even
				// after an exception or for an Art that neither branch handles.
				TimerThreadManager.DisableTimer();
				if (aktInventur.Art == Art.Normalinventur)
				{
					// The worker receives the event args before Save is called. The position count
					// is the sum of selected article IDs, articles without a storage place and
					// consignment positions.
					Worker.DoWorkEventArgs = e;
					aktInventurauswahl.Save(Worker);
					anzahlpositionen = aktInventurauswahl.ArtikelIDList.Count + aktInventurauswahl.ArtikelOhneLagerplatz.Count + aktInventurauswahl.AnzahlVerkaufsKonsignationspositionen;
				}
				else if (aktInventur.Art == Art.Lagerbuchung)
				{
					Worker.DoWorkEventArgs = e;
					aktLagerbuchungAuswahl.Save(Worker);
					// For stock-booking inventories the count is the number of variant entries
					// plus the articles without a storage place.
					anzahlpositionen = aktLagerbuchungAuswahl.dictVariantenIDDict.Count + aktLagerbuchungAuswahl.ArtikelOhneLagerplatz.Count;
				}
			}
			catch (Exception ex)
			{
				// Errors are shown through the worker and mark it as cancelled instead of
				// propagating.
				Worker.ShowMessageBox(ex.Message, Sprachtools.S_Fehler, MessageBoxIcon.Error);
				Worker.Cancel = true;
			}
			finally
			{
				TimerThreadManager.EnableTimer();
			}
		}
		/// <summary>
		/// Groups the booked InventurLagerbuchung lines of the transfer list into one
		/// UmlagerungsBeleg per pair of source and target place. For example, booked lines A to B,
		/// A to C and A to B yield two documents, the first holding two lines. Unbooked lines are
		/// skipped, and each line searches the documents built so far one by one.
		/// </summary>
		private List<UmlagerungsBeleg> UmlagerungsBelege()
		{
			List<UmlagerungsBeleg> belege = new List<UmlagerungsBeleg>();
			foreach (UmlagerungsListeTag ult in umlagerungsliste.Artikelpositionen)
			{
				foreach (InventurLagerbuchung invlb in ult.InvLBListe)
				{
					if (invlb.Gebucht)
					{
						bool found = false;
						foreach (UmlagerungsBeleg beleg in belege)
						{
							if (beleg.AusgangslagerplatzID == invlb.AusgangsLOPlatzID && beleg.ZiellagerplatzID == invlb.ZielLOPlatzID)
							{
								beleg.AddArtikelBuchung(invlb);
								found = true;
								break;
							}
						}
						if (!found)
						{
							belege.Add(new UmlagerungsBeleg(user, invlb));
						}
					}
				}
			}
			return belege;
		}
		/// <summary>
		/// Replaces umlagerungsliste with a new list for the current inventory ID and fills its
		/// article positions, which UmlagerungsBelege later reads.
		/// </summary>
		private void UmlagerungsListeBestimmen()
		{
			umlagerungsliste = new Umlagerungsliste(user, aktInventur.InventurID);
			umlagerungsliste.ErmittleArtikelpositionen();
		}
		/// <summary>
		/// Within one transaction, copies the inventory's completion date into
		/// dateInventurAbschluss of each distinct variant linked to it, using a temporary table.
		/// Any failure rolls back and rethrows, and Speichern turns that into false.
		/// </summary>
		private void UpdateAbschlussDatum()
		{
			try
			{
				dbConn.BeginTransaction();
				// temporäre Tabelle für IDs und ihr Abschlussdatum anlegen
				dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tempInventur");
				string query = "CREATE TEMPORARY TABLE IF NOT EXISTS tempInventur AS (SELECT DISTINCT iv.variantenID AS ID, i.dateAbschluss AS abschlussdatum FROM inventurvariante iv, inventur i WHERE iv.inventurid=i.inventurid AND i.inventurID=" + aktInventur.InventurID.ToString() + ")";
                dbConn.nonquery(query);
				// Inventurdaten in Varianten schreiben
				dbConn.nonquery("UPDATE varianten v, tempInventur t SET v.dateInventurAbschluss=t.abschlussdatum WHERE v.variantenID=t.ID");
				dbConn.Commit();
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Enables or disables toolbar items based on status, edit mode, the selected tab and the
		/// focused list. Each rule touches only specific items and leaves the rest as they are, so
		/// later rules can override earlier ones. For example, deleting is disabled while running
		/// but is enabled again below when a summary list with more than one item has focus.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (aktInventur != null)
			{
				if (aktInventur.Status == StatusTyp.Bearbeitung)
				{
					if (editiermodus)
					{
						tsLöschen.Enabled = user.RolePermission(Rolle, RoleAccess.Delete);
						tsDrucken.Enabled = false;
					}
					else
					{
						if (tcFormular.SelectedTab == tabPageInventurListe)
						{
							tsDrucken.Enabled = false;
						}
					}
				}
				if(aktInventur.Status == StatusTyp.Laufend)
				{
					tsLöschen.Enabled = false;
					if (tcFormular.SelectedTab == tabPageInventurListe)
					{
						tsDrucken.Enabled = false;
					}
				}
				if (aktInventur.Status == StatusTyp.Fertig)
				{
					tsBearbeiten.Enabled = false;
				}
				if (aktInventur != null && editiermodus && aktInventur.modified)
				{
					tsSpeichern.Enabled = user.RolePermission(Rolle, RoleAccess.Write);
					tsVerwerfen.Enabled = user.RolePermission(Rolle, RoleAccess.Write);
				}
				// Printing is enabled outside Bearbeitung on the count list, difference list,
				// transfer documents or inventory list, except on the inventory list while the
				// inventory is running.
				if (aktInventur.Status != StatusTyp.Bearbeitung)
				{
					if (tcFormular.SelectedTab == tabPageZähllisten || tcFormular.SelectedTab == tabPageDifferenzliste || lvUmlagerungsBelege.Focused || tcFormular.SelectedTab == tabPageInventurListe)
					{
						if (aktInventur.Status != StatusTyp.Laufend || tcFormular.SelectedTab != tabPageInventurListe)
						{
							tsDrucken.Enabled = true;
						}
					}
				}
				if (lvZusammenfassung.Focused || lvZusammenfassungLagerbuchung.Focused)
				{
					// Deleting needs more than one item in either summary list, matching the loops
					// elsewhere that start at index 1.
					if (lvZusammenfassungLagerbuchung.Items.Count > 1 || lvZusammenfassung.Items.Count > 1)
					{
						if (user.RolePermission(Rolle, RoleAccess.Delete))
						{
							tsLöschen.Enabled = true;
						}
					}
					else
					{
						tsLöschen.Enabled = false;
					}
				}
			}
			else
			{
				tsNeu.Enabled = true;
			}
			tsHilfe.Enabled = true;
			// start takes precedence over gestartet; with neither set, the labels stay as they
			// are.
			if (start)
			{
				tsStartAbschluss.Text = Sprachtools.Translate("Start");
				tsStartAbschluss.ToolTipText = Sprachtools.Translate("F11 - Startet die aktuelle Inventur.");
				tsVerwerfen.Text = Sprachtools.S_Verwerfen;
				tsVerwerfen.ToolTipText = Sprachtools.Translate("Verwirft die aktuelle Inventur.");
			}
			else if (gestartet)
			{
				tsStartAbschluss.Text = Sprachtools.Translate("Abschluss");
				tsStartAbschluss.ToolTipText = Sprachtools.Translate("F12 - Schließt die aktuelle Inventur ab.");
				tsVerwerfen.Text = Sprachtools.Translate("Abbrechen");
				tsVerwerfen.ToolTipText = Sprachtools.Translate("Stellt den Zustand vor dem Starten der Inventur wieder her.");
			}
		}
		/// <summary>
		/// Refreshes the search-panel row tagged with this inventory ID, first padding it with
		/// empty subitems up to the column count so indices 0 to 6 exist. If no row matches,
		/// nothing happens.
		/// </summary>
		private void UpdateListViewItem()
		{
			ListViewItem lvi = inventurSuchPanel.InventurListView.FindByTag(aktInventur.InventurID);
			if(lvi != null)
			{
				while(lvi.SubItems.Count < inventurSuchPanel.InventurListView.Columns.Count)
				{
					lvi.SubItems.Add("");
				}
				lvi.SubItems[1].Text = aktInventur.Art.ToString();
				lvi.SubItems[0].Text = aktInventur.InventurNr.ToString();
				lvi.SubItems[2].Text = aktInventur.Bezeichnung;
				// The editor name comes from the personal table when CheckIFUserID returns false
				// and from the user table otherwise. It is the first and last name joined by a
				// space and trimmed.
				lvi.SubItems[3].Text = Inventur.CheckIFUserID(aktInventur.BearbeiterID) == false ? WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT TRIM(CONCAT(p.aVName,' ',p.aName)) FROM personal p WHERE PersID= " + aktInventur.BearbeiterID) : WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT TRIM(CONCAT(u.aVName,' ',u.aName)) FROM user u WHERE UserID= " + aktInventur.BearbeiterID);
				if (aktInventur.Status == StatusTyp.Bearbeitung)
				{
					lvi.SubItems[4].Text = Sprachtools.Translate("in Bearbeitung");
				}
				else if (aktInventur.Status == StatusTyp.Fertig)
				{
					lvi.SubItems[4].Text = Sprachtools.Translate("Fertig");
				}
				else if (aktInventur.Status == StatusTyp.Laufend)
				{
					lvi.SubItems[4].Text = Sprachtools.Translate("Laufend");
				}
				// The start date shows empty for the minimum date or the second fixed date in this
				// check; the completion date shows empty only for the minimum date.
				if (aktInventur.start.Date.Equals(DateTime.MinValue.Date) || aktInventur.start.Date.Equals(new DateTime(2001, 1, 1)))
				{
					lvi.SubItems[5].Text = "";
				}
				else
				{
					lvi.SubItems[5].Text = aktInventur.start.ToShortDateString();
				}
				if (aktInventur.abschluss.Date.Equals(DateTime.MinValue.Date))
				{
					lvi.SubItems[6].Text = "";
				}
				else
				{
					lvi.SubItems[6].Text = aktInventur.abschluss.ToShortDateString();
				}
			}
		}
		/// <summary>
		/// Rebuilds lvZähllisten from the given count lists. Each item gets store, area and place
		/// columns according to the list's selection type, plus position count, counter name and
		/// count date, and holds the count list as its Tag.
		/// </summary>
		private void UpdatelvZählliste(List<Zählliste> Listen)
		{
			this.Cursor = Cursors.WaitCursor;
			List<ListViewItem> ListViewItems = new List<ListViewItem>();
			bool hasOnlyEmptyLists = false;
			foreach (Zählliste z in Listen)
			{
				ListViewItem lvi = new ListViewItem(new string[lvZähllisten.Columns.Count]);
				LagerBereich lb = null;
				LagerPlatz lp = null;
				// Area and place are only looked up for IDs above zero.
				if (z.LagerbereichID > 0)
				{
					lb = LagerManager.GetLagerBereich(z.LagerbereichID);
				}
				if (z.LagerplatzID > 0)
				{
					lp = LagerManager.GetLagerPlatz(z.LagerplatzID);
				}
				lvi.SubItems[chZLNummer.Index].Text = z.Nummer;
				lvi.SubItems[chZLAuswahlArt.Index].Text = z.Art.ToString();
				if (z.Art == ZähllistenAuswahlArt.Artikel)
				{
					lvi.SubItems[chZLArtikel.Index].Text = z.ArtikelNummer;
				}
				else if (z.Art == ZähllistenAuswahlArt.Lager)
				{
					if (lb != null)
					{
						lvi.SubItems[chZLLagerNummer.Index].Text = lb.Lager.Nummer;
						lvi.SubItems[chZLLagerBezeichnung.Index].Text = lb.Lager.Bezeichnung;
					}
				}
				else if (z.Art == ZähllistenAuswahlArt.Lagerbereich)
				{
					if (lb != null)
					{
						lvi.SubItems[chZLLagerNummer.Index].Text = lb.Lager.Nummer;
						lvi.SubItems[chZLLagerBezeichnung.Index].Text = lb.Lager.Bezeichnung;
						lvi.SubItems[chZLLagerbereichNummer.Index].Text = lb.Nummer;
						lvi.SubItems[chZLLagerbereichBezeichnung.Index].Text = lb.Bezeichnung;
					}
				}
				else if (z.Art == ZähllistenAuswahlArt.Lagerplatz)
				{
					if (lp != null)
					{
						lvi.SubItems[chZLLagerNummer.Index].Text = lb.Lager.Nummer;
						lvi.SubItems[chZLLagerBezeichnung.Index].Text = lb.Lager.Bezeichnung;
						lvi.SubItems[chZLLagerbereichNummer.Index].Text = lb.Nummer;
						lvi.SubItems[chZLLagerbereichBezeichnung.Index].Text = lb.Bezeichnung;
						lvi.SubItems[chZLLagerplatzNr.Index].Text = lp.Nummer.ToString();
						lvi.SubItems[chZLLagerplatzBez.Index].Text = lp.Bezeichnung;
					}
				}
				lvi.SubItems[chZLAnzahlPositionen.Index].Text = z.Positionen.ToString();
				if (z.ZählerID > 0)
				{
					lvi.SubItems[chZLZähler.Index].Text = new PersonalModul.Personal(z.ZählerID).VollName;
				}
				if (z.Zähldatum != null)
				{
					lvi.SubItems[chZLDatum.Index].Text = z.Zähldatum.Date.ToShortDateString();
				}
				// The enumeration type comes from the first visible serial checkbox, checked in
				// the order count list, stock booking, transfer document.
				AufzählungsArt aufzArt = AufzählungsArt.Keine;
				if (cbSeriennummern.Visible)
				{
					aufzArt = AufzählungsArtBestimmenZählliste();
				}
				else if (cbSerienLagerbuchung.Visible)
				{
					aufzArt = AufzählungsArtBestimmenLagerbuchung();
				}
				else if (cbSerienUmlagerungsBeleg.Visible)
				{
					aufzArt = AufzählungsArtBestimmenUmlagerungsbelege();
				}
				z.aufzählart = aufzArt;
				// Lists without variants are loaded here. hasOnlyEmptyLists is reassigned by each
				// list loaded this way, so it holds the result of the last one.
				if (z.Inventurvarianten.Count == 0)
				{
					z.ErmittleAlleArtikelpositionen2(null);
					hasOnlyEmptyLists = z.Inventurvarianten.Count == 0;
				}
				lvi.Tag = z;
				ListViewItems.Add(lvi);
				z.fehler = aktInventur.Fehlmengenbasis;
			}
			// Splitting is possible unless there is exactly one list and it came out empty; for
			// example, one list with zero variants after loading gives false. The button also
			// needs edit mode.
			teilenmöglich = (Listen.Count != 1 || !hasOnlyEmptyLists);
			buZähllisten.Enabled = teilenmöglich && editiermodus;
			
			// Items are built first and swapped in between BeginUpdate and EndUpdate, so the list
			// redraws once.
			lvZähllisten.BeginUpdate();
			lvZähllisten.Items.Clear();
			// hinzufügen der neu erstellten ListViewItems
			lvZähllisten.Items.AddRange(ListViewItems.ToArray());
			lvZähllisten.EndUpdate();
			
	
			this.Cursor = Cursors.Default;
			// Optional columns are hidden with width zero. When one is shown, a default width is
			// set only if the column was hidden, so a width the user chose is kept.
			if(cbSeriennummern.Checked)
			{
				if (chZLP2Seriennummer.Width == 0)
					chZLP2Seriennummer.Width = 100;
			}
			else
			{
				chZLP2Seriennummer.Width = 0;
			}
			if(cbChargennummern.Checked)
			{
				if (chZLP2Chargennummer.Width == 0)
					chZLP2Chargennummer.Width = 120;
			}
			else
			{
				chZLP2Chargennummer.Width = 0;
			}
			if (cbZeichnungsnummern.Checked)
			{
				if (chZLP2Zeichnungsnummer.Width == 0)
					chZLP2Zeichnungsnummer.Width = 150;
			}
			else
			{
				chZLP2Zeichnungsnummer.Width = 0;
			}

		}
		/// <summary>
		/// Reloads the count lists, then checks each variant with a quantity above zero for a
		/// required batch, drawing or serial number. The first failure is shown with the list's
		/// 1-based position, and the method returns false.
		/// </summary>
		private bool Validierung()
		{
			ZähllistenLaden();
			bool erg = true;
			string fehler = "";
			int zlindex = 1;
			foreach (ListViewItem lvi in lvZähllisten.Items)
			{
				Zählliste z = (Zählliste)lvi.Tag;
				if (z.Inventurvarianten.Count == 0)
				{
					// Variants not yet in memory are loaded for the list before checking.
					z.Inventurvarianten = InventurVariante.Auflisten(z.user, z);
				}
				if (z.Inventurvarianten.Count > 0)
				{
					foreach (InventurVariante iv in z.Inventurvarianten)
					{
						if (iv.ChargennrVerw && String.IsNullOrEmpty(iv.Chargennummer) && iv.IstMenge > decimal.Zero)
						{
							fehler = Sprachtools.Translate("In der {0}. Zählliste enthält der Artikel {1} im Lager {2} keine Chargennummer. Fügen Sie diese in der Zählliste hinzu.", zlindex, iv.VarBezeichnung, iv.LagerOrtBezeichnung);
							erg = false;
						}
						if (iv.ZeichnungsnrInventurPflicht && String.IsNullOrEmpty(iv.Zeichnungsnummer) && iv.IstMenge > decimal.Zero)
						{
							fehler = Sprachtools.Translate("In der {0}. Zählliste enthält der Artikel {1} im Lager {2} keine Zeichnungsnummer. Fügen Sie diese in der Zählliste hinzu.", zlindex, iv.VarBezeichnung, iv.LagerOrtBezeichnung);
							erg = false;
						}
						if (iv.SeriennrVerw && String.IsNullOrEmpty(iv.Seriennummer) && iv.IstMenge > decimal.Zero)
						{
							fehler = Sprachtools.Translate("In der {0}. Zählliste enthält der Artikel {1} im Lager {2} keine Seriennummer. Fügen Sie bitte diese in der Zählliste hinzu.", zlindex, iv.VarBezeichnung, iv.LagerOrtBezeichnung);
							erg = false;
						}
						// Checking after each variant means at most one message is shown. If
						// several numbers are missing on one variant, the serial message is shown
						// because it is assigned last.
						if (!erg)
						{
							MessageBox.Show(this, fehler, Sprachtools.Translate("Fehlerhafte Validierung"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							return erg;
						}
					}
				}
				// zlindex counts every list, including empty ones, so it matches the list's
				// position in lvZähllisten.
				zlindex++;
			}
			return erg;
		}
	}
}
