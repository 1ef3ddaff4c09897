/*
 * Edits a booking between two accounts on two tabs: a standard tab and an open-item (OP) tab where
 * a payment is matched against selected open items. Neu resets the form and prepares the active
 * tab, and both preparations load the booking aktBuchung into the controls. Speichern accepts only
 * new bookings and hands over to BuchenPrüfen. BuchenPrüfen validates the entry and may move a
 * standard booking onto the OP tab, then asks for confirmation and calls Verbuchen or
 * KostenstellenBuchen. isLoading is set to true while account values are copied into controls and
 * reset afterwards.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using BelegeModul;
using FiBuModul;
using WindowsControlLibrary.Globalization;

namespace BuchungModul
{
	/// <summary>
	/// Buchungs-Formular für zwei Konten.
	/// </summary>
	public partial class BuchungFormular : ZephirBaseForm
	{
		#region Buchungsmaske Laden

		/// <summary>
		/// Fills the standard tab from aktBuchung, or empties the whole tab control when there is
		/// no booking. isLoading is reset both after success and after an error.
		/// </summary>
		protected override void MaskenLaden()
		{
			isLoading = true;
			try
			{
				errorProvider1.SetError(tcFormular, "");
				if (aktBuchung != null)
				{
					ucSitzung1.SitzungID = aktBuchung.SitzungID;
					ucKontoSoll.Konto = aktBuchung.KontoSoll;
					ucKontoHaben.Konto = aktBuchung.KontoHaben;
					cbPeriodischbuchen.Checked = aktBuchung.PeriodischVerbuchen;
					cobBuchText.Text = aktBuchung.BuchungText.ToString();
					tbBetrag.Value = aktBuchung.Betrag;
					tbBelegNr1.Text = aktBuchung.Belegnummer1.ToString();
					tbBelegNr2.Text = aktBuchung.Belegnummer2.ToString();
					// Only the first entry of SteuerBetrag is shown.
					tbSteuer.Value = aktBuchung.SteuerBetrag[0];
					tbBelegdatum.Value = aktBuchung.Belegdatum;
					ucStSchl1.StSchlID = aktBuchung.AktStSchl.ID;
					tbBearbeiter.Text = aktBuchung.Bearbeiter;
					// The account detail panels are filled only after the account controls have
					// been assigned. The OP tab is then emptied, because this loads a standard
					// booking.
					MaskeLadenKontoHaben();
					MaskeLadenKontoSoll();
					LeereMaskeLaden(tabOP);
				}
				else
				{
					LeereMaskeLaden(tcFormular);
				}
				isLoading = false;
			}
			catch (Exception e)
			{
				// Errors are reported, not rethrown, so a failed load can leave some fields filled
				// and others not.
				ZephirEvents.Notification(e);
				isLoading = false;
			}
		}

		#endregion

		#region OP-Daten laden

		/// <summary>
		/// Rebuilds aktBuchung.OPs from the selection in the OP list and computes the discount
		/// skonto and the open amount opBetrag. In the single-selection path, this.aktOP is the
		/// field and aktOP the parameter; the shown caller passes the field itself.
		/// </summary>
		private void MaskenLaden(OffenePosten aktOP)
		{
			skonto = 0;
			opBetrag = 0;
			// Payment type index 0 gives the prefix "Zahlung " and any other index gives
			// "Gutschrift ".
			string buchText = cobZahlungsart.SelectedIndex == 0 ? "Zahlung " : "Gutschrift ";
			// The list is cleared first, so selecting again does not add IDs twice.
			aktBuchung.OPs.Clear();
			if (opSuchPanel.OPListView.SelectedItems.Count == 1)
			{
				aktBuchung.OPs.Add(this.aktOP.ID);
				tbBeleg1.Text = aktOP.BelegNr1;
				tbBeleg2.Text = aktOP.BelegNr2;
				// The text combines prefix, account number, invoice reference and the payment
				// amount through Math.Abs, so a payment of -250 appears as 250.
				cobBuText.Text = Sprachtools.Translate("{0}{1}/RNr. {2}/ZB {3}", new object[] {buchText, aktOP.KontoNr, aktOP.BelegnummerFürVerwendungszweck, Math.Abs(tbZahlungsbetrag.Value)});
				dateFällig.ZephirValue = aktOP.DatumOhneSkonto;
				// Items flagged ZVSammel or ZVEinzel keep their stored SkontoAbzug. Any other item
				// gets its discount worked out again from the document date, and it is saved.
				if (!aktOP.ZVSammel && !aktOP.ZVEinzel)
				{
					aktOP.QueryEditmode();
					// Discount tiers: a document date on or before DatumMitSkonto1 gets
					// SkontoBetrag1, otherwise one on or before DatumMitSkonto2 gets
					// SkontoBetrag2, and a later date gets none. Example: tier dates on the 10th
					// and 20th and a document dated the 15th give SkontoBetrag2.
					if (dateBeleg.Value <= this.aktOP.DatumMitSkonto1)
					{
						skonto = aktOP.SkontoBetrag1;
					}
					else if (dateBeleg.Value <= this.aktOP.DatumMitSkonto2)
					{
						skonto = aktOP.SkontoBetrag2;
					}
					else 
						skonto = 0;
					// The discount is written back between QueryEditmode and LeaveEditmode, with
					// Save before leaving.
					aktOP.SkontoAbzug = skonto;
					aktOP.Save();
					aktOP.LeaveEditmode();
				}
				else
				{
					skonto = aktOP.SkontoAbzug;
				}
				opBetrag = aktOP.Restbetrag;
				tbSkonto.Value = Math.Abs(skonto);
			}
			else
			{
				// Several selected items, or none, land here: the single-item info group is
				// cleared and the text lists every item's reference.
				LeereMaskeLaden(gbOPInfo);
				cobBuText.Text = buchText + aktOP.KontoNr;
				foreach (ListViewItem olvi in opSuchPanel.OPListView.SelectedItems)
				{
					// Each list item's Tag holds the OP ID as Int32. Every item is loaded fresh
					// into the field tmpOP.
					tmpOP = new OffenePosten(user, (Int32)olvi.Tag);
					aktBuchung.OPs.Add(tmpOP.ID);
					// opBetrag sums the remainders of all selected items.
					opBetrag += tmpOP.Restbetrag;
					if (!tmpOP.ZVSammel && !tmpOP.ZVEinzel)
					{
						tmpOP.QueryEditmode();
						if (dateBeleg.Value <= tmpOP.DatumMitSkonto1)
						{
							// The discount takes the sign of the item's remainder. Example:
							// remainder +100 with discount 2 and remainder -50 with discount 1
							// give skonto = 2 - 1 = 1.
							skonto = tmpOP.Restbetrag < 0 ? skonto - tmpOP.SkontoBetrag1 : skonto + tmpOP.SkontoBetrag1;
							tmpOP.SkontoAbzug = tmpOP.SkontoBetrag1;
						}
						else if (dateBeleg.Value <= tmpOP.DatumMitSkonto2)
						{
							skonto = tmpOP.Restbetrag < 0 ? skonto - tmpOP.SkontoBetrag2 : skonto + tmpOP.SkontoBetrag2;
							tmpOP.SkontoAbzug = tmpOP.SkontoBetrag2;
						}
						else
						{
							tmpOP.SkontoAbzug = 0;
						}
						tmpOP.Save();
						tmpOP.LeaveEditmode();
					}
					else
					{
						// Items whose discount is locked add their stored discount under the same
						// sign rule.
						skonto = tmpOP.Restbetrag < 0 ? skonto - tmpOP.SkontoAbzug : skonto + tmpOP.SkontoAbzug;
					}
					// One reference is appended per item, so the text grows as "/RNr.x/RNr.y".
					cobBuText.Text = Sprachtools.Translate("{0}/RNr.{1}", new object[] {cobBuText.Text, tmpOP.BelegnummerFürVerwendungszweck});
				}
				tbBeleg1.Text = "";
				tbBeleg2.Text = "";
				cobBuText.Text = Sprachtools.Translate("{0}/ZB {1}", new object[] {cobBuText.Text, Math.Abs(tbZahlungsbetrag.Value)});
				// Here the signed total is shown; the single-item path shows Math.Abs of the
				// discount.
				tbSkonto.Value = skonto;
			}
			// Both paths end by recalculating the remaining amount from the new opBetrag and
			// skonto.
			RestbetragAusrechnen();
		}

		/// <summary>
		/// Copies the debit account's type and its turnover, balance and carry-forward for the
		/// previous and current year into the panel. isLoading is set even when no account exists.
		/// </summary>
		private void MaskeLadenKontoSoll()
		{
			isLoading = true;
			if (aktBuchung.KontoSoll != null)
			{
				errorProvider1.SetError(ucKontoSoll, "");
				tbAnzeigeKontoSoll.Text = aktBuchung.KontoSoll.KontoNr.ToString();
				tbKontoSollBezeichnung.Text = aktBuchung.KontoSoll.Bezeichnung.ToString();
				tbSoKontoArt.Text = aktBuchung.KontoSoll.KontoArt.ToString();
				tbSoVorjHaben.Value = aktBuchung.KontoSoll.UmsatzHabenVorJahr;
				tbSoVorjSoll.Value = aktBuchung.KontoSoll.UmsatzSollVorJahr;
				tbSoVorjSald.Betrag = aktBuchung.KontoSoll.SaldoVorJahr;
				tbSoVorjVortrag.Betrag = aktBuchung.KontoSoll.VortragVorJahr;
				tbSoAktJHaben.Value = aktBuchung.KontoSoll.UmsatzHabenJahr;
				tbSoAktJSoll.Value = aktBuchung.KontoSoll.UmsatzSollJahr;
				tbSoAktJSaldo.Betrag = aktBuchung.KontoSoll.SaldoAktuell;
				tbSoAktJVortrag.Betrag = aktBuchung.KontoSoll.Vortrag;
			}
			isLoading = false;
		}

		/// <summary>
		/// Like MaskeLadenKontoSoll for the credit account, but isLoading is only touched when an
		/// account is present.
		/// </summary>
		private void MaskeLadenKontoHaben()
		{
			if (aktBuchung.KontoHaben != null)
			{
				isLoading = true;
				errorProvider1.SetError(ucKontoHaben, "");
				tbAnzeigeKontoHaben.Text = aktBuchung.KontoHaben.KontoNr.ToString();
				tbKontoHabenBezeichnung.Text = aktBuchung.KontoHaben.Bezeichnung;
				tbHaKontoArt.Text = aktBuchung.KontoHaben.KontoArt.ToString();
				tbHaVorjHaben.Value = aktBuchung.KontoHaben.UmsatzHabenVorJahr;
				tbHaVorjSoll.Value = aktBuchung.KontoHaben.UmsatzSollVorJahr;
				tbHaVorjSaldo.Betrag = aktBuchung.KontoHaben.SaldoVorJahr;
				tbHaVorjVortrag.Betrag = aktBuchung.KontoHaben.VortragVorJahr;
				tbHaAktJHaben.Value = aktBuchung.KontoHaben.UmsatzHabenJahr;
				tbHaAktJSoll.Value = aktBuchung.KontoHaben.UmsatzSollJahr;
				tbHaAktJSaldo.Betrag = aktBuchung.KontoHaben.SaldoAktuell;
				tbHaAktJVortrag.Betrag = aktBuchung.KontoHaben.Vortrag;
				isLoading = false;
			}
		}

		/// <summary>
		/// Reads the account from the personal-account control rather than from aktBuchung, and
		/// shows KontoArt.Bezeichnung instead of KontoArt.ToString().
		/// </summary>
		private void MaskeLadenPersKonto()
		{
			if (ucPersKonto.Konto != null)
			{
				isLoading = true;
				errorProvider1.SetError(ucPersKonto, "");
				tbPersKontoArt.Text = ucPersKonto.Konto.KontoArt.Bezeichnung;
				tbAnzeigePersKonto.Text = ucPersKonto.Konto.KontoNr.ToString();
				tbPersKontoBezeichnung.Text = ucPersKonto.Konto.Bezeichnung;
				tbPHabenVorj.Value = ucPersKonto.Konto.UmsatzHabenVorJahr;
				tbPSollVorj.Value = ucPersKonto.Konto.UmsatzSollVorJahr;
				tbPSaldoVorj.Betrag = ucPersKonto.Konto.SaldoVorJahr;
				tbPVortragVorj.Betrag = ucPersKonto.Konto.VortragVorJahr;
				tbPHaben.Value = ucPersKonto.Konto.UmsatzHabenJahr;
				tbPSoll.Value = ucPersKonto.Konto.UmsatzSollJahr;
				tbPSaldo.Betrag = ucPersKonto.Konto.SaldoAktuell;
				tbPVortrag.Betrag = ucPersKonto.Konto.Vortrag;
			}
			isLoading = false;
		}

		/// <summary>
		/// Same as MaskeLadenPersKonto, for the general-ledger control used on the OP tab.
		/// </summary>
		private void MaskeLadenSachKonto()
		{
			if (ucSachkonto.Konto != null)
			{
				isLoading = true;
				errorProvider1.SetError(ucSachkonto, "");
				tbSachKontoArt.Text = ucSachkonto.Konto.KontoArt.Bezeichnung;
				tbAnzeigeSachKonto.Text = ucSachkonto.Konto.KontoNr.ToString();
				tbSachKontoBezeichnung.Text = ucSachkonto.Konto.Bezeichnung;
				tbSHabenVorj.Value = ucSachkonto.Konto.UmsatzHabenVorJahr;
				tbSSollVorj.Value = ucSachkonto.Konto.UmsatzSollVorJahr;
				tbSSaldoVorj.Betrag = ucSachkonto.Konto.SaldoVorJahr;
				tbSVortragVorj.Betrag = ucSachkonto.Konto.VortragVorJahr;
				tbSHaben.Value = ucSachkonto.Konto.UmsatzHabenJahr;
				tbSSoll.Value = ucSachkonto.Konto.UmsatzSollJahr;
				tbSSaldo.Betrag = ucSachkonto.Konto.SaldoAktuell;
				tbSVortrag.Betrag = ucSachkonto.Konto.Vortrag;
			}
			isLoading = false;
		}

		#endregion

		#region Buttons Methoden

		/// <summary>
		/// Resets the OP dialog result and the OP selection, collapses the OP panel and prepares
		/// the active tab. Splitting and value-date buttons start disabled, and the cost-centre
		/// dialog flag is cleared.
		/// </summary>
		protected override void Neu()
		{

			try
			{
				opBuchungDialogResult = RestbetragDialogResult.None;
				KeinOPAusgewählt();
				buSpeichern.Text = Sprachtools.Translate("Buchen-F2");
				//Alle Fehler zurücksetzen            
				errorProvider1.Dispose();
				errorProvider1.SetError(tcFormular, "");
				//Collapse
				if (buErweiternOP.ImageIndex == 1)
				{
					// ImageIndex 1 marks the expanded panel; calling the click handler with null
					// sender and args toggles it closed.
					buErweiternOP_Click(null, null);
				}
				if (tcFormular.SelectedTab == tabStandard)
				{
					NeueMaskeStandard();
				}
				else
				{
					NeueMaskeOP();
				}

				UpdateButtons();
				buAufteilen.Enabled = false;
				buValuta.Enabled = false;
				kSTBuchenDialogAufgerufen = false;
			}
			catch (Exception e)
			{
				ZephirEvents.Notification(e);
			}
		}

		/// <summary>
		/// Neue Buchungsmaske erstellen
		/// </summary>
		private void NeueMaskeStandard()
		{
			try
			{
				//Alle Felder die markiert waren wieder als wichtig markieren
				FelderMarkieren(tcFormular, false);

				// Bearbeiter
				tbBearbeiter.Text = Sprachtools.Translate("{0} {1}", new object[] {user.Vorname.ToString(), user.Nachname.ToString()});

				// Felder der OP-Buchung leeren
				LeereMaskeLaden(tabOP);

				// Standardbuchungsmaske wieder in den Focus
				tabStandard.Focus();

				// Belegdatum auf Tagesdatum setzen
				if (tbBelegdatum.ZephirValue == null)
				{
					// The date is set from the database connection only when empty, so a date
					// already entered is kept.
					tbBelegdatum.Value = dbConn.GetDateTime();
				}

				// The booking is loaded after the OP tab is cleared and defaults are set, so its
				// values overwrite those defaults.
				MaskenLaden();
				Editiermodus(true);
			}
			catch (Exception e)
			{
				ZephirEvents.Notification(e);
			}
		}

		/// <summary>
		/// Neue Buchungsmaske erstellen
		/// </summary>
		private void NeueMaskeOP()
		{
			try
			{
				//Alle Felder die markiert waren wieder als wichtig markieren
				FelderMarkieren(tcFormular, false);

				// Felder der Standardbuchung leeren
				LeereMaskeLaden(tabStandard);
				Editiermodus(true);
				// The session is copied to the OP tab's session control.
				ucSitzung2.SitzungID = aktBuchung.SitzungID;
				tbBearbeiterOP.Text = Sprachtools.Translate("{0} {1}", new object[] {user.Vorname.ToString(), user.Nachname.ToString()});

				// The general-ledger account (Sachkonto) goes to ucSachkonto and the other
				// account to the personal account control.
				if (aktBuchung.KontoHaben != null && aktBuchung.KontoHaben.KontoArt == KontoArt.Sachkonto)
				{
					ucSachkonto.Konto = aktBuchung.KontoHaben;
					ucPersKonto.Konto = aktBuchung.KontoSoll;
				}
				else
				{
					ucSachkonto.Konto = aktBuchung.KontoSoll;
					ucPersKonto.Konto = aktBuchung.KontoHaben;
				}
				MaskeLadenSachKonto();
				MaskeLadenPersKonto();
				// Payment type 0 selects the "Zahlung " prefix used in MaskenLaden(OffenePosten).
				cobZahlungsart.SelectedIndex = 0;
				tbBeleg1.Text = aktBuchung.Belegnummer1.ToString();
				tbBeleg2.Text = aktBuchung.Belegnummer2.ToString();
				dateBeleg.Value = aktBuchung.Belegdatum;
				tbZahlungsbetrag.Value = aktBuchung.Betrag;
				// The Validated handler is run directly, with null sender and args, as if the
				// amount had been entered.
				tbZahlungsbetrag_Validated(null, null);
				// Discount, pro forma and due date are locked; MaskenLaden(OffenePosten) fills
				// discount and due date from the selected open items.
				tbSkonto.Protected = true;
				ucProforma.Protected = true;
				dateFällig.Protected = true;
			}
			catch (Exception e)
			{
				ZephirEvents.Notification(e);
			}
		}

		/// <summary>
		/// Does nothing while the edit button is disabled, even when called another way.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (!buBearbeiten.Enabled)
			{
				return;
			}

			try
			{
				if (aktOP != null)
				{
					if (aktOP != null && aktOP.ZVSammel)
					{
						// Items flagged ZVSammel are refused with a message.
						ZephirEvents.Notification(Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden."));
						return;
					}

					// The mask is reloaded only when edit mode could be obtained for the item.
					if (aktOP.QueryEditmode())
					{
						MaskenLaden(aktOP);
					}

					OffenePostenEditFormular dlg = new OffenePostenEditFormular(user, aktOP);
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						// After the dialog returns OK, discounts are recalculated for the personal
						// account at the document date. The item is then reloaded with the current
						// user, and its list entry and the mask are refreshed.
						OffenePosten.Skontoabzug(dateBeleg.ZephirValue, ucPersKonto.Konto);
						aktOP = new OffenePosten(Benutzerverwaltung.User.Current, aktOP.ID);
						opSuchPanel.UpdateListView(aktOP);
						MaskenLaden(aktOP);
					}

					// The button is enabled again whether or not the dialog was confirmed.
					buBearbeiten.Enabled = true;
					return;
				}
			}
			catch (System.ApplicationException e)
			{
				ZephirEvents.Notification(e);
			}
		}

		protected override void Verwerfen()
		{
			if (!buVerwerfen.Enabled)
			{
				return;
			}
			// Reject discards the pending changes to aktBuchung before the form closes.
			aktBuchung.Reject();
			this.Close();
		}

		/// <summary>
		/// Returns true without doing anything outside edit mode, and false for any booking that is
		/// not new. On the OP tab, a remaining amount other than zero blocks saving.
		/// </summary>
		protected override bool Speichern()
		{
			if (!editiermodus)
			{
				return true;
			}
			try
			{
				if (aktBuchung.IsNew)
				{
					if (tcFormular.SelectedTab == tabOP)
					{
						if (tbRestbetrag.Betrag == 0)
						{
							opBuchungDialogResult = opBuchungDialogResult == RestbetragDialogResult.None
							                        	? RestbetragDialogResult.None
							                        	: opBuchungDialogResult;
						}
						else
						{
							return false;
						}
					}
					// A successful check sets DialogResult to OK and closes the form.
					if (BuchenPrüfen())
					{
						DialogResult = DialogResult.OK;
						Close();
						return true;
					}
					return false;
				}
				else
				{
					return false;
				}
			}
			catch (Exception e)
			{
				ZephirEvents.Notification(e);
				return false;
			}
		}

		/// <summary>
		/// These actions are empty on this form.
		/// </summary>
		protected override void Löschen()
		{
		}

		protected override void Schnelldrucken()
		{
		}

		protected override void Kopieren()
		{
		}

		protected override void Drucken()
		{
		}

		/// <summary>
		/// Checks and posts the booking. Returns true only after posting, or in the open-item path
		/// when the item is blocked.
		/// </summary>
		private bool BuchenPrüfen()
		{
			// Fails at once while the save button is disabled.
			if (!buSpeichern.Enabled)
			{
				return false;
			}
			if (aktBuchung.KontoHaben == null || aktBuchung.KontoSoll == null)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Es sind nicht alle benötigten Felder richtig ausgefüllt!"));
				return false;
			}
			// A disallowed account combination can still be posted if the user agrees; the default
			// button is No. On No, focus goes to the debit account on the standard tab or to the
			// personal account on the OP tab.
			if (!KontoKonstellationPrüfen())
			{
				DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Konten-Konstellation nicht erlaubt! Trotzdem buchen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				errorProvider1.SetError(ucKontoSoll, "");
				errorProvider1.SetError(ucKontoHaben, "");
				if (result == DialogResult.No)
				{
					if (tcFormular.SelectedTab == tabStandard)
					{
						ucKontoSoll.Focus();
					}
					else
					{
						ucPersKonto.Focus();
					}
					return false;
				}
			}
			try
			{
				// On the standard tab, a booking with a cash (Geldkonto) account on one side and a
				// non-Sachkonto on the other is not posted here. It is moved onto the OP tab and
				// false is returned so the user can match open items. Example: a bank Sachkonto as
				// debit and a customer as credit.
				if ((aktBuchung.KontoHaben.KontoArt != KontoArt.Sachkonto && aktBuchung.KontoSoll.Funktion == KontoFunktion.Geldkonto
				     || aktBuchung.KontoSoll.KontoArt != KontoArt.Sachkonto && aktBuchung.KontoHaben.Funktion == KontoFunktion.Geldkonto) &&
				    tcFormular.SelectedTab == tabStandard)
				{
					IKontoInterface kHaben = aktBuchung.KontoHaben;
					IKontoInterface kSoll = aktBuchung.KontoSoll;
					tcFormular.SelectedTab = tabOP;
					tbZahlungsbetrag.Value = tbBetrag.Value;
					// The non-Sachkonto side goes to the personal-account control and the cash
					// Sachkonto to the general-ledger control. Assignments run debit first, so a
					// qualifying credit account is assigned last.
					if (kSoll != null && kSoll.KontoArt != KontoArt.Sachkonto)
					{
						ucPersKonto.Konto = kSoll;
					}
					if (kHaben != null && kHaben.KontoArt != KontoArt.Sachkonto)
					{
						ucPersKonto.Konto = kHaben;
					}
					if (kSoll != null && kSoll.KontoArt == KontoArt.Sachkonto && kSoll.Funktion == KontoFunktion.Geldkonto)
					{
						ucSachkonto.Konto = kSoll;
					}
					if (kHaben != null && kHaben.KontoArt == KontoArt.Sachkonto && kHaben.Funktion == KontoFunktion.Geldkonto)
					{
						ucSachkonto.Konto = kHaben;
					}
					if (aktBuchung.KontoHaben != null && aktBuchung.KontoSoll != null)
					{
					    // A Sachkonto debit with a Lieferant credit, or a Kunde debit with a
					    // Sachkonto credit, selects payment type 1 ("Gutschrift ").
					    if (aktBuchung.KontoSoll.KontoArt == KontoArt.Sachkonto && aktBuchung.KontoHaben.KontoArt == KontoArt.Lieferant ||
					        aktBuchung.KontoSoll.KontoArt == KontoArt.Kunde && aktBuchung.KontoHaben.KontoArt == KontoArt.Sachkonto)
					    {
					        cobZahlungsart.SelectedIndex = 1;
					    }
					    tbZahlungsbetrag.Focus();
					}
					else
					{
						ucPersKonto.Focus();
					}
					return false;
				}
				else
				{
					// Control validation covers only the selected tab.
					if (!ValidateAllControlsError(tcFormular.SelectedTab))
					{
						return false;
					}
					if (tcFormular.SelectedTab == tabStandard)
					{
						// The standard path needs an amount other than zero; otherwise an error is
						// set on tbBetrag.
						if ((((buStBuchen.Enabled == true || buSpeichern.Enabled == true) && tbBetrag.Value != 0)))
						{
							// A missing document date fails without any message.
							if (tbBelegdatum.ZephirValue == null) return false;
							// The date checks only notify: a date later than the database time, or
							// outside the session's current period month and year, does not stop
							// posting.
							if (tbBelegdatum.Value > dbConn.GetDateTime())
							{
								ZephirEvents.Notification(Sprachtools.Translate("Das Belegdatum ist größer als das Buchungsdatum!"));
							}
							else if (aktSitzung != null && 
								(tbBelegdatum.Value.Month != aktSitzung.AktPeriode.Monat || tbBelegdatum.Value.Year != aktSitzung.AktPeriode.Jahr))
									ZephirEvents.Notification( Sprachtools.Translate("Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!"));
							else
							  errorProvider1.SetError(tbBelegdatum, "");

							 if (FeldCheck())
							{
								// When cost-centre or cost-unit accounting is on and either
								// account needs a cost centre, KostenstellenBuchen posts without
								// the confirmation prompt.
								if (fibuParameter.KSTRechnung || fibuParameter.KTRRechnung)
								{
									if (ucKontoSoll.Konto.KSTRechnung || ucKontoHaben.Konto.KSTRechnung)
									{
										if (KostenstellenBuchen())
										{
											DialogResult = DialogResult.OK;
											return true;
										}
										return false;
									}
								}
								DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Buchung starten?"),
																  Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo,
																  MessageBoxIcon.Question);
								if (result == DialogResult.Yes)
								{
									if (Verbuchen())
									{
										DialogResult = DialogResult.OK;
										return true;
									}
									return false;
								}
							 	else
								{
									tbZahlungsbetrag.Focus();
									return false;
								}
							}
							return false;
						}
						errorProvider1.SetError(tbBetrag, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
						return false;
					}
					// The OP path needs a non-empty payment amount. A missing document date stops
					// it with a message, while the other date warnings do not.
					if ((buOPBuchen.Enabled || buSpeichern.Enabled) && tbZahlungsbetrag.Text != "")
					{
						if (dateBeleg.ZephirValue == null)
						{
							ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie das Belegdatum ein"));
							return false;
						}
						if (dateBeleg.Value > dbConn.GetDateTime())
						{
							ZephirEvents.Notification(Sprachtools.Translate("Das Belegdatum ist größer als das Buchungsdatum!"));
						}
						else if (aktSitzung != null && (dateBeleg.Value.Month != aktSitzung.AktPeriode.Monat || dateBeleg.Value.Year != aktSitzung.AktPeriode.Jahr))
							ZephirEvents.Notification(Sprachtools.Translate("Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!"));
						else
							errorProvider1.SetError(dateBeleg, "");
						
						if (FeldCheck())
						{
							//Verbindung zu Offenen Posten
							if (aktOP != null && aktOP.ZVSammel)
							{
								ZephirEvents.Notification(Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden."));
								// Returning true lets Speichern set DialogResult to OK and close
								// the form even though nothing was posted.
								return true;
							}

							DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Buchung starten?"),
																  Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo,
																  MessageBoxIcon.Question);
							if (result == DialogResult.Yes)
							{
								// The result of Verbuchen is passed straight through; Speichern
								// sets DialogResult when it is true.
								return Verbuchen();
							}
							// Declining the confirmation returns false, as on the standard tab.
							return false;
						}
						return false;
					}


					// Reached on the OP tab when the amount is empty or both booking buttons are
					// disabled.
					errorProvider1.SetError(tbZahlungsbetrag, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));

				}
				return false;
			}
			catch (Exception e)
			{
				// Any exception during the check is reported and counts as a failed booking.
				ZephirEvents.Notification(e);
				return false;
			}

		}


		#endregion
    }
}
