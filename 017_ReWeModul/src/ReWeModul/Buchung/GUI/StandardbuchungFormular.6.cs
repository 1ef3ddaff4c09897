/*
 * Event handlers for the booking form. They switch between the standard, tax and open-item (OP)
 * tabs, pick the session and check its period, recompute tax and withholding tax as amounts and
 * tax keys change, and store cash discounts on open items. The handlers share the form's state:
 * aktBuchung (the booking being entered), aktSitzung, aktOP and the editiermodus and isLoading
 * flags. Most handlers act only in edit mode and on a new booking. Errors are shown through
 * errorProvider1 or ZephirEvents.Notification rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;

using FiBuModul.Base;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Steuerschlüssel.Quellensteuerschlüssel;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;

using ReWeModul.Buchung.Data;
using DatabaseLibrary.Base;

namespace ReWeModul.Buchung.GUI
{
	/// <summary>
	/// Formulare um Standardbuchungen auszuführen
	/// </summary>
	public partial class StandardbuchungFormular : WindowsControlLibrary.Base.ZephirBaseForm2
	{
		#region Initialisation

		/// <summary>
		/// Handles a session chosen on the standard tab: copies it into aktSitzung and, for a new
		/// booking, takes the session's current period or rejects a closed session.
		/// </summary>
		private void SitzungAusgewählt1(object sender, EventArgs e)
        {
            try
		    {
                // Only when the session really changes for a new booking does the search panel
                // reload for it. The booking's ID is then added back to the booking list, so the
                // new entry stays visible after the reload.
                if (aktBuchung != null && aktBuchung.IsNew && !DatensatzToolkit.Vergleich(aktSitzung, ucSitzung1.Sitzung))
				{
				    ucSuchPanel.SitzungID = ucSitzung1.SitzungID;
				    ucSuchPanel.SucheBeginnen();
							
				    // inserting is true only while the new item is added, so that other handlers
				    // can tell this insertion apart from a user action.
				    inserting = true;
                    System.Windows.Forms.ListViewItem item = new ListViewItem();
				    item.Tag = aktBuchung.ID;
				    ucSuchPanel.BuchungListView.InsertNewItem(aktBuchung.ID);
				    inserting = false;
				}

                // Updated after the comparison above, because the comparison needs the previous
                // session.
                aktSitzung = ucSitzung1.Sitzung;

                if (aktBuchung != null && aktBuchung.IsNew)
                {
                    if (aktSitzung != null)
                    {
                        // An earlier "Sie müssen eine Sitzung auswählen" error is cleared once a
                        // session is present.
                        errorProvider1.Dispose();
                        errorProvider1.SetError(tcFormular, "");

                        if (aktSitzung.Aktiv)
                        {
                            // The booking takes its posting period from the active session, and
                            // input moves on to the receipt date.
                            aktBuchung.AktPeriode = aktSitzung.AktPeriode;
                            tbBelegdatum.Focus();
                        }
                        else
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Die Sitzung ist abgeschlossen. Bitte wählen Sie eine andere Sitzung."));
                           
                            // A closed session is removed again so the user has to choose another
                            // one. The booking's period stays as it was.
                            ucSitzung1.Sitzung = null;
                            ucSitzung1.setFocus();
                        }
                    }
                    else
                    {
                        errorProvider1.SetError(ucSitzung1, Sprachtools.Translate("Sie müssen eine Sitzung auswählen."));
                        ucSitzung1.setFocus();
                    }

                }
            }
            catch (Exception ex)
            {
                // Any error while switching is only reported. aktSitzung may already hold the new
                // value by then.
                ZephirEvents.Notification(ex.Message,Sprachtools.Translate("Fehler beim Auswählen von Sitzung 1"));
            }
		}

        /// <summary>
        /// Same flow as SitzungAusgewählt1 for the session field on the OP tab, except that an
        /// active session moves focus to the personal account.
        /// </summary>
        private void SitzungAusgewählt2(object sender, EventArgs e)
        {
            try
            {
                if (aktBuchung != null && aktBuchung.IsNew && !DatensatzToolkit.Vergleich(aktSitzung, ucSitzung2.Sitzung))
                {
                    ucSuchPanel.SitzungID = ucSitzung2.SitzungID;
                    ucSuchPanel.SucheBeginnen();

                    inserting = true;
                    System.Windows.Forms.ListViewItem item = new ListViewItem();
                    item.Tag = aktBuchung.ID;
                    ucSuchPanel.BuchungListView.InsertNewItem(aktBuchung.ID);
                    inserting = false;
                }

                aktSitzung = ucSitzung2.Sitzung;

                if (aktBuchung != null && aktBuchung.IsNew)
                {
                    if (aktSitzung != null)
                    {
                        errorProvider1.Dispose();
                        errorProvider1.SetError(tcFormular, "");

                        if (aktSitzung.Aktiv)
                        {
                            aktBuchung.AktPeriode = aktSitzung.AktPeriode;
                            ucPersKonto.Focus();
                        }
                        else
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Die Sitzung ist abgeschlossen. Bitte wählen Sie eine andere Sitzung."));

                            ucSitzung2.Sitzung = null;
                            ucSitzung2.setFocus();
                        }
                    }
                    else
                    {
                        errorProvider1.SetError(ucSitzung2, Sprachtools.Translate("Sie müssen eine Sitzung auswählen."));
                        ucSitzung2.setFocus();
                    }

                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex.Message, Sprachtools.Translate("Fehler beim Auswählen von Sitzung 2"));
            }
        }

        #endregion

        #region public Members

        /// <summary>
        /// The OP search panel's starting height is saved before buErweiternOP_Click runs, so that
        /// handler can work from the original height.
        /// </summary>
        private void StandardbuchungDialog1_Load(object sender, EventArgs e)
        {
            originalHeight = opSuchPanel.Height;
            buErweiternOP_Click(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Buchungshandling
    
		/// <summary>
		/// Entering the amount field for a new booking first validates every control in gbBuchung
		/// and runs FeldCheck. Only if both pass are the split and value-date checks run and the
		/// tax computed in advance.
		/// </summary>
		private void tbBetrag_Enter(object sender, EventArgs e)
		{
			if (editiermodus && aktBuchung != null && aktBuchung.IsNew)
			{
				if (!ValidateAllControlsError(gbBuchung))
					return;

				if (FeldCheck())
				{
						AufteilenPrüfen();
                        ValutaPrüfen();
						tbSteuer.Value = aktBuchung.SteuernErmitteln(tbBetrag.Value);
						buStBuchen.Enabled = true;
                        // The manual withholding trade tax button follows QStGwStManuellmöglich
                        // instead of simply being enabled.
                        buQstGwStmanuell.Enabled = QStGwStManuellmöglich;
						tsSpeichern.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Once the amount is confirmed and both debit and credit accounts are set, the tax is
		/// recomputed from the amount.
		/// </summary>
		private void tbBetrag_Validated(object sender, EventArgs e)
		{
			if (editiermodus && aktBuchung != null && aktBuchung.IsNew && aktBuchung.KontoHaben != null && aktBuchung.KontoSoll != null)
			{
				tbSteuer.Value = aktBuchung.SteuernErmitteln(tbBetrag.Value);

				// A zero amount leaves the posting and save buttons unchanged and keeps any
				// earlier error on the amount field. Withholding tax is still recomputed below.
				if (tbBetrag.Value != 0)
				{
					buStBuchen.Enabled = true;
                    buQstGwStmanuell.Enabled = QStGwStManuellmöglich;
					tsSpeichern.Enabled = true;

					errorProvider1.Dispose();
					errorProvider1.SetError(tbBetrag, "");
				}
                QuellensteuerAusrechnen(false);
			}
		}

		/// <summary>
		/// Shows the toolbar items for the selected tab: split and value date on the standard and
		/// withholding tax tabs, posting without OP and cash discount on the OP tab. In edit mode
		/// with a new booking it carries the session and receipt date over to the new tab.
		/// </summary>
		private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            errorProvider1.SetError(tcFormular, "");
            if (tcFormular.SelectedTab == tabStandard || tcFormular.SelectedTab ==tabQuellensteuer)
			{
                tsAufteilen.Visible = true;
				tsValuta.Visible	= true;
				tsOhneOP.Visible = false;
				tsSkonto.Visible = false;
            }
            else if (tcFormular.SelectedTab == tabOP)
			{
				tsAufteilen.Visible = false;
                tsValuta.Visible = false;
                tsOhneOP.Visible = true;
                tsSkonto.Visible = true;
			}

			// Outside edit mode only the visibility above changes. Nothing is copied between tabs.
			if (!editiermodus)
                return;

			if (aktBuchung != null && aktBuchung.IsNew)
			{
				try
				{
                    if (tcFormular.SelectedTab == tabStandard)
					{
					    ucSitzung1.Sitzung		= aktSitzung;
						tbBearbeiter.Text     = Sprachtools.Translate("{0} {1}", user.Vorname, user.Nachname);
						tbBelegdatum.ZephirValue  = dateBeleg.ZephirValue;
						tbBelegdatum.Focus();
					}
					else if (tcFormular.SelectedTab == tabOP)
					{
						ucSitzung2.Sitzung		= aktSitzung;
						tbBearbeiterOP.Text = Sprachtools.Translate("{0} {1}", user.Vorname, user.Nachname);

						// The OP tab starts from empty input, OP info, personal account and cash
						// account groups. The receipt date is copied after gbEingabe is cleared so
						// that clearing does not wipe it.
						LeereMaskeLaden(gbEingabe, false, true);
						dateBeleg.ZephirValue = tbBelegdatum.ZephirValue;
						LeereMaskeLaden(gbOPInfo, false, true);
						LeereMaskeLaden(gbPersKonto, false, true);
						LeereMaskeLaden(gbSachkonto, false, true);

						// The first payment method is preselected. Any error while carrying values
						// over is silently ignored by the empty catch below.
						cobZahlungsart.SelectedIndex = 0;
					
						ucPersKonto.Focus();
					}
                    else if (tcFormular.SelectedTab == tabQuellensteuer)
                    {
                        dateBeleg.ZephirValue = tbBelegdatum.ZephirValue;
                    }
                
				}
				catch{}
			}
			else
			{
			    // Without a new booking, for example when an existing one is shown, all four
			    // tab-specific toolbar items are hidden, whichever tab is selected.
			    tsAufteilen.Visible = false;
			    tsValuta.Visible = false;
			    tsOhneOP.Visible = false;
			    tsSkonto.Visible = false;
			}
		}

		/// <summary>
		/// While the rate field is editable, each change stores the current value in Tag, so the
		/// last value typed stays available.
		/// </summary>
		private void tbKurs_TextChanged(object sender, System.EventArgs e)
		{
			if (editiermodus && !tbKurs.Protected)
				tbKurs.Tag = tbKurs.Value;
		}

		#region OPs
		private void tbKursOP_TextChanged(object sender, System.EventArgs e)
		{
			if (editiermodus && !tbKursOP.Protected)
				tbKursOP.Tag = tbKursOP.Value;
		}

		/// <summary>
		/// On leaving a non-empty, editable OP rate field, the rate saved in Tag is written to the
		/// booking. The OP list selection handler then runs again so that amounts based on the new
		/// rate are refreshed.
		/// </summary>
		private void tbKursOP_Validated(object sender, System.EventArgs e)
		{
			if (!String.IsNullOrEmpty(tbKursOP.Text) && editiermodus && !tbKursOP.Protected)
			{
				aktBuchung.Kurs = Convert.ToDecimal(tbKursOP.Tag);
				OPListView_SelectedIndexChanged(sender, e);
			}
		}

		#endregion OPs


		#region Quellensteuer
        /// <summary>
        /// Any change to the withholding tax profit field recomputes withholding tax without
        /// resetting it.
        /// </summary>
        private void ucQStGewinn_Validating(object sender, CancelEventArgs e)
        {
            if (editiermodus)
                QuellensteuerAusrechnen(false);
        }

        private void ucQStMwSt_Validating(object sender, CancelEventArgs e)
        {
            if (editiermodus)
                QuellensteuerAusrechnen(false);
        }
        
		/// <summary>
		/// If a withholding trade tax key is chosen while a manual location is already set on the
		/// booking, the user is warned. The manual location, account and rate (set to 0) are then
		/// cleared before the tax is recomputed, so the key and the manual values are never used
		/// together.
		/// </summary>
		private void ucQStGwSt_Validating(object sender, CancelEventArgs e)
		{
			if (editiermodus)
			{
                if (ucQStGwSt.QuellenSteuerschlüssel != null && aktBuchung.Ort != null)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Die Quellensteuer GwSt wurde bereits manuell vergeben. Die Einstellungen werden zurückgesetzt."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    aktBuchung.Ort = null;
                    aktBuchung.QStGwStManuellKonto = null;
                    aktBuchung.QStGwStSteuersatz = 0.0M;
                }
				QuellensteuerAusrechnen(false);
                buQstGwStmanuell.Enabled = QStGwStManuellmöglich;
            }
		}
		#endregion Quellensteuer
		#endregion Buchungshandling

		#region Eingabevalidierung
		#region Buchung
		/// <summary>
		/// On leaving the session field on the standard or tax tab, checks the posting mode of the
		/// active session's current period. Depending on that mode it refuses the session, warns,
		/// or offers to unlock the period.
		/// </summary>
		private void ucSitzung1_Validated(object sender, System.EventArgs e)
		{
            if (!editiermodus)
				return;

			if (tcFormular.SelectedTab == tabStandard || tcFormular.SelectedTab == tabQuellensteuer)
			{
				if (ucSitzung1.Sitzung != null && ucSitzung1.Sitzung.Aktiv)
				{
					try
					{
					    switch (ucSitzung1.Sitzung.AktPeriode.BuchungsArt)
					    {
					        case FiBuModul.Buchungsperiode.BuchungsArt.BuchenEgalWann:
					            // A period that is closed for good may be booked only if the FiBu
					            // parameter allows it. Otherwise both session fields and the
					            // booking's period are cleared.
					            if (!FiBuModul.FiBuEinrichtung.FiBuParameter.BuchenEgalWannMöglich)
					            {
					                ZephirEvents.Notification(Sprachtools.Translate("Die Buchungsperiode ist endgültig abgeschlossen. Bitte wählen Sie eine andere Sitzung."));

					                ucSitzung1.Sitzung = null;
					                ucSitzung2.Sitzung = null;
					                aktBuchung.AktPeriode = null;
					                ucSitzung1.setFocus();
					            }
					            break;
					        // This mode only shows a message. The session is kept and focus moves
					        // on to the receipt date.
					        case FiBuModul.Buchungsperiode.BuchungsArt.VorlaeufigerJahreswechsel:
					            ZephirEvents.Notification(Sprachtools.Translate("Die Buchungsperiode darf nicht bebucht werden. Bitte führen Sie einen vorläufigen Jahreswechsel durch!"));
					            break;
					        case FiBuModul.Buchungsperiode.BuchungsArt.Monatsbuchungsperiode:
					            if (ucSitzung1.Sitzung.AktPeriode.Gesperrt)
					            {
					                // For a locked monthly period, answering Yes unlocks it and
					                // writes the period back through the session's AktPeriode
					                // property. Answering No keeps the session as it is.
					                if (MessageBox.Show(this, Sprachtools.Translate("Sie öffnen eine abgeschlossene Periode.\nBitte beachten Sie dass Sie ggf. eine berichtigte USt. Anmeldung nachreichen müssen.\n\nMöchten Sie die Periode entsperren?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					                {
					                    ucSitzung1.Sitzung.AktPeriode.PeriodeEntsperren();
					                    ucSitzung1.Sitzung.AktPeriode = ucSitzung1.Sitzung.AktPeriode;
					                }
					            }
					            else
					            {
					                // An unlocked monthly period only gets a reminder about a
					                // corrected advance VAT return.
					                ZephirEvents.Notification(Sprachtools.Translate("Wenn Sie bereits eine UStVA abgegeben haben müssen Sie eine berichtigte Anmeldung nachreichen!"));
					            }

					            break;
					    }

					    dateBeleg.Focus();
					}
					catch (Exception exp)
					{
						// If the period cannot be read or unlocked, the error is shown and focus
						// returns to the session field.
						ZephirEvents.Notification(exp);
						ucSitzung1.setFocus();
					}
				}
			}
		}
		#endregion Buchung

		#region Steuerschlüssel/Quellensteuerschlüssel 
		/// <summary>
		/// Sets the DATEV key from the chosen tax key. Because &amp;&amp; binds tighter than ||, an
		/// automatic account on either the debit or the credit side forces DATEV key 0, as does a
		/// missing tax key.
		/// </summary>
		private void ucStSchl1_Auswahlgeändert(object sender, System.EventArgs e)
		{
			if (editiermodus)
			{
			    if (aktBuchung.KontoSoll != null && aktBuchung.KontoSoll.Automatikkonto || aktBuchung.KontoHaben != null && aktBuchung.KontoHaben.Automatikkonto)
			        cobDatevSchlüssel.SetSelectedValueDBKey(0);
			    else
				    cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl1.Steuerschlüssel != null ? ucStSchl1.Steuerschlüssel.DatevID : 0);
            }
		}

		/// <summary>
		/// Does nothing while a booking is loading or when no booking exists, and only shows a
		/// notice while either account is missing.
		/// </summary>
		private void ucStSchl1_Validating(object sender, CancelEventArgs e)
		{
            if (aktBuchung == null || isLoading)
                return;

			if (ucKontoHaben.Konto == null || ucKontoSoll.Konto == null)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie Konten ein!"));
				return;
			}
					
			try
			{
                // An empty tax key falls back to the null key, so the checks below always have a
                // key to compare.
                if (ucStSchl1.Steuerschlüssel == null)
                    ucStSchl1.StSchlID = Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.NullSchlüsselNummer).ID;

			    // The old key's ID (0 for none) is kept so that withholding tax is reset only when
			    // the key really changes.
			    int aktSchlüsselAlt = aktBuchung.AktStSchl != null ? aktBuchung.AktStSchl.ID : 0;

                // Accounts are rebuilt from the account controls: general ledger accounts by ID,
                // all other account types by account number.
                if (ucKontoHaben.Konto.KontoArt == KontoArt.Sachkonto)
			        aktBuchung.KontoHaben = KontoFactory.CreateKonto(user, ucKontoHaben.Konto.ID, ucKontoHaben.Konto.KontoArt);
			    else
			        aktBuchung.KontoHaben = KontoFactory.CreateKonto(user, ucKontoHaben.Konto.KontoNr, ucKontoHaben.Konto.KontoArt);

			    if (ucKontoSoll.Konto.KontoArt == KontoArt.Sachkonto)
			        aktBuchung.KontoSoll = KontoFactory.CreateKonto(user, ucKontoSoll.Konto.ID, ucKontoSoll.Konto.KontoArt);
			    else
			        aktBuchung.KontoSoll = KontoFactory.CreateKonto(user, ucKontoSoll.Konto.KontoNr, ucKontoSoll.Konto.KontoArt);

                // SteuerschlüsselPrüfen decides the allowed key type and returns it in
                // tmpSteuerschlüsselArt.
                aktBuchung.SteuerschlüsselPrüfen();

                // Minimum wage bookings always get the null key and skip the checks and
                // withholding tax update below.
                if (herkunftBuchung == Herkunft.Mindestlohn)
                    ucStSchl1.StSchlID = Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.NullSchlüsselNummer).ID; //Null-Schlüssel notwendig
                else
                {
                    ucStSchl1.Schlüsselart = aktBuchung.tmpSteuerschlüsselArt;
                    // If the accounts allow only the null key type, any other chosen key ends in
                    // the catch block.
                    if (aktBuchung.tmpSteuerschlüsselArt == SchlüsselArt.NullSchlüssel && ucStSchl1.Steuerschlüssel.Schlüsselart != SchlüsselArt.NullSchlüssel)
                        throw new ApplicationException(Sprachtools.Translate("Bei dieser Kontenkonstellation ist keine Steuerautomatik möglich."));
                    aktBuchung.AktStSchl = ucStSchl1.Steuerschlüssel;

                    int aktSchlüsselNeu = aktBuchung.AktStSchl != null ? aktBuchung.AktStSchl.ID : 0;

                    // Example: changing from key 0 (none) to a real key sets withholding tax to
                    // its manual default and recomputes it with a reset. Keeping the same key
                    // leaves manual values alone.
                    if (aktSchlüsselAlt != aktSchlüsselNeu)
                    {
                        QuellensteuerManuellSetzen();
                        QuellensteuerAusrechnen(true);
                    }

                    errorProvider1.Dispose();
                    errorProvider1.SetError(ucStSchl1, "");
                }
			}
			catch(Exception exp)
			{
				// On failure the control is set back to the key type and key saved in the
				// booking's temporary fields.
				ZephirEvents.Notification(exp);
				ucStSchl1.Schlüsselart = aktBuchung.tmpSteuerschlüsselArt;
				ucStSchl1.StSchlID = aktBuchung.tmpSteuerschlüssel;
			}
		}

		#endregion Steuerschlüssel/Quellensteuerschlüssel 

		#region OP
		/// <summary>
		/// Entering the payment amount of a new OP booking marks a missing personal or cash account
		/// and stops there. Entry into the field is not blocked.
		/// </summary>
		private void tbZahlungsbetrag_Enter(object sender, EventArgs e)
		{
            if (editiermodus && aktBuchung != null && aktBuchung.IsNew)
            {
                if (ucPersKonto.Konto == null)
				{
					errorProvider1.SetError(ucPersKonto, Sprachtools.Translate("Wählen Sie bitte ein Personenkonto"));
					return;
				}
				if (ucSachkonto.Konto == null)
				{
					errorProvider1.SetError(ucSachkonto, Sprachtools.Translate("Wählen Sie bitte ein Geldkonto"));
					return;
				}
			}
		}

		private void tbZahlungsbetrag_Validated(object sender, EventArgs e)
		{
			// tbzahlungvalidieren turns this handler off entirely, including the button updates.
			if (!tbzahlungvalidieren)
				return;

			buOPBuchen.Enabled = true;
			tsSpeichern.Enabled = true;
			// Posting without an OP makes sense only for a non-empty, non-zero payment.
			tsOhneOP.Enabled = tbZahlungsbetrag.Text != "" && tbZahlungsbetrag.Value != 0;

			ZephirListView lv = opSuchPanel.OPListView;

			if (tbZahlungsbetrag.Value != 0)
			{
				// With no OP selected, a non-zero payment starts an OP search. With OPs selected,
				// only the remaining amount is recomputed.
				if (lv.SelectedItems != null && lv.SelectedItems.Count <= 0)
				{
					OPSuchen();
				}
				else
				{
				    RestbetragAusrechnen();
				}
			}

			// A cash discount can be entered only when exactly one OP is selected.
			tsSkonto.Enabled = (lv.SelectedItems.Count == 1);

			// If the posting text holds the payment marker, everything after the marker's first
			// four characters is replaced by the payment in N2 format. With an amount of 250 this
			// gives the marker followed by 250.00, using the current culture's separators.
			string s = cobBuText.Text;
			int i = s.LastIndexOf(Sprachtools.TranslateDom(Domain.Fibu, "/ZB "));
			
			if (i>-1)
				cobBuText.Text = s.Remove(i + 4) + tbZahlungsbetrag.Value.ToString("N2");
		}
		#endregion OP

		#endregion Eingabevalidierung

        #region Toolbar-Handling
        /// <summary>
        /// Leaving the discount field with exactly one OP selected saves the discount on the
        /// current OP and updates its list entry. The remaining amount is recomputed whenever there
        /// is a current OP.
        /// </summary>
        private void tbSkonto_Validating(object sender, CancelEventArgs e)
		{
			if (aktOP != null)
			{
			    if (opSuchPanel.OPListView.SelectedItems.Count == 1)
			    {
			        // The OP is put into edit mode before the discount is set and saved, and left
			        // again only afterwards.
			        aktOP.QueryEditmode();

			        skonto = tbSkonto.Value;

			        aktOP.SkontoAbzug = aktOP.WertEingeben(skonto);
			        aktOP.Save();

			        aktOP.LeaveEditmode();
			        opSuchPanel.UpdateListView(aktOP);
			    }


				RestbetragAusrechnen();
			}

		}

        #region Sammelkonto
        /// <summary>
        /// Fills the collective account field only when the Colombian chart of accounts is set and
        /// a booking exists.
        /// </summary>
        private void SammelkontoMaskenLaden()
        {
            if (fibuParameter.SKRKolumbienEingestellt)
            {
                if (aktBuchung != null)
                {
                    ucSammelkonto.Konto = aktBuchung.Sammelkonto;

                    if (aktBuchung.Sammelkonto != null)
                    {
                        // The label shows payables when the booking's collective account has the
                        // same ID as SammelkontoEK, and receivables otherwise.
                        lSammelkonto.Text = aktBuchung.Sammelkonto.ID == aktBuchung.SammelkontoEK.ID ? Sprachtools.Translate("SK Verbindlichkeiten") : Sprachtools.Translate("SK Forderungen");
                        // The field is locked while a booking is loading and editable otherwise.
                        // With no collective account it is always locked.
                        ucSammelkonto.Protected = isLoading;
                    }
                    else
                    {
                        lSammelkonto.Text = Sprachtools.Translate("Sammelkonto");
                        ucSammelkonto.Protected = true;
                    }
                }
            }
        }

        #endregion Sammelkonto
        #endregion
    }
}
