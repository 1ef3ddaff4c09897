/*
 * Prints, exports and edits payment orders for the open items (OffenePosten) listed in the search
 * panel. The collective voucher and the DTAUS export share one flow: the user picks a bank account
 * in a ZahlungVerwaltung dialog, one Zahlung header is built from it, and every list item is
 * checked. Each item with the panel's payment type, a bank account and no payment block becomes a
 * Zahlungsposition whose amount, BLZ and account number are added to the header's totals. All
 * saves run in one database transaction that is rolled back on failure. The fields aktZahlung,
 * tmpOP, aktPosition and opZahlungZuordnung hold the current objects across these steps, and
 * finally blocks release their edit locks.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.IO;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Data;
using FormularModul;
using BuchungModul;
using Zahlungsverkehr.DTAUS;
using Zahlung = ReWeModul.Buchung.Data.Zahlung;
using Zahlungsposition = ReWeModul.Buchung.Data.Zahlungsposition;
using OPZahlungZuordnung = ReWeModul.Buchung.Data.OPZahlungZuordnung;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;

namespace Zahlungsverkehr
{
	/// <summary>
	/// Zusammenfassende Beschreibung für ZahlungsverkehrFormular.
	/// </summary>
	public partial class ZahlungsverkehrFormular : ZephirBaseForm
	{
		#region Protected Methods

		private void SammelbelegDrucken()
		{
			try
			{
				// The total is refreshed first, because anzahl is tested next and passed to the
				// ZahlungVerwaltung dialog together with the total amount.
				GesamtsummeAktualisieren();
				// When anzahl is zero or less, only the bank connection message is shown. No
				// dialog opens and nothing is written.
				if(anzahl > 0)
				{	// Alle offenen Posten können in Sammelbeleg übergeben werden!
					ZahlungVerwaltung	Verwaltung = new ZahlungVerwaltung(user, ucSuchPanel.ZahlungsArt, anzahl, ucZahlungsbetragGesamt.Betrag, ucSuchPanel.Auftragswährung);
					if(Verwaltung.ShowDialog() == DialogResult.OK)
					{
						// The transaction starts only after the dialog is confirmed. The saves of
						// open items, positions and the header below all run inside it, so the
						// rollback in the catch undoes every one of them when any item fails.
						user.Datenbankverbindung.BeginTransaction();
						// The question is asked once and the answer is reused for every form in
						// the loop. The default button is No, which leaves the bank name and BLZ
						// in the form head empty.
						DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Sollen Name und Bankleitzahl der Mandantenbank in den Formularkopf gedruckt werden?"), Sprachtools.Translate("Achtung"), 
							MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

						aktZahlung = new Zahlung(user, ucSuchPanel.ZahlungsArt);
						aktZahlung.QueryEditmode();
						// long.Parse throws on a BLZ or account number that has non-digits or is
						// too large for a long. The catch below then shows the message and rolls
						// back.
						aktZahlung.BLZ = long.Parse(Verwaltung.Bankverbindung.Bank.BLZ);
						aktZahlung.KontoNr = long.Parse(Verwaltung.Bankverbindung.Kontonummer);
						aktZahlung.Firmenname = user.Mandant.Firma1;
						aktZahlung.Firmenname2 = user.Mandant.Firma2;
						aktZahlung.Währung = ucSuchPanel.Auftragswährung;
						aktZahlung.Kurs = Zahlungsverkehr.ZahlParameter.Kurs;
						aktZahlung.DatumFällig = new ZephirDate(Verwaltung.DatumFällig);
						
						// The loop walks all list items, not just the selected ones. An item with
						// another payment type, no bank account or a payment block is only
						// released from edit mode.
						foreach(ListViewItem item in ucSuchPanel.OPListView.Items)
						{
							tmpOP = new OffenePosten(user, (int)item.Tag);
							// Each item is locked before its fields are read. The lock is released
							// at the end of either branch, or in the finally block if an exception
							// leaves the loop.
							tmpOP.QueryEditmode();
							if((tmpOP.ZahlungsArt == ucSuchPanel.ZahlungsArt) && (tmpOP.Bankverbindung != null) && !tmpOP.ZahlungGesperrt)
							{
								aktPosition = new Zahlungsposition(user, aktZahlung);
								aktPosition.BLZ = long.Parse(tmpOP.Bankverbindung.Bank.BLZ);
								aktPosition.KontoNr = long.Parse(tmpOP.Bankverbindung.Kontonummer);
								aktPosition.Firmenname = tmpOP.Geschäftspartner.FirmBez1;
								aktPosition.Firmenname2 = tmpOP.Geschäftspartner.FirmBez2;
								aktPosition.KundenNummer = tmpOP.KontoNr;
								aktPosition.KundenOrt = tmpOP.Geschäftspartner.Anschrift.Ort;

								// A combined item is filled into the position by OPZusammenfassen.
								// A single item is linked to the position, its amounts and
								// purposes are copied, and it is saved as blocked and ZVSammel, so
								// the filter above skips it in later runs.
								if(tmpOP.Zusammenfassen)
								{
									OPZusammenfassen(tmpOP, aktPosition);
								}
								else
								{	
									opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, tmpOP);
									aktPosition.Betrag = tmpOP.ZahlungsBetrag;
									aktPosition.SkontoBetrag = tmpOP.SkontoAbzug;
									aktPosition.OPBetrag = tmpOP.Restbetrag;
									aktPosition.VZweck1 = tmpOP.VerwZweck1;
									aktPosition.VZweck2 = tmpOP.VerwZweck2;
									aktPosition.VZweck3 = tmpOP.VerwZweck3;
									aktPosition.VZweck4 = tmpOP.VerwZweck4;
									tmpOP.ZahlungGesperrt = true;
									tmpOP.ZVSammel = true;
									tmpOP.Save();
								}
								// Gutschriften dürfen nicht überwiesen werden!!!
								if(((aktPosition.Betrag < 0) && ((ucSuchPanel.ZahlungsArt == ZahlungsArt.Überweisung) || (ucSuchPanel.ZahlungsArt == ZahlungsArt.Scheck)))
									|| ((aktPosition.Betrag > 0) && (ucSuchPanel.ZahlungsArt == ZahlungsArt.Lastschrift)))
								{
									// This check runs after the open item was already saved. The
									// exception goes to the catch, whose rollback also undoes that
									// save. Example: a position of -50 under Überweisung or
									// Scheck, or of +50 under Lastschrift, stops the whole
									// voucher.
									throw new ApplicationException(Sprachtools.Translate("Zahlung wird wegen vorhandener Gutschrift(en) abgewiesen!\r\nKontoNr: " + aktPosition.KundenNummer + " / BelegNr: " + tmpOP.BelegNr1));
								}
								
								// Only a position that passed the sign check reaches this line,
								// and its amount is stored as a positive value. Example: a
								// Lastschrift position of -120.00 becomes 120.00 before it is
								// added to GesamtBetrag. GesamtBLZ and GesamtKontoNr sum the
								// positions' BLZ and account numbers, and AnzahlDatensätze counts
								// the positions.
								aktPosition.Betrag = Math.Abs(aktPosition.Betrag);
								aktZahlung.GesamtBetrag += aktPosition.Betrag;
								aktZahlung.GesamtBLZ += aktPosition.BLZ;
								aktZahlung.GesamtKontoNr += aktPosition.KontoNr;
								aktZahlung.AnzahlDatensätze++;
								aktPosition.Save();
								
								// --- FormularDaten initialisieren ---
								ArrayList formDaten = new ArrayList();
								// Each position gets its own parameter list and a modal form
								// preview. Yes from the question above fills the head with the
								// chosen bank.
								if(result == DialogResult.Yes)
								{
									formDaten.Add(new FormParam("NameKreditinstitut",Verwaltung.Bankverbindung.Bank.Name));
									formDaten.Add(new FormParam("BLZKreditinstitut", Verwaltung.Bankverbindung.Bank.BLZ));
								}
								else
								{
									formDaten.Add(new FormParam("NameKreditinstitut", ""));
									formDaten.Add(new FormParam("BLZKreditinstitut", ""));
								}

								// For a debit, the company (Mandant) with the chosen bank account
								// is the payee, and the business partner of the open item is the
								// account holder. The amount is the position's value after
								// Math.Abs.
								if(ucSuchPanel.ZahlungsArt == ZahlungsArt.Lastschrift)
								{
									formDaten.Add(new FormParam("NameBegünstigter", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
									formDaten.Add(new FormParam("BLZBegünstigter", Verwaltung.Bankverbindung.Bank.BLZ));
									formDaten.Add(new FormParam("KontoBegünstigter", Verwaltung.Bankverbindung.Kontonummer));
									formDaten.Add(new FormParam("KreditinstitutBegünstigter", tmpOP.Bankverbindung.Bank.Name));
									formDaten.Add(new FormParam("BLZKreditinstitut", Verwaltung.Bankverbindung.Bank.BLZ));
									formDaten.Add(new FormParam("Betrag", aktPosition.Betrag));
									formDaten.Add(new FormParam("Verwendungszweck1", aktPosition.VZweck1));
									formDaten.Add(new FormParam("Verwendungszweck2", aktPosition.VZweck2));
									formDaten.Add(new FormParam("Kontoinhaber", aktPosition.Firmenname));
									formDaten.Add(new FormParam("KontoKontoinhaber", aktPosition.KontoNr));
							
									PreviewForm tmpForm = new PreviewForm(this.user, 11, 1, 3, 0, formDaten);
									tmpForm.ShowDialog();
								}
								else if(ucSuchPanel.ZahlungsArt == ZahlungsArt.Überweisung)
								{
									formDaten.Add(new FormParam("NameBegünstigter", tmpOP.Geschäftspartner.Firmenname));
									formDaten.Add(new FormParam("BLZBegünstigter", tmpOP.Bankverbindung.Bank.BLZ));
									formDaten.Add(new FormParam("KontoBegünstigter", tmpOP.Bankverbindung.Kontonummer));
									formDaten.Add(new FormParam("KreditinstitutBegünstigter", tmpOP.Bankverbindung.Bank.Name));
									formDaten.Add(new FormParam("BLZKreditinstitut", tmpOP.Bankverbindung.Bank.BLZ));
									formDaten.Add(new FormParam("Betrag", tmpOP.ZahlungsBetrag));
									formDaten.Add(new FormParam("Verwendungszweck1", tmpOP.VerwZweck1));
									formDaten.Add(new FormParam("Verwendungszweck2", tmpOP.VerwZweck2));
									formDaten.Add(new FormParam("Kontoinhaber", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
									formDaten.Add(new FormParam("KontoKontoinhaber", Verwaltung.Bankverbindung.Kontonummer));
							
									PreviewForm tmpForm = new PreviewForm(this.user, 11, 1, 3, 0, formDaten);
									tmpForm.ShowDialog();
								}
								// The lock is released here because the next iteration replaces
								// tmpOP with a new open item.
								tmpOP.LeaveEditmode();
							}
							else
								tmpOP.LeaveEditmode();
						}
		
						// The header is saved last, when its totals and count are final, and then
						// the transaction is committed. The protocol below needs the saved
						// header's ID.
						aktZahlung.Herkunft = Herkunft.Zahlung;
						aktZahlung.Save();
						user.Datenbankverbindung.Commit();
				
						// Protokoll drucken
						ArrayList frmDaten = new ArrayList(2);
						frmDaten.Add(new FormParam("Zahlung", aktZahlung.ID));
						frmDaten.Add(new FormParam("Zahlungsart", aktZahlung.ZahlungsArt.ID));
							
						// The protocol opens as an MDI child and is not modal. The search runs
						// again and the totals are recomputed only after the commit.
						PreviewForm	frmProtokoll = new PreviewForm(this.user, 11, 1, 1, 0, frmDaten);
						frmProtokoll.Caption = "Zahlungsverkehr / Sammelbeleg - Protokoll:" +
										  aktZahlung.ZahlungsArt.Bezeichnung;
						MdiHelper.AddChild(frmProtokoll, this);
						ucSuchPanel.SucheBeginnen();
						GesamtsummeAktualisieren();
					}
				}
				else
					MessageBox.Show(Sprachtools.Translate("Eine Bankverbindung ist erforderlich"), Sprachtools.Translate("Achtung"), 
									MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}						
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, Sprachtools.Translate("Achtung"), 
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				// Any exception in the method ends here: its message is shown and the connection
				// is rolled back.
				user.Datenbankverbindung.Rollback();
			}
			finally
			{
				// aktZahlung and tmpOP are fields, so the finally block releases whatever objects
				// they hold when the method ends, whether it succeeded or failed.
				if(aktZahlung != null)
					aktZahlung.LeaveEditmode();
				if(tmpOP != null)
					tmpOP.LeaveEditmode();
			}
		}

		/// <summary>
		/// Exactly one selected item prints a single voucher. No selection, or two or more, prints
		/// the collective voucher, which uses the whole list.
		/// </summary>
		protected override void Drucken()
		{
			if(ucSuchPanel.OPListView.SelectedItems.Count == 1)
				EinzelbelegDrucken();
			else
				SammelbelegDrucken();
		}

		/// <summary>
		/// Quick printing has no action on this form.
		/// </summary>
		protected override void Schnelldrucken()
		{
		}

		/// <summary>
		/// Copying has no action on this form.
		/// </summary>
		protected override void Kopieren()
		{
		}

		/// <summary>
		/// Returns false when the save button is disabled, a control in the form fails validation,
		/// or no open item is loaded.
		/// </summary>
		protected override bool Speichern()
		{
			if (!this.buSpeichern.Enabled) return false;
			if (!ValidateAllControls(this.tcFormular)) return false;
			if(aktOP == null) return false;

			try
			{
				// The || short-circuits. OPSpeichern runs only for payment type Kein.
				// OPZahlungSpeichern runs for every other type, and also when OPSpeichern returns
				// false. The totals and buttons are refreshed only if the chosen save returned
				// true.
				if(((ucSuchPanel.ZahlungsArt == ZahlungsArt.Kein) && OPSpeichern()) || OPZahlungSpeichern())
				{
					GesamtsummeAktualisieren();
					UpdateButtons();
				}
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}

			// True is returned even when the save methods returned false. Only an
			// ApplicationException gives false.
			return true;
		}

		protected override void Bearbeiten()
		{
			// Editing starts only with a loaded item that is not already being edited, and only
			// while the form tab is visible.
			if(aktOP == null) return;
			if(aktOP.Editiermodus) return;
			if(!this.tcFormular.Visible) return;	// Nicht im Suchmodus

			try
			{
				// The masks are reloaded when the lock of the open item or its business partner
				// asks for it; MaskenLaden adds the item to OPs again, so they start empty as on a
				// new selection (two entries save as several items, without the single item's fields).
				// Both locks are taken: the partner is saved when another bank account is chosen.
				if(aktOP.QueryEditmode() | aktOP.Geschäftspartner.QueryEditmode())
				{
					OPs.Clear();
					MaskenLaden();
				}
				// The protections below are set after switching into edit mode, field by field.
				Editiermodus(true);

				tbKundenNr.Protected = true;		// Manuelle Eingabe wird verhindert. KundenNr muss aus Stammdaten genutzt und gesucht werden.
				tbNameKunde.Protected = true;		// Name kommt aus Stammdaten vom Sachkonto
				tbBuchungstext.Protected = true;	// Buchungstext und Freitextfeld kommt aus Eingabe des Kunden
				cbZVSammel.Protected = true;
				// While the box is checked it stays editable, so combining can be turned off here.
				// While it is unchecked it is protected, so it cannot be turned on.
				if(cbZusammen.Checked)				// Checkbox wird Aktiv wenn der Haken gesetzt ist
					cbZusammen.Protected = false;
				else
					cbZusammen.Protected = true;
		
				// Gesamtinformationen dürfen nicht editiert werden
				this.SetEditable(gbGesamt, false);

				// Wenn mehrere OP's markiert sind beschänke ich die Eingabemöglichkeiten auf gewisse Felder.
				if(ucSuchPanel.OPListView.SelectedItems.Count > 1)
				{
					// With several items selected, only the blocked checkbox and the payment type
					// can be changed.
					this.SetEditable(gbOPInfo, false);	// Offene Posten liegen im Anzeigemodus vor.
					cbGesperrt.Protected = false;		// Gesperrt-Checkbox wird Protected = false, so kann die Zahlung gesperrt werden.
					this.SetEditable(gbZahlung, false);	// Zahlungs Info darf nicht geändert werden.
					cobZahlungsart.Protected = false;	// ZahlungsArt muss aber noch geändert werden können im Hinblick auf OP entsperren.
					tbZusatzinfo.Protected = true;		// Die Info ist nicht änderbar
				}
				// Wenn nur EIN offener Posten (OP) für eine Zahlungsart editiert werden soll, sollen alle Felder nutzbar sein. Nach Änderung wird die Suche aktualisiert.
				else if((ucSuchPanel.ZahlungsArt != ZahlungsArt.Kein) && (ucSuchPanel.OPListView.SelectedItems.Count == 1))
				{
					// The partner lock is requested here as well for the single-item case.
					aktOP.Geschäftspartner.QueryEditmode();
					// An item that is not in a collective run yet keeps the payment type editable,
					// but skonto and the payment section are locked. Example: setting the type to
					// Kein frees it for further edits.
					if(!aktOP.ZVSammel)
					{	// Skonto wird ausgeschlossen, da im Zahlungsverkehr der Betrag nicht geändert werden soll.
						cbSkontoEinAus1.Protected = true;
						cbSkontoEinAus2.Protected = true;
						this.SetEditable(gbZahlung, false);	// Gesamter Abschnitt der Zahlungsart wird ausgeschlossen
						cobZahlungsart.Protected = false;	// ZahlungsArt muss auf 'Kein' geändert werden können, um weiteren Editierungen disponibel zu sein.
					}
					else
					{
						ZephirEvents.Notification(Sprachtools.Translate("Der Offene Posten kann nicht mehr bearbeitet werden."));
						// An item already in a collective run cannot be edited. Verwerfen discards
						// the changes and leaves edit mode.
						Verwerfen();
					}
				}
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				// After a failed lock or load, the open item's lock is released so the item is not
				// left in edit mode.
				if(aktOP != null)
					aktOP.LeaveEditmode();
			}
		}

		protected override void Neu()
		{
		}

		/// <summary>
		/// Deleting does not remove the open item from the database. It sets ZahlungGesperrt, saves
		/// the item and drops its row, so the print, export and proposal filters skip it
		/// afterwards.
		/// </summary>
		protected override void Löschen()
		{
			if(!this.buLöschen.Enabled) return;

			DialogResult result;
			// With exactly one selection, the loaded aktOP is used. Otherwise every selected row
			// is loaded, locked, saved and released one by one. With nothing selected, the loop
			// has no items.
			if(ucSuchPanel.OPListView.SelectedItems.Count == 1)
			{
				result = MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen offenen Posten aus dem Zahlungsverkehr wirklich löschen?"), Sprachtools.Translate("Löschen"), 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if(result == DialogResult.Yes)
				{
					aktOP.QueryEditmode();
					aktOP.ZahlungGesperrt = true;
					aktOP.Save();
					aktOP.LeaveEditmode();
					ucSuchPanel.OPListView.DeleteItem(aktOP.ID);
				}
			}
			else
			{
				result = MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese offene Posten aus dem Zahlungsverkehr wirklich löschen?"), Sprachtools.Translate("Achtung"), 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if(result == DialogResult.Yes)
				{
					foreach(ListViewItem item in ucSuchPanel.OPListView.SelectedItems)
					{
						tmpOP = new OffenePosten(user, (int)item.Tag);
						tmpOP.QueryEditmode();
						tmpOP.ZahlungGesperrt = true;
						tmpOP.Save();
						tmpOP.LeaveEditmode();
						ucSuchPanel.OPListView.DeleteItem(tmpOP.ID);
					}
				}
			}
			// The totals are recomputed after rows were removed.
			GesamtsummeAktualisieren();
		}
		
		protected override void Verwerfen()
		{
			if(aktOP == null) return;

			try
			{
				// Reject drops the item's pending changes before edit mode is left through
				// BearbeitenVerlassen(true).
				aktOP.Reject();

				BearbeitenVerlassen(true);
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		private void DTAUS()
		{
			if(!this.buDTAUS.Enabled) return;

			// exportGestartet is set right after BeginTransaction. The catch blocks delete the
			// file and roll back only when it is true, so a failure in the checks or dialogs
			// before that point touches neither the file nor the transaction.
			bool exportGestartet = false;
			try
			{
				// Any pending edit is closed first, then the totals are recomputed for the check
				// below.
				BearbeitenVerlassen(true);
				GesamtsummeAktualisieren();
				// A total of zero stops the export before any dialog opens.
				if(ucZahlungsbetragGesamt.Betrag == 0)
				{
					MessageBox.Show(this,Sprachtools.Translate("Keine auszuführende Aufträge vorhanden!"),Sprachtools.Translate("Achtung"));
					return;
				}
				// Any currency other than EUR throws. The general catch shows the message, and
				// nothing is deleted or rolled back, because the export has not started.
				if(ucSuchPanel.Auftragswährung.Kurzbez != "EUR")
					throw new ApplicationException(Sprachtools.Translate("Eine Inlandszahlung ist nur in Euro zulässig"));

				ZahlungVerwaltung	Verwaltung = new ZahlungVerwaltung(user, ucSuchPanel.ZahlungsArt, anzahl, ucZahlungsbetragGesamt.Betrag, ucSuchPanel.Auftragswährung);
				if(Verwaltung.ShowDialog() == DialogResult.OK)
				{	
					saveFileDialog.FileName = FILE_NAME;
					saveFileDialog.Filter = "Alle Dateien (*.*)|*.*|DTAUS (*.dta)|*.dta";
					// FilterIndex is 1-based, so 2 preselects the DTAUS (*.dta) filter.
					saveFileDialog.FilterIndex = 2;
					saveFileDialog.RestoreDirectory = true;
					if(saveFileDialog.ShowDialog() == DialogResult.OK)
					{
						user.Datenbankverbindung.BeginTransaction();
						exportGestartet = true;
						aktZahlung = new Zahlung(user, ucSuchPanel.ZahlungsArt);
						aktZahlung.QueryEditmode();
						aktZahlung.BLZ = long.Parse(Verwaltung.Bankverbindung.Bank.BLZ);
						aktZahlung.KontoNr = long.Parse(Verwaltung.Bankverbindung.Kontonummer);
						aktZahlung.Firmenname = user.Mandant.Firma1;
						aktZahlung.Firmenname2 = user.Mandant.Firma2;
						aktZahlung.DatumFällig = new ZephirDate(Verwaltung.DatumFällig);
						aktZahlung.Währung = ucSuchPanel.Auftragswährung;
						aktZahlung.Kurs = Zahlungsverkehr.ZahlParameter.Kurs;
						// The A record is built before any position is added to the header's
						// totals. The E record is built after the loop.
						A_Datensatz = new DatensatzA(aktZahlung);

						// The writer overwrites an existing file (append is false) and uses the
						// system's default ANSI encoding. The file holds one A record, one C
						// record per position, then the E record.
						using(StreamWriter sw = new StreamWriter(saveFileDialog.FileName, false, Encoding.Default))
						{
							sw.Write(A_Datensatz.Satz);
							foreach(ListViewItem item in ucSuchPanel.OPListView.Items)
							{
								// The open item is read without a lock. The lock is taken only in
								// the single-item branch, at the point where the item gets
								// changed.
								tmpOP = new OffenePosten(user, (int)item.Tag);
								if((tmpOP.ZahlungsArt == ucSuchPanel.ZahlungsArt) && (tmpOP.Bankverbindung != null) && !tmpOP.ZahlungGesperrt)
								{
									aktPosition = new Zahlungsposition(user, aktZahlung);
									aktPosition.BLZ = long.Parse(tmpOP.Bankverbindung.Bank.BLZ);
									aktPosition.KontoNr = long.Parse(tmpOP.Bankverbindung.Kontonummer);
									aktPosition.Firmenname = tmpOP.Geschäftspartner.FirmBez1;
									aktPosition.Firmenname2 = tmpOP.Geschäftspartner.FirmBez2;
									aktPosition.KundenNummer = tmpOP.KontoNr;
									aktPosition.KundenOrt = tmpOP.Geschäftspartner.Anschrift.Ort;

									// Combining applies only when the list holds more than one
									// item. A one-item list always takes the single branch, unlike
									// the collective voucher.
									if(tmpOP.Zusammenfassen && (ucSuchPanel.OPListView.Items.Count > 1))
									{
										OPZusammenfassen(tmpOP, aktPosition);
									}
									else
									{	
										tmpOP.QueryEditmode();
										opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, tmpOP);
										aktPosition.Betrag = tmpOP.ZahlungsBetrag;
										aktPosition.SkontoBetrag = tmpOP.SkontoAbzug;
										aktPosition.OPBetrag = tmpOP.Restbetrag;
										aktPosition.VZweck1 = tmpOP.VerwZweck1;
										aktPosition.VZweck2 = tmpOP.VerwZweck2;
										aktPosition.VZweck3 = tmpOP.VerwZweck3;
										aktPosition.VZweck4 = tmpOP.VerwZweck4;
										tmpOP.ZahlungGesperrt = true;
										tmpOP.ZVSammel = true;
										tmpOP.Save();
										tmpOP.LeaveEditmode();
									}

									// Gutschriften dürfen nicht mit Überweisung, oder Scheck, noch mit Lastschrift überwiesen werden!!!
									if(((aktPosition.Betrag < 0) && ((ucSuchPanel.ZahlungsArt == ZahlungsArt.Überweisung) || (ucSuchPanel.ZahlungsArt == ZahlungsArt.Scheck)))
										|| ((aktPosition.Betrag > 0) && (ucSuchPanel.ZahlungsArt == ZahlungsArt.Lastschrift)))
									{
										// The writer is closed before throwing. The catch then
										// deletes the partial file and rolls back every save made
										// in this run.
										sw.Close();
										throw new ApplicationException(Sprachtools.Translate("Vorgang wird wegen vorhandener Gutschrift(en) abgebrochen!\r\nKontoNr: " + aktPosition.KundenNummer + " / BelegNr: " + tmpOP.BelegNr1));
									}

									aktPosition.Betrag = Math.Abs(aktPosition.Betrag);
									aktZahlung.GesamtBetrag += aktPosition.Betrag;
									aktZahlung.GesamtBLZ += aktPosition.BLZ;
									aktZahlung.GesamtKontoNr += aktPosition.KontoNr;
									aktZahlung.AnzahlDatensätze++;
									// The C record is built after this position's values have been
									// added to the totals, and it is written before the position
									// is saved.
									C_Datensatz = new DatensatzC(aktZahlung, aktPosition);
									sw.Write(C_Datensatz.Satz);
									aktPosition.Save();
								}
							}
				
							aktZahlung.Herkunft = Herkunft.Zahlung;	

							aktZahlung.Dateiname = saveFileDialog.FileName + saveFileDialog.DefaultExt;
							// The E record is built after the loop, so it sees the final count and
							// the summed amount, BLZ and account numbers.
							E_Datensatz = new DatensatzE(aktZahlung);
							sw.Write(E_Datensatz.Satz);
						}
						// The header is saved after the using block has closed the file. Then the
						// transaction is committed.
						aktZahlung.Save();
						user.Datenbankverbindung.Commit();
				
						// Protokoll drucken
						ArrayList daten = new ArrayList(2);
						daten.Add(new FormParam("Zahlung", aktZahlung.ID));
						daten.Add(new FormParam("Zahlungsart", aktZahlung.ZahlungsArt.ID));
							
						PreviewForm	frmForm = new PreviewForm(this.user, 11, 1, 1, 0, daten);
						frmForm.Caption = "Zahlungsverkehr / DTAUS - Protokoll:" +
										  aktZahlung.ZahlungsArt.Bezeichnung;
						frmForm.ShowDialog();

						// Begleitzettel drucken
						ArrayList frmDaten = new ArrayList(2);
						frmDaten.Add(new FormParam("Zahlung", aktZahlung.ID));
						frmDaten.Add(new FormParam("Mandant", user.Mandant.ID));
							
						// The accompanying slip gets the payment ID and the company ID. It is
						// shown modally after the protocol.
						PreviewForm	frmBegleit = new PreviewForm(this.user, 11, 1, 2, 0, frmDaten);
						frmBegleit.Caption = "Zahlungsverkehr / DTAUS - Begleitzettel";
						frmBegleit.ShowDialog();

						DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Ist die Zahlungsbearbeitung in Ordnung?"), Sprachtools.Translate("Achtung"), 
							MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
						// Any answer other than Yes deletes the saved payment after the commit.
						// The exported file stays on disk in that case.
						if(result != DialogResult.Yes)
							aktZahlung.Delete();
						ucSuchPanel.SucheBeginnen();
						GesamtsummeAktualisieren();
					}
				}
			}
			catch(OverflowException)
			{
				// An overflow, for example from parsing an overly long account number, deletes the
				// file, rolls back this run and asks the user to check the bank details.
				if(exportGestartet)
				{
					File.Delete(saveFileDialog.FileName);
					user.Datenbankverbindung.Rollback();
				}
				MessageBox.Show(this, Sprachtools.Translate("Prüfen Sie bitte die Bankverbindungen."), Sprachtools.Translate("Achtung"), 
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
			catch(Exception ex)
			{
				// Any other exception is cleaned up the same way, and its own message is shown.
				if(exportGestartet)
				{
					File.Delete(saveFileDialog.FileName);
					user.Datenbankverbindung.Rollback();
				}
				MessageBox.Show(this, ex.Message, Sprachtools.Translate("Achtung"), 
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				if(aktZahlung != null)
					aktZahlung.LeaveEditmode();
				if(tmpOP != null)
					tmpOP.LeaveEditmode();
			}
		}

		private void VorschlagslisteDrucken()
		{
			try
			{
				// The report head shows the company's default bank account, so a missing account
				// list or default account stops the report with a notification.
				if ((user.Mandant.Bankverbindungen == null) || (user.Mandant.Bankverbindungen.DefaultKonto == null))
					throw new ApplicationException(Sprachtools.Translate("Es stehen keine plausiblen Mandantenbankdaten zur Verfügung!"));

				DataSet dataSet = new DataSet("Zahlungsvorschlagsliste");
				DataTable tableZvorschlag = new DataTable("Zahlungsvorschlagsliste");

				tableZvorschlag.Columns.Add("KundenNr", typeof(System.String));
				tableZvorschlag.Columns.Add("firma1", typeof(System.String));
				tableZvorschlag.Columns.Add("firma2", typeof(System.String));
				tableZvorschlag.Columns.Add("ort", typeof(System.String));
				tableZvorschlag.Columns.Add("vzw1", typeof(System.String));
				tableZvorschlag.Columns.Add("vzw2", typeof(System.String));
				tableZvorschlag.Columns.Add("vzw3", typeof(System.String));
				tableZvorschlag.Columns.Add("vzw4", typeof(System.String));
				tableZvorschlag.Columns.Add("Betrag", System.Type.GetType("System.Decimal"));
				tableZvorschlag.Columns.Add("op_betrag", System.Type.GetType("System.Decimal"));
				tableZvorschlag.Columns.Add("skonto", System.Type.GetType("System.Decimal"));
				tableZvorschlag.Columns.Add("konto", typeof(System.String));
				tableZvorschlag.Columns.Add("blz", typeof(System.String));
				tableZvorschlag.Columns.Add("kz", typeof(System.String));

				DataRow zvsRow;

				// Uses the same filter as the print and export paths, but only reads the open
				// items: nothing is locked, changed or saved.
				foreach(ListViewItem item in ucSuchPanel.OPListView.Items)
				{
					tmpOP = new OffenePosten(user, (int)item.Tag);
					if((tmpOP.ZahlungsArt == ucSuchPanel.ZahlungsArt) && (tmpOP.Bankverbindung != null) && !tmpOP.ZahlungGesperrt)
					{
						zvsRow = tableZvorschlag.NewRow();
						zvsRow["KundenNr"] = tmpOP.KontoNr;
						zvsRow["firma1"] = tmpOP.Geschäftspartner.FirmBez1;
						zvsRow["firma2"] = tmpOP.Geschäftspartner.FirmBez2;
						zvsRow["ort"] = tmpOP.Geschäftspartner.Anschrift.Ort;
						zvsRow["vzw1"] = tmpOP.VerwZweck1;
						zvsRow["vzw2"] = tmpOP.VerwZweck2;
						zvsRow["vzw3"] = tmpOP.VerwZweck3;
						zvsRow["vzw4"] = tmpOP.VerwZweck4;
						// The amounts are passed through WertAnzeigen with the form's currency
						// decimals and foreign-currency flag before they go into the decimal
						// columns.
						zvsRow["skonto"] = tmpOP.WertAnzeigen(tmpOP.SkontoAbzug, währungsNKS, isFremdwährung);
						zvsRow["op_betrag"] = tmpOP.WertAnzeigen(tmpOP.Restbetrag, währungsNKS, isFremdwährung);
						zvsRow["Betrag"] = tmpOP.WertAnzeigen(tmpOP.ZahlungsBetrag, währungsNKS, isFremdwährung);
						zvsRow["konto"] = tmpOP.Bankverbindung.Kontonummer;
						zvsRow["blz"] = tmpOP.Bankverbindung.Bank.BLZ;
						// kz holds "Z" for items that are combined and stays empty for the others.
						zvsRow["kz"] = (tmpOP.Zusammenfassen ? "Z" : "");

						tableZvorschlag.Rows.Add(zvsRow);
					}
				}
				dataSet.Tables.Add(tableZvorschlag);

				ArrayList frmDaten = new ArrayList();
				frmDaten.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2 ));
				frmDaten.Add(new FormParam("Währung", ucSuchPanel.Auftragswährung.Bezeichnung));
				frmDaten.Add(new FormParam("Name", "Vorschlagsliste ( " + ucSuchPanel.ZahlungsArt.Bezeichnung + " )" ));
				frmDaten.Add(new FormParam("Kontonummer", user.Mandant.Bankverbindungen.DefaultKonto.Kontonummer ));
				frmDaten.Add(new FormParam("BLZ", user.Mandant.Bankverbindungen.DefaultKonto.Bank.BLZ ));
					
				// The filled DataSet is passed with the head parameters, and the preview opens as
				// an MDI child, not as a modal dialog.
				PreviewForm	tmpForm = new PreviewForm(this.user, 11, 1, 5, 0, frmDaten, dataSet);
				tmpForm.Caption = "Zahlungsverkehr / Vorschlagsliste ( " + ucSuchPanel.ZahlungsArt.Bezeichnung + " )";
				MdiHelper.AddChild(tmpForm, this);
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}
		#endregion Protected Methods
	}
}
