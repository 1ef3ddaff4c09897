/*
 * Event handlers and helpers of the booking form that keep the entry fields, the current booking
 * aktBuchung and the open-item panel in step while the user types. On the standard tab, choosing
 * accounts sets KontoSoll and KontoHaben on aktBuchung, runs SteuerschlüsselPrüfen and then fills
 * the tax-key control and the DATEV key combo from the result. On the open-item tab, the personal
 * and money accounts are placed on debit or credit depending on whether the personal account is a
 * customer or a supplier. The payment amount, discount and open-item amount feed
 * RestbetragAusrechnen, which shows the remainder and flags it in errorProvider1 when it is not
 * zero. Many handlers act only while editiermodus is set, aktBuchung is new and isLoading is
 * false, and the toolbar and function keys lead to the same actions.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;

using DatabaseLibrary.Base;

using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.BaseControls.ListViewControl;

using FiBuModul;
using BelegeModul;

namespace BuchungModul
{
	public partial class BuchungFormular : WindowsControlLibrary.FenvitoBaseForm
	{
		/// <summary>
		/// Berechnet den Restbetrag.
		/// </summary>
		public void RestbetragAusrechnen()
		{
			// A remainder is only computed for a new booking being edited with a personal account
			// chosen; otherwise the shown value is left as it is. The personal account is required
			// because its KontoArt decides whether the payment is added or subtracted.
			if (!editiermodus || !aktBuchung.IsNew || ucPersKonto.Konto == null)
				return;

			try
			{
                // A nonzero discount field switches to the discount path, which ends with its own
                // return, so the plain calculation further down is skipped.
                if (tbSkonto.Value != 0)
                {
                    decimal tmpOP = 0;

                    // The discount is taken off the magnitude of the open-item amount and the
                    // original sign is put back. For example, opBetrag -500 with skonto 10 gives
                    // tmpOP -490, and opBetrag 500 gives 490.
                    if (this.opBetrag < 0)
                    {
                        tmpOP = -1 * (Math.Abs(this.opBetrag) - this.skonto);
                    }
                    else
                    {
                        tmpOP = 1 * (Math.Abs(this.opBetrag) - this.skonto);
                    }

                    // For a supplier, payment-type index 0 subtracts the payment and any other
                    // index adds it. For every other account kind, index 1 subtracts. Example:
                    // supplier, index 0, tmpOP 490 and payment 490 give a remainder of 0.
                    if (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
                    {
                        if (cobZahlungsart.SelectedIndex == 0)
                            tbRestbetrag.Betrag = tmpOP - tbZahlungsbetrag.Value;
                        else
                            tbRestbetrag.Betrag = tmpOP + tbZahlungsbetrag.Value;
                    }
                    else
                    {
                        if (cobZahlungsart.SelectedIndex == 1)
                            tbRestbetrag.Betrag = tmpOP - tbZahlungsbetrag.Value;
                        else
                            tbRestbetrag.Betrag = tmpOP + tbZahlungsbetrag.Value;
                    }

                    // A nonzero remainder puts a translated marker on the remainder field, and
                    // setting an empty text removes that marker again.
                    if (tbRestbetrag.Betrag != 0)
                        errorProvider1.SetError(tbRestbetrag, WindowsControlLibrary.Globalization.Sprachtools.Translate("Restbetrag"));
                    else
                        errorProvider1.SetError(tbRestbetrag, "");

                    return;
                }
                // Without a discount, the same supplier/index rule is applied to the unreduced
                // opBetrag. For example, a customer with index 1, opBetrag 300 and payment 200
                // leaves a remainder of 100.
                if (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
                {
                    if (cobZahlungsart.SelectedIndex == 0)
                        tbRestbetrag.Betrag = opBetrag - tbZahlungsbetrag.Value;
                    else
                        tbRestbetrag.Betrag = opBetrag + tbZahlungsbetrag.Value;
                }
                else
                {
                    if (cobZahlungsart.SelectedIndex == 1)
                        tbRestbetrag.Betrag = opBetrag - tbZahlungsbetrag.Value;
                    else
                        tbRestbetrag.Betrag = opBetrag + tbZahlungsbetrag.Value;
                }
                if (tbRestbetrag.Betrag != 0)
                    errorProvider1.SetError(tbRestbetrag, WindowsControlLibrary.Globalization.Sprachtools.Translate("Restbetrag"));
                else
                    errorProvider1.SetError(tbRestbetrag, "");
			}
			catch (Exception ex)
			{
				// Exceptions are reported through the notification helper instead of leaving the
				// event handler.
				FenvitoEvents.Notification(ex);
			}
		}

		private void tbBetrag_Enter(object sender, System.EventArgs e)
		{
			// On entry to the amount field of a new booking, the controls of gbBuchung must
			// validate first. Only then, and only if FeldCheck passes, are the split and
			// value-date checks run, the tax recomputed and the post and save buttons enabled.
			if (editiermodus && aktBuchung != null && aktBuchung.IsNew)
			{
				if (!ValidateAllControlsError(gbBuchung))
					return;
				
				if (FeldCheck())
				{
					AufteilenPrüfen();
					ValutaPrüfen();

					// The tax is taken from the amount as it stands on entry; tbBetrag_Validated
					// recomputes it once the user has changed the amount.
					tbSteuer.Value  = aktBuchung.SteuernErmitteln(tbBetrag.Value);

					buStBuchen.Enabled  = true;
					buSpeichern.Enabled = true;
				}
			}
		}

		private void tbZahlungsbetrag_Enter(object sender, EventArgs e)
		{
			if (editiermodus && aktBuchung != null && aktBuchung.IsNew)
			{
				// Entering the payment amount only marks a missing personal account or, once that
				// account is set, a missing money account; it does not block the entry.
				if (ucPersKonto.Konto == null)
				    errorProvider1.SetError(ucPersKonto, WindowsControlLibrary.Globalization.Sprachtools.Translate("Wählen Sie bitte ein Personenkonto"));
			    else
			    {
				    if (ucSachkonto.Konto == null)
					    errorProvider1.SetError(ucSachkonto, WindowsControlLibrary.Globalization.Sprachtools.Translate("Wählen Sie bitte ein Geldkonto"));
				}
			}
		}

		private void buOPBuchen_Click(object sender, System.EventArgs e)
		{
			// The button reuses the item-activate handler with a null sender and null arguments,
			// so that handler has to cope with nulls.
			OPListView_ItemActivate(null, null);
		}

		private void buBuchenDialog_Click(object sender, System.EventArgs e)
		{
			BuchenPrüfen();
		}

        private void buErweiternOP_Click(object sender, EventArgs e)
        {
            // Toggles the open-item search panel between the full height stored at load and a
            // collapsed height.
            this.extended = !this.extended;

            if (this.extended)
            {
                this.opSuchPanel.Height = this.originalHeight;
                this.buErweiternOP.ImageIndex = 0;
            }
            else
            {
                // The collapsed height is the distance from the panel's top to the top of
                // gbOPInfo, found by mapping gbOPInfo's origin to the screen and back into panel
                // coordinates. If gbOPInfo starts 120 pixels below the panel's top, the panel
                // becomes 120 pixels high.
                this.opSuchPanel.Height = this.opSuchPanel.PointToClient(gbOPInfo.PointToScreen(new Point(0, 0))).Y;
                this.buErweiternOP.ImageIndex = 1;
            }
        }

		private void KontoSollAusgewählt(object sender, EventArgs e)
		{
			try
			{
				// Selections fired while the form is loading are ignored, so loading a booking
				// does not trigger these checks or change any tax key.
				if (aktBuchung != null && !this.isLoading)
				{
					// Outside the carry-forward entry path, a carry-forward account is refused:
					// the field is cleared and refocused before the booking receives the account.
					if (herkunftBuchung  != Herkunft.Vortragsbuchung && ucKontoSoll.Konto != null && ucKontoSoll.Konto.Saldenvortragkonto)
					{
						FenvitoEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie befinden sich nicht im Programmpunkt 'Vortragsbuchung'!\n Bitte wählen Sie kein Vortragskonto aus"));
						ucKontoSoll.Konto = null;
						ucKontoSoll.Focus();
						return;
					}

					aktBuchung.KontoSoll = ucKontoSoll.Konto;
		
					MaskeLadenKontoSoll();

					// Tax keys are only set once a new booking has both sides. The Automatikkonto
					// check below dereferences both accounts, and the keys come from
					// tmpSteuerschlüsselArt and tmpSteuerschlüssel after SteuerschlüsselPrüfen has
					// run.
					if (aktBuchung.IsNew && aktBuchung.KontoHaben != null && aktBuchung.KontoSoll != null)
					{
						aktBuchung.SteuerschlüsselPrüfen();
						// With the SollBesteuerung parameter off, the tax key is forced to the
						// null key with ID 0, the DATEV combo follows that key and the control is
						// locked.
						if (!this.fibuParameter.SollBesteuerung)
						{
							ucStSchl1.Schlüsselart = SchlüsselArt.NullSchlüssel;
							ucStSchl1.StSchlID     = 0;
							cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl1.Steuerschlüssel.Datev);
							ucStSchl1.Protected = true;
						}
						else
						{
							if (herkunftBuchung == Herkunft.Vortragsbuchung)
							{
								ucStSchl1.Schlüsselart = SchlüsselArt.NullSchlüssel;
								ucStSchl1.StSchlID     = 0;
								cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl1.Steuerschlüssel.Datev);
							}
							else
							{	
								ucStSchl1.Schlüsselart = aktBuchung.tmpSteuerschlüsselArt;
								ucStSchl1.StSchlID     = aktBuchung.tmpSteuerschlüssel;

								// If either account is an Automatikkonto, the DATEV combo is set
								// to key 0 instead of the DATEV value of the tax key.
								if (aktBuchung.KontoSoll.Automatikkonto || aktBuchung.KontoHaben.Automatikkonto)
									cobDatevSchlüssel.SetSelectedValueDBKey(0);
								else
									cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl1.Steuerschlüssel.Datev);
			
							}
							// In this branch the tax-key control is locked only on the
							// carry-forward path.
							ucStSchl1.Protected = herkunftBuchung == Herkunft.Vortragsbuchung;
						}
				
						// On the carry-forward path, at least one of the two accounts must be a
						// carry-forward account. Otherwise the credit field is cleared and focus
						// returns to the debit field.
						if (herkunftBuchung  == Herkunft.Vortragsbuchung && !aktBuchung.KontoSoll.Saldenvortragkonto && !aktBuchung.KontoHaben.Saldenvortragkonto)
						{
							FenvitoEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie befinden sich im Programmpunkt 'Vortragsbuchung'!\n Bitte wählen Sie ein Vortragskonto aus"));
							ucKontoHaben.Konto = null;
							ucKontoSoll.Focus();
							return;
						}
					}
				}
			}
			catch (System.InvalidOperationException ex)
			{
				// Only InvalidOperationException is caught here; any other exception propagates
				// out of the handler.
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Works like KontoSollAusgewählt but for the credit field. When the carry-forward check
		/// fails, both account fields are cleared, and every exception is reported, not only
		/// InvalidOperationException.
		/// </summary>
		private void KontoHabenAusgewählt(object sender, EventArgs e)
		{
			try
			{
				if (aktBuchung != null && !this.isLoading)
				{
					if (herkunftBuchung != Herkunft.Vortragsbuchung && ucKontoHaben.Konto != null && ucKontoHaben.Konto.Saldenvortragkonto)
					{
						FenvitoEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie befinden sich nicht im Programmpunkt 'Vortragsbuchung'!\n Bitte wählen Sie kein Vortragskonto aus"));
						ucKontoHaben.Konto = null;
						ucKontoHaben.Focus();
						return;
					}

					aktBuchung.KontoHaben = ucKontoHaben.Konto;
		
					MaskeLadenKontoHaben();

					if (aktBuchung.IsNew && aktBuchung.KontoHaben != null && aktBuchung.KontoSoll != null)
					{
						aktBuchung.SteuerschlüsselPrüfen();
						if (!this.fibuParameter.SollBesteuerung)
						{
							ucStSchl1.Schlüsselart = SchlüsselArt.NullSchlüssel;
							ucStSchl1.StSchlID     = 0;
                            cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl1.Steuerschlüssel.Datev);
							ucStSchl1.Protected = true;
						}
						else
						{
							if (herkunftBuchung == Herkunft.Vortragsbuchung)
							{
								ucStSchl1.Schlüsselart = SchlüsselArt.NullSchlüssel;
								ucStSchl1.StSchlID     = 0;
								cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl1.Steuerschlüssel.Datev);
							}
							else
							{	
								ucStSchl1.Schlüsselart = aktBuchung.tmpSteuerschlüsselArt;
								ucStSchl1.StSchlID     = aktBuchung.tmpSteuerschlüssel;
                                
								if (aktBuchung.KontoSoll.Automatikkonto || aktBuchung.KontoHaben.Automatikkonto)
									cobDatevSchlüssel.SetSelectedValueDBKey(0);
								else
									cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl1.Steuerschlüssel.Datev);
			
							}
							ucStSchl1.Protected = herkunftBuchung == Herkunft.Vortragsbuchung;
						}
				
						if (herkunftBuchung  == Herkunft.Vortragsbuchung && !aktBuchung.KontoSoll.Saldenvortragkonto && !aktBuchung.KontoHaben.Saldenvortragkonto)
						{
							FenvitoEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie befinden sich im Programmpunkt 'Vortragsbuchung'!\n Bitte wählen Sie ein Vortragskonto aus"));
							ucKontoSoll.Konto = null;
							ucKontoHaben.Konto = null;
							ucKontoSoll.Focus();
							return;
						}
					}
				}
			}
			catch (System.InvalidOperationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		private void PersKontoAusgewählt(object sender, EventArgs e)
		{
			try
			{
                if (aktBuchung != null && !this.isLoading && ucPersKonto.Konto != null)
				{
					// Only a new booking passes the personal account on to the open-item search
					// panel.
					if (aktBuchung.IsNew)
                        opSuchPanel.Konto = ucPersKonto.Konto;

                    // A customer account goes to credit with the money account on debit, and a
                    // supplier account goes to debit with the money account on credit. The
                    // proforma picker switches to the matching down-payment receipt type, and any
                    // other account kind is cleared and refocused.
                    if (ucPersKonto.Konto.KontoArt == KontoArt.Kunde)
					{
						aktBuchung.KontoHaben = ucPersKonto.Konto;
						// ucSachkonto.Konto may still be null at this point, so one side of the
						// booking can stay empty until a money account is chosen.
						aktBuchung.KontoSoll  = ucSachkonto.Konto;
                        ucProforma.BelegTyp = BelegTyp.DebitorenAnzahlung;
                    }
                    else if (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
					{
						aktBuchung.KontoSoll  = ucPersKonto.Konto;
						aktBuchung.KontoHaben = ucSachkonto.Konto;

                        ucProforma.BelegTyp = BelegTyp.KreditorenAnzahlung;
                    }
					else
					{
						ucPersKonto.Konto = null;
						ucPersKonto.Focus();
						return;
					}

					aktBuchung.SteuerschlüsselPrüfen();

					// In contrast to the standard tab, with SollBesteuerung on the payment tax key
					// is fixed to ID 0 and locked. With it off, the key found by
					// SteuerschlüsselPrüfen is applied and left editable.
					if (fibuParameter.SollBesteuerung)
					{
						ucStSchl2.StSchlID = 0;
                        cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl2.Steuerschlüssel.Datev);
						ucStSchl2.Protected = true;
					}
					else
					{	
						ucStSchl2.StSchlID = aktBuchung.tmpSteuerschlüssel;
                        cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl2.Steuerschlüssel.Datev);
						ucStSchl2.Protected = false;
					}
					
					MaskeLadenPersKonto();
				}
			}
			catch (System.InvalidOperationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}
		private void SachKontoAusgewählt(object sender, EventArgs e)
		{
			try
			{
                if (aktBuchung != null && !this.isLoading && ucSachkonto.Konto != null)
				{
                    // Only a money account is accepted; anything else produces a notice, and focus
                    // stays on the field without changing the booking.
                    if (ucSachkonto.Konto.Funktion == KontoFunktion.Geldkonto)
					{
                        if (ucPersKonto.Konto != null && ucPersKonto.Konto.KontoArt == KontoArt.Kunde)
						{
							aktBuchung.KontoSoll  = ucSachkonto.Konto;
							aktBuchung.KontoHaben = ucPersKonto.Konto;
						}
                        else if (ucPersKonto.Konto != null && ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
						{
							aktBuchung.KontoHaben = ucSachkonto.Konto;
							aktBuchung.KontoSoll  = ucPersKonto.Konto;
						}
						else if (ucPersKonto.Konto == null || (ucPersKonto.Konto != null && ucPersKonto.Konto.KontoArt == KontoArt.Sachkonto))
						{
							ucPersKonto.Focus();
							return;
						}
					
						MaskeLadenSachKonto();

						aktBuchung.SteuerschlüsselPrüfen();

						if (fibuParameter.SollBesteuerung)
						{
							ucStSchl2.StSchlID = 0;
                            cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl2.Steuerschlüssel.Datev);
							ucStSchl2.Protected = true;
						}
						else
						{	
							ucStSchl2.StSchlID = aktBuchung.tmpSteuerschlüssel;
                            cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl2.Steuerschlüssel.Datev);
							ucStSchl2.Protected = false;
						}
					}
					else
					{
						FenvitoEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Wählen Sie bitte ein Geldkonto"));
						ucSachkonto.Focus();
					}
				}
			}
			catch (System.InvalidOperationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}
		/// <summary>
		/// The chosen session becomes aktSitzung even for an existing booking. For a new booking,
		/// an active session hands its current period to the booking and moves focus to the receipt
		/// date. A closed session is rejected and cleared, and an empty choice sets an error on the
		/// picker.
		/// </summary>
		private void SitzungAusgewählt1(object sender, System.EventArgs e)
		{
			this.aktSitzung = this.ucSitzung1.Sitzung;

			if (aktBuchung != null && aktBuchung.IsNew)
			{
				if (this.aktSitzung != null)
				{
					// All errors of the error provider are cleared, then the error on the tab
					// control is reset.
					errorProvider1.Clear();
					errorProvider1.SetError((Control)this.tcFormular, "");

					if (this.aktSitzung.Aktiv)
					{
						aktBuchung.AktPeriode = this.aktSitzung.AktPeriode;

						tbBelegdatum.Focus();
						return;
					}
					else
					{
						FenvitoEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Sitzung ist abgeschlossen bitte wählen Sie eine andere Sitzung"));
						ucSitzung1.Sitzung = null;
						ucSitzung1.setFocus();
						return;
					}
				}
				else
				{
					errorProvider1.SetError(ucSitzung1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie müssen eine Sitzung auswählen."));
					ucSitzung1.setFocus();
					return;
				}
			}
		}

		/// <summary>
		/// Same flow as SitzungAusgewählt1, but for the open-item tab's picker, and focus then goes
		/// to the personal account.
		/// </summary>
		private void SitzungAusgewählt2(object sender, System.EventArgs e)
		{
			this.aktSitzung = this.ucSitzung2.Sitzung;

			if (aktBuchung != null && aktBuchung.IsNew)
			{
				if (this.aktSitzung != null)
				{
					errorProvider1.Clear();
					errorProvider1.SetError((Control)this.tcFormular, "");

					if (this.aktSitzung.Aktiv)
					{
						aktBuchung.AktPeriode = this.aktSitzung.AktPeriode;

						ucPersKonto.Focus();
						return;
					}
					else
					{
						FenvitoEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Sitzung ist abgeschlossen bitte wählen Sie eine andere Sitzung"));
						ucSitzung2.Sitzung = null;
						ucSitzung2.setFocus();
						return;
					}
				}
				else
				{
					errorProvider1.SetError(ucSitzung2, WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie müssen eine Sitzung auswählen."));
					ucSitzung2.setFocus();
					return;
				}
			}
		}
        private void ProformaAusgewählt(object sender, EventArgs e)
		{
			// bezahlt is reset first, so every exit that does not set it leaves the receipt
			// unmarked. aktBeleg follows the picker even when no new booking is being edited.
			bezahlt = false;
			aktBeleg = ucProforma.Beleg;

			if (aktBuchung != null && aktBuchung.IsNew && ucPersKonto.Konto != null)
			{
				// A receipt from a different business partner is rejected by comparing the partner
				// number with the personal account number; both the picker and aktBeleg are then
				// cleared.
				if (ucProforma.Beleg != null  &&  ucProforma.Beleg.Geschäftspartner.Nummer != ucPersKonto.Konto.KontoNr)
				{
					MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte wählen Sie einen Beleg vom Geschäftspartner : '{0}' aus!", ucPersKonto.Konto.Bezeichnung));
					ucProforma.Beleg = null;
					aktBeleg = null;
					return;
				}

				if (aktBeleg == null)
					return;

				tbBeleg1.Text  = aktBeleg.BelegNummer.ToString();
				tbBeleg2.Text  = aktBeleg.BelegNummer2.ToString();
				// The booking text is built from the account kind and number, the receipt number
				// and the absolute payment amount.
				cobBuText.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Anzahlung {0}{1} / {2} / {3}", ucPersKonto.Konto.KontoArt, ucPersKonto.Konto.KontoNr, aktBeleg.BelegNummer, Math.Abs(tbZahlungsbetrag.Value));
    			dateFällig.Value = aktBeleg.FälligkeitsDatum.Date;

				// bezahlt becomes true when the payment plus what the booking reports as already
				// paid equals the proforma amount or, if that amount is 0, the gross total.
				// Otherwise the user is asked, and Yes also marks the receipt as paid. Example:
				// proforma 1000, paid 600 and payment 400 give 1000, so no question is asked.
				if (aktBeleg.ProformarechnungBetrag == 0  && aktBeleg.BruttoGesamtWert == tbZahlungsbetrag.Value+aktBuchung.BelegBezahlt(aktBeleg)
					||aktBeleg.ProformarechnungBetrag == tbZahlungsbetrag.Value + aktBuchung.BelegBezahlt(aktBeleg)
					||(aktBeleg.ProformarechnungBetrag != tbZahlungsbetrag.Value + aktBuchung.BelegBezahlt(aktBeleg)
						&& MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Zahlbetrag und Anzahlungsbetrag der Proformarechnung stimmen nicht überein.\nSoll die Proformarechnung als 'bezahlt' gekennzeichnet werden?"),
							WindowsControlLibrary.Globalization.Sprachtools.Translate("Anzahlung"), MessageBoxButtons.YesNo) == DialogResult.Yes))
				{
					bezahlt = true;
					return;
				}
				bezahlt = false;
				
			}

		}
		private void tbZahlungsbetrag_Validated(object sender, EventArgs e)
		{
			// Leaving the payment field enables posting and saving whatever its value, and then
			// reruns the open-item search.
			buOPBuchen.Enabled    = true;
			buSpeichern.Enabled   = true;
			
			// An empty field or an amount of zero, in any spelling, leaves the button disabled.
			buOhneOP.Enabled      = tbZahlungsbetrag.Text != "" && tbZahlungsbetrag.Value != 0;

			OPSuchen();

			// Discount can only be toggled when exactly one open item is selected after the
			// search.
			buSkonto.Enabled = opSuchPanel.OPListView.SelectedItems.Count == 1;

		}

		private void ucSitzung1_Validated(object sender, System.EventArgs e)
		{
			if (!editiermodus)
				return;
			// These checks run only on the standard tab with an active session, and they branch on
			// the BuchungsArt of the session's current period.
			if (this.tcFormular.SelectedTab == this.tabStandard && ucSitzung1.Sitzung != null && ucSitzung1.Sitzung.Aktiv)
			{
				try
				{
					switch (this.ucSitzung1.Sitzung.AktPeriode.BuchungsArt)
					{
						// For a finally closed period, both session pickers and the booking's
						// period are cleared, so neither tab keeps that session.
						case BuchungsArt.KeineBuchungMehr:
							FenvitoEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Buchungsperiode ist endgültig abgeschlossen bitte wählen Sie eine andere Sitzung!"));

							ucSitzung1.Sitzung		= null;
							ucSitzung2.Sitzung		= null;
							aktBuchung.AktPeriode   = null;
							ucSitzung1.setFocus();
							break;
						// A period closed for VAT only produces a notice, and the session stays
						// selected.
						case BuchungsArt.KeineUStBuchungMehr:
							FenvitoEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Buchungsperiode darf nicht bebucht werden bitte führen Sie einen vorläufigen Jahreswechsel durch!"));
							break;
						case BuchungsArt.Normal:
							// A locked normal period can be unlocked after confirmation, and the
							// period is then assigned back to the session's AktPeriode. An
							// unlocked normal period produces the notice about tax-relevant
							// amounts instead.
							if (this.ucSitzung1.Sitzung.AktPeriode.Gesperrt)
							{
								if (MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie öffnen eine abgeschlossene Periode.\nBitte beachten Sie dass Sie ggf. eine berichtigte USt. Anmeldung nachreichen müssen.\n\nMöchten Sie die Periode entsperren?"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
								{
									this.ucSitzung1.Sitzung.AktPeriode.PeriodeEntsperren();
									this.ucSitzung1.Sitzung.AktPeriode = this.ucSitzung1.Sitzung.AktPeriode;
								}
							}
							else
							{
								FenvitoEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Nur nicht steuerrelevante Beträge dürfen gebucht werden!\nWenn Sie bereits eine UStVA abgegeben haben müssen Sie eine 'Berichtigte Anmeldung' nachreichen!"));
							}
							break;
					}
					dateBeleg.Focus();
				}
				catch (Exception ex)
				{
					FenvitoEvents.Notification(ex);
					ucSitzung1.setFocus();
				}
			}
		}

		private void tbSkonto_Validating(object sender, CancelEventArgs e)
		{
			// Nothing happens without a current open item.
			if (aktOP == null)
				return;

			// The discount is written to the open item and saved only when exactly one item is
			// selected. The remainder is recalculated whenever an item is current, so skonto keeps
			// its previous value if the selection is different.
			if (opSuchPanel.OPListView.SelectedItems.Count == 1)
			{
				// The open item enters edit mode before SkontoAbzug is changed and leaves it after
				// Save.
				aktOP.QueryEditmode();

				skonto = tbSkonto.Value;
				aktOP.SkontoAbzug = skonto;

				aktOP.Save();
				aktOP.LeaveEditmode();
			}

			RestbetragAusrechnen();
		}
		private void tbBetrag_Validated(object sender, EventArgs e)
		{
			// The tax is only recomputed once both accounts are on the booking.
			if (editiermodus && aktBuchung != null && aktBuchung.IsNew
				&& aktBuchung.KontoHaben != null && aktBuchung.KontoSoll != null)
			{
				tbSteuer.Value  = aktBuchung.SteuernErmitteln(tbBetrag.Value);
			}
		}

		private void ucStSchl1_Validating(object sender, CancelEventArgs e)
		{
			// The check is skipped during loading or when there is no booking. Missing accounts
			// produce a notice, and e.Cancel is never set, so focus can leave the field in every
			// case.
			if (aktBuchung == null || this.isLoading)
				return;

			if (ucKontoHaben.Konto == null || ucKontoSoll.Konto == null)
			{
				FenvitoEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Geben Sie bitte Konten ein!"));
				return;
			}
			try
			{
				// An empty tax key is treated as key ID 0.
				if (ucStSchl1.Steuerschlüssel == null)
					ucStSchl1.StSchlID = 0;

				// Both accounts are rebuilt through KontoFactory from the number and kind shown in
				// the fields before the tax check runs.
				aktBuchung.KontoHaben = KontoFactory.CreateKonto(user, ucKontoHaben.Konto.KontoNr, ucKontoHaben.Konto.KontoArt);
				aktBuchung.KontoSoll  = KontoFactory.CreateKonto(user, ucKontoSoll.Konto.KontoNr, ucKontoSoll.Konto.KontoArt);

				aktBuchung.SteuerschlüsselPrüfen();

				// On the carry-forward path the key is only reset to ID 0, and AktStSchl is not
				// set.
				if (herkunftBuchung == Herkunft.Vortragsbuchung)
					ucStSchl1.StSchlID = 0;
				else
				{	
					ucStSchl1.Schlüsselart = aktBuchung.tmpSteuerschlüsselArt;
				
					// If the check yields the null key while the user chose another key, an
					// exception is thrown. The catch turns it into a notice and resets the control
					// to the key found by the check.
					if (aktBuchung.tmpSteuerschlüsselArt == SchlüsselArt.NullSchlüssel && ucStSchl1.Steuerschlüssel.Schlüsselart != SchlüsselArt.NullSchlüssel)
					{
						throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bei dieser Kontenkonstellation ist keine Steuerautomatik möglich."));
					}

					aktBuchung.AktStSchl = ucStSchl1.Steuerschlüssel;
						
					errorProvider1.Clear();
					errorProvider1.SetError(ucStSchl1, "");
				}
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex);
				ucStSchl1.Schlüsselart = aktBuchung.tmpSteuerschlüsselArt;
				ucStSchl1.StSchlID     = aktBuchung.tmpSteuerschlüssel;
			}
		}

		private void ucStSchl2_Validating(object sender, CancelEventArgs e)
		{
		}
		private void dateBeleg_Validated(object sender, EventArgs e)
		{
			// For a new booking, OffenePosten.Skontoabzug is called with the new receipt date and
			// the personal account. If an open item is current, the selection handler is then
			// rerun with null arguments.
			if (aktBuchung != null && aktBuchung.IsNew && !isLoading)
			{
				OffenePosten.Skontoabzug(dateBeleg.FenvitoValue, ucPersKonto.Konto);
				
				if (aktOP != null)
				    OPListView_SelectedIndexChanged(null, null);
			}
			
		}

		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			// The close button is handled before the base class sees the click. Every other button
			// goes to the base handler first and then to the form's own actions.
			if (e.Button == buBeenden)
			{
				Close();
				return;
			}
			
			base.OnToolbarButtonClick (e);
						
			if (e.Button == buAufteilen)
				Aufteilen();
			else
				if (e.Button == buValuta)
					ValutaBuchen();
				else
					if (e.Button == buOhneOP)
						ZahlungOhneOP();
					else
						if (e.Button == buSkonto)
							SkontoEinAus();

		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData)
			{
				// F5 and F8 are consumed even when their button is disabled, so they never reach
				// the base handling. F9 and F12 run their action without checking any button.
				case Keys.F5:
					if (buValuta.Enabled)
					{
						ValutaBuchen();
						return true;
					}
					return true;
				case Keys.F8:
					if (buAufteilen.Enabled)
					{
						Aufteilen();
						return true;
					}
					return true;
				case Keys.F9:
					ZahlungOhneOP();
					return true;
				case Keys.F10:
					// F10 switches between the standard and open-item tabs, and does nothing on
					// the carry-forward path.
					if (herkunftBuchung == Herkunft.Vortragsbuchung)
						return true;
					if (this.tcFormular.SelectedTab == this.tabStandard)
					{
						tcFormular.SelectedTab = tabOP;
					}
					else
					{
						tcFormular.SelectedTab = tabStandard;
					}
					return true;
				case Keys.F12:
					SkontoEinAus();
					return true;
			}
	
			// All other keys go to the base form.
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// Setzt den Focus
		/// </summary>
		public void FocusSetzen()
		{
			if (this.tcFormular.SelectedTab == this.tabStandard)
			{
				// Because && binds tighter than ||, this reads as: no session and SitzungSuchen
				// succeeds, or a session already exists.
				if (aktSitzung == null && ucSitzung1.SitzungSuchen() || aktSitzung != null)
				{
					if (aktSitzung != null && aktBuchung != null)
					{
						tbBelegdatum.Focus(); 
						return;
					}
					if (aktSitzung == null && aktBuchung != null)
					{
						ucSitzung1.Focus();
						return;
					}

					// This is reached only when there is no booking; editing mode is then switched
					// off.
					Editiermodus(false);
				}
				else
					ucSitzung1.Focus();
			}
            else
            {
                // If the session check passes, focus goes to the personal account when a booking
                // exists and to the session picker otherwise. Editiermodus(false) at the end is
                // therefore reached only when the check fails and no booking exists.
                if (aktSitzung == null && ucSitzung2.SitzungSuchen() || aktSitzung != null)
                {
                    if (aktSitzung != null && aktBuchung != null)
                    {
                        ucPersKonto.Focus();
                        return;
                    }
                    ucSitzung2.Focus();
                    return;
                }
                if (aktSitzung == null && aktBuchung != null)
                {
                    ucSitzung2.Focus();
                    return;
                }
                Editiermodus(false);
            }
		}


		private void StandardbuchungDialog1_Load(object sender, EventArgs e)
		{
            // originalHeight must be captured before the first toggle; otherwise a collapsed
            // height could be stored as the full height.
            this.originalHeight = this.opSuchPanel.Height;

            // The first toggle flips extended from its starting value and sets the panel height
            // and button image to match.
            this.buErweiternOP_Click(null, null);
		}

		#region Vom Windows Form Designer generierter Code

		protected override void Dispose( bool disposing )
		{
			// The designer's component container is released only when managed resources are
			// disposed; the base form then disposes in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
