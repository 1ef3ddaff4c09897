/*
 * Builds a DTAZV foreign payment file from the open items in the search panel, and maintains the
 * AWV report records and instruction keys attached to the current open item. DTAZV first runs
 * PlausibilitätsPrüfung and then collects bank data through AuslandsZahlungVerwaltung. It writes
 * one Q record, one T record per eligible open item and one Z record, and saves the payment inside
 * a single database transaction. The fields aktZahlung, tmpOP, aktPosition and the record fields
 * are shared across these steps. aktOP is the open item that the report-record handlers and the
 * bank-selection handler work on.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Windows.Forms;
using System.IO;

using System.Data.OleDb;
using WindowsControlLibrary;
using FiBuModul.Base;
using BuchungModul;
using Zahlungsverkehr.DTAUS;
using Zahlung = ReWeModul.Buchung.Data.Zahlung;
using Zahlungsposition = ReWeModul.Buchung.Data.Zahlungsposition;
using OPZahlungZuordnung = ReWeModul.Buchung.Data.OPZahlungZuordnung;
using DatabaseLibrary;
using BankenModul;
using WindowsControlLibrary.BankenControls;
using WindowsControlLibrary.BankenControls.KontenControls;
using WindowsControlLibrary.Globalization;
using Stammdaten;
using FormularModul;
using WindowsControlLibrary.SpecialControls;

namespace Zahlungsverkehr
{
	/// <summary>
	/// Zusammenfassung für Zahlungsverkehr.
	/// </summary>
	public partial class ZahlungsverkehrFormular : ZephirBaseForm
	{
		/// <summary>
		/// Returns true only when every check passes. An ApplicationException is shown as a
		/// notification and becomes false, and answering No to the report-duty question also
		/// returns false; exception types other than ApplicationException are not caught here.
		/// </summary>
		private bool PlausibilitätsPrüfung()
		{
			try
			{
				if(ucZahlungsbetragGesamt.Betrag == 0)
					throw new ApplicationException(Sprachtools.Translate("Keine auszuführende Aufträge vorhanden!"));

				// Any order currency other than EUR is accepted only for 'allgemeine Zahlungen';
				// EU and urgent transfers must be in euro.
				if(ucSuchPanel.Auftragswährung.Kurzbez != "EUR" && ucSuchPanel.ÜberweisungsArt != "allgemeine Zahlungen")
					throw new ApplicationException(Sprachtools.Translate("Eine EU-/oder Eilüberweisung ist nur in Euro zulässig"));

				if (aktZahlParameter.AWVMeldung)
				{
					if(aktZahlParameter.Bundeslandnummer == 0 || aktZahlParameter.Firmennummer == 0)
						throw new ApplicationException(Sprachtools.Translate("Falls Meldedaten zu den Zahlungen an die Bundesbank weitergeleitet werden sollen\nsind die Bundesland-/und Firmennummer erforderlich."));
				}

				// The per-item loop runs only when AWV reporting is on and the overall total
				// exceeds the reporting limit, so the BIC check inside it is skipped otherwise;
				// DTAZV repeats that BIC check for every position it writes.
				if (aktZahlParameter.AWVMeldung && ucZahlungsbetragGesamt.Betrag > aktZahlParameter.AWVMeldegrenze)
				{
					foreach(ListViewItem lvi in ucSuchPanel.OPListView.Items)
					{
						//passenden OP holen
						tmpOP = new OffenePosten(user, (int) lvi.Tag);

						//OP's der Zahlungsart mit Sätzen (Anker)
						if(tmpOP.ZahlungsArt == ucSuchPanel.ZahlungsArt && tmpOP.ZahlungGesperrt == false)
						{
							// An item above the limit without report records only triggers a
							// question; answering Yes lets the file be created without a report
							// part for that item.
							if(tmpOP.ZahlungsBetrag > aktZahlParameter.AWVMeldegrenze && tmpOP.AuslandsZV.Meldedatensätze.RowCount == 0)
							{
								if(MessageBox.Show(this,
									Sprachtools.Translate("Die Auslandsüberweisung an den Geschäftspartner '{0}'\nenthält keine Meldesätze.\nNach §§ 59ff. Außenwirtschaftsverordnung (AWV) muss in der Regel eine Meldung\nan die Deutsche Bundesbank erfolgen.\nErstellen Sie ggf. entsprechende Meldesätze.\n\nSoll der DTAZV-Auftrag ohne Meldeteil erstellt werden?",
										tmpOP.Geschäftspartner.Firmenname),
									Sprachtools.Translate("Meldepflicht"),MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No)
										return false;
							}

							// bei EU-/Eilüberweisung muss immer ein BIC vorhanden sein
							if(ucSuchPanel.ÜberweisungsArt != "allgemeine Zahlungen")
							{
								if(tmpOP.Bankverbindung == null || tmpOP.Bankverbindung.SWIFT == null || tmpOP.Bankverbindung.SWIFT == "")
									throw new ApplicationException(Sprachtools.Translate("{0}\nBank Identifier Code(BIC) der Bank des Begünstigten ist Pflicht.",
										tmpOP.Geschäftspartner.Firmenname));
							}
						}
					}
				}

				return true;
			}
			catch (ApplicationException appException)
			{
				ZephirEvents.Notification(appException, Sprachtools.Translate("DTAZV - Plausibilitätsprüfung"));

				return false;
			}
		}

		/// <summary>
		/// Runs only when the DTAUS button is enabled and the search panel is set to foreign
		/// transfer, and stops without any change if the plausibility check fails.
		/// </summary>
		private void DTAZV()
		{
			if(buDTAUS.Enabled == false)
				return;

			if(ucSuchPanel.ZahlungsArt != ZahlungsArt.Auslandsüberweisung)
				return;

			if(PlausibilitätsPrüfung() == false)
				return;

			try
			{
				// Ends editing before the export starts; the dialog below receives the count in
				// anzahl and the displayed total.
				BearbeitenVerlassen(true);

				GesamtsummeAktualisieren();

				AuslandsZahlungVerwaltung verwaltung = new AuslandsZahlungVerwaltung(user, ucSuchPanel.ZahlungsArt, anzahl, ucZahlungsbetragGesamt.Betrag, ucSuchPanel.Auftragswährung);

				if (verwaltung.ShowDialog() == DialogResult.OK)
				{
					saveFileDialog.FileName = FILE_NAME_DTAZV;
					saveFileDialog.Filter = "Textdateien (*.txt)|*.txt|Alle Dateien (*.*)|*.*";
					saveFileDialog.RestoreDirectory = true;

					if (saveFileDialog.ShowDialog() == DialogResult.OK)
					{
						// Everything from here to Commit runs in one transaction, and both catch
						// blocks call Rollback on the same connection, which covers the open-item
						// flags and positions saved in the loop.
						user.Datenbankverbindung.BeginTransaction();

						aktZahlung = new Zahlung(user, ucSuchPanel.ZahlungsArt);
						aktZahlung.QueryEditmode();

						aktZahlung.Firmenname = user.Mandant.Firma1;
						aktZahlung.Firmenname2 = user.Mandant.Firma2;
						// long.Parse throws FormatException for non-digit text and
						// OverflowException for values beyond the long range, such as a 20-digit
						// account number; the overflow case gets the dedicated bank-data message
						// in the catch below.
						aktZahlung.BLZ = long.Parse(verwaltung.Bankverbindung.Bank.BLZ);
						aktZahlung.Währung = ucSuchPanel.Auftragswährung;
						aktZahlung.Kurs = ZahlParameter.Kurs;
						aktZahlung.KontoNr = long.Parse(verwaltung.Bankverbindung.Kontonummer);
						// Fees and charges are assigned to the separate account chosen in the
						// dialog, or to the ordering account itself when none was chosen.
						if(verwaltung.BankverbindungEntgelt != null)
						{
							aktZahlung.BLZ_A = long.Parse(verwaltung.BankverbindungEntgelt.Bank.BLZ);
							aktZahlung.KontoNr_A = long.Parse(verwaltung.BankverbindungEntgelt.Kontonummer);
						}
						else
						{
							aktZahlung.BLZ_A = long.Parse(verwaltung.Bankverbindung.Bank.BLZ);
							aktZahlung.KontoNr_A = long.Parse(verwaltung.Bankverbindung.Kontonummer);
						}

						// Currency of the charge account is empty for 'EU-Standardüberweisung'.
						// Otherwise it is the dialog's currency or, if that is empty, the order
						// currency; for example, an empty dialog value with order currency EUR
						// gives 'EUR'.
						if (ucSuchPanel.ÜberweisungsArt == "EU-Standardüberweisung")
							aktZahlung.Währung_A = "";
						else
							aktZahlung.Währung_A = (verwaltung.Währung_A != "" ? verwaltung.Währung_A : ucSuchPanel.Auftragswährung.Kurzbez);

						// For 'EUE-Überweisung', a charge-account currency other than EUR, for
						// example 'USD' picked in the dialog, aborts before any file is written.
						if (aktZahlung.Währung_A != "" && 
						    aktZahlung.Währung_A != "EUR" &&
						    ucSuchPanel.ÜberweisungsArt == "EUE-Überweisung")
						{
							throw new ApplicationException(Sprachtools.Translate("Währung des mit Entgelten und Auslagen zu belastenden Kontos darf nur 'Euro' sein."));
						}

						aktZahlung.Bankname = verwaltung.Bankverbindung.Bank.Name;
						// A post-office box, when present, is used in place of the street.
						aktZahlung.Strasse = (user.Mandant.Anschrift.Postfach != "" ? user.Mandant.Anschrift.Postfach : user.Mandant.Anschrift.Straße);
						aktZahlung.Ort = user.Mandant.Anschrift.Ort;
						aktZahlung.AWVMeldung = aktZahlParameter.AWVMeldung;
						aktZahlung.DatumFällig = new ZephirDate(verwaltung.DatumFällig);

						// The Q header is built before any positions are added, so it sees only
						// the header fields set above.
						Q_Datensatz = new DatensatzQ(aktZahlung, aktZahlParameter);

						// Passing false overwrites an existing file instead of appending to it.
						using (StreamWriter sWriter = new StreamWriter(saveFileDialog.FileName, false, System.Text.Encoding.Default))
						{
							sWriter.Write(Q_Datensatz.Satz);

							foreach(ListViewItem lvi in ucSuchPanel.OPListView.Items)
							{
								//passenden OP holen
								tmpOP = new OffenePosten(user, (int) lvi.Tag);

								//OP's der Zahlungsart mit Sätzen (Anker), die nicht gesperrt sind
								if(tmpOP.ZahlungsArt == ucSuchPanel.ZahlungsArt && 
								   tmpOP.Bankverbindung != null &&
								   tmpOP.ZahlungGesperrt == false)
								{
									// Reached only for items of the selected payment type that
									// have a bank connection and are not blocked; items without a
									// bank connection are skipped silently here.
									aktPosition = new Zahlungsposition(user, aktZahlung);
									aktPosition.BLZ=long.Parse(tmpOP.Bankverbindung.Bank.BLZ);
									aktPosition.KontoNr = long.Parse(tmpOP.Bankverbindung.Kontonummer);
									aktPosition.Firmenname = tmpOP.Geschäftspartner.FirmBez1;
									aktPosition.Firmenname2 = tmpOP.Geschäftspartner.FirmBez2;

									// A zero account number or bank code, or an empty company
									// name, aborts the whole export.
									if(aktPosition.KontoNr == 0 || aktPosition.BLZ == 0 || aktPosition.Firmenname == "")
										throw new ApplicationException(Sprachtools.Translate("Die Geschäftspartnerdaten sind nicht exakt."));

									// bei EU-/Eilüberweisung muss immer ein BIC vorhanden sein
									if(ucSuchPanel.ÜberweisungsArt != "allgemeine Zahlungen")
									{
										if(tmpOP.Bankverbindung.SWIFT == null || tmpOP.Bankverbindung.SWIFT == "")
											throw new ApplicationException(Sprachtools.Translate("Die Bankverbindung des Geschäftspartners '{0}' ist nicht exakt .\nBank Identifier Code (BIC) ist Pflicht.", aktPosition.Firmenname));
									}

									aktPosition.KundenNummer = tmpOP.KontoNr;
									aktPosition.KundenOrt = tmpOP.Geschäftspartner.Anschrift.Ort;

									// The open item enters edit mode before it is linked to the
									// position and modified, and leaves it after Save; if an
									// exception interrupts this, the finally block releases it.
									tmpOP.QueryEditmode();
									opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, tmpOP);

									// Amounts are converted with the currency's decimal places.
									// Payment and discount stay in foreign currency unless the
									// item is flagged for a euro equivalent, while the open amount
									// depends only on isFremdwährung.
									aktPosition.Betrag = tmpOP.WertAnzeigen(tmpOP.ZahlungsBetrag, währungsNKS, isFremdwährung && !tmpOP.AuslandsZV.EURO_Gegenwert);
									aktPosition.SkontoBetrag = tmpOP.WertAnzeigen(tmpOP.SkontoAbzug, währungsNKS, isFremdwährung && !tmpOP.AuslandsZV.EURO_Gegenwert);
									aktPosition.OPBetrag = tmpOP.WertAnzeigen(tmpOP.Restbetrag, währungsNKS, isFremdwährung);

									aktPosition.VZweck1 = tmpOP.VerwZweck1;
									aktPosition.VZweck2 = tmpOP.VerwZweck2;
									aktPosition.VZweck3 = tmpOP.VerwZweck3;
									aktPosition.VZweck4 = tmpOP.VerwZweck4;

									// The filter above skips blocked items, so this item is not
									// written again by a later run; these saves happen inside the
									// transaction.
									tmpOP.ZahlungGesperrt = true;
									tmpOP.ZVSammel = true;
									tmpOP.Save();
									tmpOP.LeaveEditmode();

									// A negative amount aborts the run after closing the file. The
									// file written so far stays on disk, while the database
									// changes go through the Rollback in the catch.
									if(aktPosition.Betrag < 0 && ucSuchPanel.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
									{
										sWriter.Close();
										throw new ApplicationException(Sprachtools.Translate("Vorgang wird wegen vorhandener Gutschrift(en) abgebrochen!\r\nKontoNr: " + aktPosition.KundenNummer + " / BelegNr: "+tmpOP.BelegNr1));
									}

									aktPosition.Betrag = Math.Abs(aktPosition.Betrag);

									// These are running totals on the payment handed to
									// DatensatzZ. GesamtBetragVorkommastellen adds only whole
									// units, so positions of 10.75 and 5.50 add 15 rather than
									// 16.25, and bank codes and account numbers are summed as
									// plain numbers.
									aktZahlung.GesamtBetrag += aktPosition.Betrag;
									aktZahlung.GesamtBetragVorkommastellen += decimal.Truncate(aktPosition.Betrag);
									aktZahlung.GesamtBLZ += aktPosition.BLZ;
									aktZahlung.GesamtKontoNr += aktPosition.KontoNr;
									aktZahlung.AnzahlDatensätze += 1;

									// Each T record is written right after its totals are added,
									// in list order.
									T_Datensatz = new DatensatzT(aktZahlung, tmpOP, ucSuchPanel.ÜberweisungsArt, ucSuchPanel.Auftragswährung);
									sWriter.Write(T_Datensatz.Satz);

									aktPosition.Save();
								}
							}

							// The Z trailer is created only after the loop, so it sees the final
							// totals and record count.
							aktZahlung.Herkunft = Herkunft.Sammelzahlung;
							aktZahlung.Dateiname = saveFileDialog.FileName + saveFileDialog.DefaultExt;

							Z_Datensatz = new DatensatzZ(aktZahlung);
							sWriter.Write(Z_Datensatz.Satz);
						}

						// The payment row is saved and committed only after the using block has
						// closed the file.
						aktZahlung.Save();
						user.Datenbankverbindung.Commit();

						//Protokoll anzeigen
						ArrayList param1 = new ArrayList();

						// Both previews receive the ID of the payment saved above.
						param1.Add(new FormParam("Zahlung", aktZahlung.ID));
						param1.Add(new FormParam("Zahlungsart", aktZahlung.ZahlungsArt.ID));
						param1.Add(new FormParam("Währung", ucSuchPanel.Auftragswährung.Bezeichnung));

						PreviewForm preview1 = new PreviewForm(user, 11, 1, 1, 0, param1);
						preview1.Caption = "Zahlungsverkehr / DTAZV - Protokoll:" + aktZahlung.ZahlungsArt.Bezeichnung;
						preview1.ShowDialog();
						
						// Begleitzettel
						ArrayList param2 = new ArrayList();

						param2.Add(new FormParam("Zahlung", aktZahlung.ID));
						param2.Add(new FormParam("Mandant", user.Mandant.ID));
						param2.Add(new FormParam("Auftragswährung", ucSuchPanel.Auftragswährung.Kurzbez));
						param2.Add(new FormParam("Kontowährung", aktZahlung.Währung_A));
						// The cover note receives the whole-unit sum, not GesamtBetrag.
						param2.Add(new FormParam("Gesamtbetrag", aktZahlung.GesamtBetragVorkommastellen));
						param2.Add(new FormParam("ZuZahlendeWährung", ucSuchPanel.Auftragswährung.Kurzbez));
						param2.Add(new FormParam("Benutzer", user.VollName));
						param2.Add(new FormParam("Teilnehmer", aktZahlParameter.Firmennummer));
						param2.Add(new FormParam("AWVMeldung", aktZahlParameter.AWVMeldung));

						PreviewForm preview2 = new PreviewForm(user, 11, 1, 6, 0, param2);
						preview2.Caption = "Zahlungsverkehr / DTAZV - Begleitzettel";
						preview2.ShowDialog();

						DialogResult dResult = MessageBox.Show(this, Sprachtools.Translate("Ist die Zahlungsbearbeitung in Ordnung?"),
							Sprachtools.Translate("Achtung"), 
							MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

						// Any answer but Yes deletes the committed payment, and the file already
						// written is left in place; the search is refreshed in either case.
						if (dResult != DialogResult.Yes)
							aktZahlung.Delete();

						ucSuchPanel.SucheBeginnen();
						GesamtsummeAktualisieren();
					}
				}
			}
			catch (OverflowException ex)
			{
				// Reached mainly through long.Parse on bank codes or account numbers that exceed
				// the long range.
				user.Datenbankverbindung.Rollback();

				MessageBox.Show(this, Sprachtools.Translate("Prüfen Sie bitte die Bankverbindungen.") + "\n" + ex.Message, 
					Sprachtools.Translate("Achtung"), 
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
			catch (Exception ex)
			{
				// Catches the ApplicationExceptions thrown above as well as parse and I/O errors,
				// and shows only their message.
				user.Datenbankverbindung.Rollback();

				MessageBox.Show(this, ex.Message, 
					Sprachtools.Translate("Achtung"), 
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				// tmpOP is the last open item loaded, which may already have left edit mode.
				if (aktZahlung != null)
					aktZahlung.LeaveEditmode();
				if (tmpOP != null)
					tmpOP.LeaveEditmode();
			}
		}

		private void cbIstNichtZahlungspflichtig_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checking the box blanks the Bundesland and company number fields, and unchecking
			// restores the values from the current payment parameters; outside edit mode nothing
			// changes.
			if(editiermodus == false)
				return;

			if(cbIstNichtZahlungspflichtig.Checked)
			{
				tbBundeslandnummer.Text = Sprachtools.Translate("");
				tbFirmennummer.Text = Sprachtools.Translate("");
			}
			else
			{
				tbBundeslandnummer.Value = aktZahlParameter.Bundeslandnummer;
				tbFirmennummer.Value = aktZahlParameter.Firmennummer;
			}
		}

		private void lvTransithandel_SelectedIndexChanged(object sender,System.EventArgs e)
		{
			UpdateButtons();
		}

		private void lvTransithandel_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			// Returns only when the form is not in edit mode and the user also lacks edit
			// permission; either one lets the add go ahead.
			if (!editiermodus && !PermSet.Edit) return;
			if (aktOP == null)
				return;

			// Both add handlers test the same collection, so the limit of 8 counts transit-trade
			// and other report records together.
			if (aktOP.AuslandsZV.Meldedatensätze.RowCount >= 8)
			{
				MessageBox.Show(Sprachtools.Translate("Es dürfen maximal {0} Meldedatensätze pro Zahlung existieren!",8));
				return;
			}

			// neuen Meldedatensatz hinzufügen
			Meldedatensatz meldeDatensatz = new Meldedatensatz(aktOP.ID, true);
			// The record is created first and its ID put into the list, so a cancelled dialog must
			// remove both again, which the else branch does.
			lvTransithandel.InsertNewItem(meldeDatensatz.ID);

			TransithandelEditFormular frm = new TransithandelEditFormular(user, meldeDatensatz);

			if (frm.ShowDialog() == DialogResult.OK)
			{
				// On OK the lists are reloaded from the stored records.
				MeldedatensätzeLaden();				
			}
			else
			{
				// löschen des Datensatzes
				meldeDatensatz.Delete();

				// entfernen des Items aus der Liste
				lvTransithandel.DeleteItem(meldeDatensatz.ID);
			}
		}

		private void lvTransithandel_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			if (lvTransithandel.SelectedItems.Count == 0)
				return;

			// The list item's Tag holds the record ID; items without one are ignored.
			if (lvTransithandel.SelectedItems[0].Tag == null)
				return;

			Meldedatensatz meldeDatensatz = new Meldedatensatz((int) lvTransithandel.SelectedItems[0].Tag);
			TransithandelEditFormular frm = new TransithandelEditFormular(user, meldeDatensatz);

			if (frm.ShowDialog() == DialogResult.OK)
			{
				MeldedatensätzeLaden();				
			}
		}

		private void lvTransithandel_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			if (lvTransithandel.SelectedItems.Count == 0 || lvTransithandel.SelectedItems[0].Tag == null)
				return;

			Meldedatensatz meldeDatensatz = new Meldedatensatz((int) lvTransithandel.SelectedItems[0].Tag);

			// The default button is No, so pressing Enter does not delete.
			DialogResult result = MessageBox.Show(
				this, 
				Sprachtools.Translate("Möchten Sie diesen Meldedatensatz wirklich löschen?"),
				Sprachtools.Translate("Löschen"),
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2);

			if (result == DialogResult.Yes)
			{
				meldeDatensatz.Delete();
				lvTransithandel.DeleteItem(meldeDatensatz.ID);
			}
		}

		private void lvSonstiges_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			if (aktOP == null)
				return;

			if (aktOP.AuslandsZV.Meldedatensätze.RowCount >= 8)
			{
				MessageBox.Show(Sprachtools.Translate("Es dürfen maximal {0} Meldedatensätze pro Zahlung existieren!",8));
				return;
			}

			// neuen Meldedatensatz hinzufügen
			Meldedatensatz meldeDatensatz = new Meldedatensatz(aktOP.ID, false);
			// Follows the same steps as the transit-trade add, with false as the second
			// constructor argument and the general report edit form.
			lvSonstiges.InsertNewItem(meldeDatensatz.ID);

			MeldedatensatzEditFormular frm = new MeldedatensatzEditFormular(user, meldeDatensatz);

			if (frm.ShowDialog() == DialogResult.OK)
			{
				MeldedatensätzeLaden();				
			}
			else
			{
				// löschen des Datensatzes
				meldeDatensatz.Delete();

				// entfernen des Items aus der Liste
				lvSonstiges.DeleteItem(meldeDatensatz.ID);
			}

		}

		private void lvSonstiges_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			if (lvSonstiges.SelectedItems.Count == 0)
				return;

			if (lvSonstiges.SelectedItems[0].Tag == null)
				return;

			Meldedatensatz meldeDatensatz = new Meldedatensatz((int) lvSonstiges.SelectedItems[0].Tag);
			MeldedatensatzEditFormular frm = new MeldedatensatzEditFormular(user, meldeDatensatz);

			if (frm.ShowDialog() == DialogResult.OK)
			{
				MeldedatensätzeLaden();				
			}
		}

		private void lvSonstiges_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			if (lvSonstiges.SelectedItems.Count == 0 || lvSonstiges.SelectedItems[0].Tag == null)
				return;

			Meldedatensatz meldeDatensatz = new Meldedatensatz((int) lvSonstiges.SelectedItems[0].Tag);

			DialogResult result = MessageBox.Show(
				this, 
				Sprachtools.Translate("Möchten Sie diesen Meldedatensatz wirklich löschen?"),
				Sprachtools.Translate("Löschen"),
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2);

			if (result == DialogResult.Yes)
			{
				meldeDatensatz.Delete();
				lvSonstiges.DeleteItem(meldeDatensatz.ID);
			}
		}

		private void lvSonstiges_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		#region Eigenschaften

		/// <summary>
		/// Packs the checked instruction keys into one bit mask: items wrapped in EnumWrapper
		/// contribute their ID, and other items contribute the bit of their list position. For
		/// example, plain items 0 and 2 checked give 1 | 4 = 5.
		/// </summary>
		private int Weisungsschlüssel
		{
			get
			{
				int ret = 0;

				for(int i = 0; i < clbWeisungsschlüssel.Items.Count;i++)
				{
					if(clbWeisungsschlüssel.Items[i] is EnumWrapper)
					{
						EnumWrapper ew = (EnumWrapper) clbWeisungsschlüssel.Items[i];
						if(clbWeisungsschlüssel.GetItemChecked(i) == true)
						{
							ret |= ew.ID;
						}
					}
					else
					{
						// veraltete Variante
						ret |= Convert.ToInt32(clbWeisungsschlüssel.GetItemChecked(i)) << i;
					}
				}

				return ret;
			}
			// Reverses the getter: an item is checked when its ID, or bit i for plain items, is
			// set in value. Every item is rewritten, so unset bits clear existing checks.
			set
			{
				for(int i = 0; i < clbWeisungsschlüssel.Items.Count;i++)
				{
					if(clbWeisungsschlüssel.Items[i] is EnumWrapper)
					{
						EnumWrapper ew = (EnumWrapper) clbWeisungsschlüssel.Items[i];
						bool chk = !((value & ew.ID) == 0);
						clbWeisungsschlüssel.SetItemChecked(i, chk);
					}
					else
					{
						// veraltete Variante
						bool chk = ((value & (1 << i)) == 0 ? false : true);
						clbWeisungsschlüssel.SetItemChecked(i, chk);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Throws ApplicationException for invalid combinations. Items are addressed by fixed list
		/// position, so reordering the list changes what each check means, and the messages quote
		/// the first two characters of each item's text.
		/// </summary>
		private void WeisungsschlüsselPrüfung()
		{
			//Prüfung der Weisungsschlüsselkompatibilität

			string gleichzeitigZulässig = "ist nicht kombinierbar\nmit den folgenden Weisungschlüsseln :\n";

			// More than 4 checked keys are rejected before any pair checks.
			if(clbWeisungsschlüssel.CheckedItems.Count > 4)
				throw new ApplicationException("Es dürfen maximal " + 4 + " Weisungsschlüssel pro Zahlung existieren!");

			if(clbWeisungsschlüssel.GetItemChecked(11) == true && ucSuchPanel.ÜberweisungsArt == "EUE-Überweisung")
				throw new ApplicationException("Weisungsschlüssel '91' ist nicht zulässig!");

			#region 54 fast same day
			// Positions 1 and 2 exclude each other, and each of them excludes positions 7 and 8;
			// below, positions 3 and 4 and positions 5 and 6 are pairwise exclusive.
			if(clbWeisungsschlüssel.GetItemChecked(1) == true)
			{
				if(clbWeisungsschlüssel.GetItemChecked(2) == true || clbWeisungsschlüssel.GetItemChecked(7) == true || clbWeisungsschlüssel.GetItemChecked(8) == true)
					throw new ApplicationException("Weisungsschlüssel '" + clbWeisungsschlüssel.Items[1].ToString().Substring(0, 2) + "' " + 
						gleichzeitigZulässig
						+ clbWeisungsschlüssel.Items[2].ToString().Substring(0, 2) + ", "
						+ clbWeisungsschlüssel.Items[7].ToString().Substring(0, 2) + ", " + clbWeisungsschlüssel.Items[8].ToString().Substring(0, 2));
			}
			#endregion
			
			#region 55 same day
			if(clbWeisungsschlüssel.GetItemChecked(2) == true)
			{
				if(clbWeisungsschlüssel.GetItemChecked(1) == true || clbWeisungsschlüssel.GetItemChecked(7) == true || clbWeisungsschlüssel.GetItemChecked(8) == true)
					throw new ApplicationException("Weisungsschlüssel '" + clbWeisungsschlüssel.Items[2].ToString().Substring(0, 2) + "' " + 
						gleichzeitigZulässig
						+ clbWeisungsschlüssel.Items[1].ToString().Substring(0, 2) + ", "
						+ clbWeisungsschlüssel.Items[7].ToString().Substring(0, 2) + ", " + clbWeisungsschlüssel.Items[8].ToString().Substring(0, 2));
			}
			#endregion

			#region 56 non same day und 57 same day
			if(clbWeisungsschlüssel.GetItemChecked(3) == true && clbWeisungsschlüssel.GetItemChecked(4) == true)
				throw new ApplicationException("Weisungsschlüssel '" + clbWeisungsschlüssel.Items[3].ToString().Substring(0, 2) + "' "
					+ gleichzeitigZulässig
					+ clbWeisungsschlüssel.Items[4].ToString().Substring(0, 2));
			#endregion

			#region 60 same day und 70 same day ohne Zinsen
			if(clbWeisungsschlüssel.GetItemChecked(5) == true && clbWeisungsschlüssel.GetItemChecked(6) == true)
				throw new ApplicationException("Weisungsschlüssel '" + clbWeisungsschlüssel.Items[5].ToString().Substring(0, 2) + "' "
					+ gleichzeitigZulässig
					+ clbWeisungsschlüssel.Items[6].ToString().Substring(0, 2));
			#endregion
		}


		/// <summary>
		/// When the bank selection changes in an editable control, the business partner of the
		/// current open item is saved; an ApplicationException becomes a notification.
		/// </summary>
		private void ucBankverbindung_AuswahlGeändert(object sender, System.EventArgs e)
		{
			try
			{
				if(ucBankverbindung.Protected == false)
				{
					if(aktOP != null)
					{
						aktOP.Geschäftspartner.Save();
					}
				}
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Releases the business partner's edit mode before the base class ends editing; DTAZV
		/// calls this before the export.
		/// </summary>
		protected override void BearbeitenVerlassen(bool setprotected)
		{
			if(aktOP != null && aktOP.Geschäftspartner != null)
			{
				aktOP.Geschäftspartner.LeaveEditmode();
			}
			base.BearbeitenVerlassen(setprotected);
		}

		/// <summary>
		/// Applies the same release of the business partner when edit mode is left automatically.
		/// </summary>
		protected override void OnAutoLeaveEditmode()
		{
			if(aktOP != null && aktOP.Geschäftspartner != null)
			{
				aktOP.Geschäftspartner.LeaveEditmode();
			}
			base.OnAutoLeaveEditmode();
		}
	}
}
