using System.Windows.Forms;

namespace ReWeModul.Buchung.GUI
{
	partial class StandardbuchungFormular
	{
		// Erstes Kapitel Datenmembers
#if false // the form's 42 fields (aktOP … ucSammelkonto): the fuller copies stand in StandardbuchungFormular.cs
		/// <summary> Das aktuell ausgewählte OP </summary>
		private ReWeModul.Buchung.Data.OffenePosten aktOP;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private FiBuModul.FiBuEinrichtung.FiBuParameter fibuParameter;
		BuchungSuchPanel1 ucSuchPanel;
		/// <summary>Hauptdatenbereich der Buchung</summary>
		private ReWeModul.Buchung.Data.Standardbuchung aktBuchung;
		private ReWeModul.Sitzung.Sitzung aktSitzung;
		private ReWeModul.Buchung.Data.AufteilenBuchen aktAufteilen;
		/// <summary>  zum Druck</summary>
		private static ReWeModul.Buchung.Data.Standardbuchung statBuchung;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
		private System.Windows.Forms.TabPage tabOP;
        private System.Windows.Forms.ToolStripButton tsAufteilen;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBeleg;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZahlungsbetrag;
        private KontoPicker ucPersKonto;
        private SachKontoPicker ucSachkonto;
        private OffenePostenSuchPanel opSuchPanel;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobZahlungsart;
        private System.Windows.Forms.Button buOPBuchen;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkonto;
        private System.Windows.Forms.TabPage tabStandard;
        private System.Windows.Forms.GroupBox gbSitzung1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBearbeiter;
        private KontoPicker ucKontoHaben;
        private KontoPicker ucKontoSoll;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker tbBelegdatum;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBetrag;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSteuer;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbPeriodischbuchen;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobDatevSchlüssel;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBelegNr1;
        private System.Windows.Forms.Button buStBuchen;
        private FiBuModul.Steuerschlüssel.SteuerschlüsselPicker ucStSchl1;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKurs;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKursOP;
        private WindowsControlLibrary.BaseControls.ZephirButton buKurs;
        private WindowsControlLibrary.BaseControls.ZephirButton buKursOP;
        private System.Windows.Forms.TabPage tabQuellensteuer;
        private FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselPicker ucQStGwSt;
        private FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselPicker ucQStMwSt;
        private FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselPicker ucQStGewinn;
        private System.Windows.Forms.Button buQstGwStmanuell;
		private FiBuModul.Sachkonto.SachKontoPicker ucSammelkonto;
#endif
		// Zweites Kapitel private Methoden

		/// <summary> Bearbeiten - Buchung erzeugen oder nicht und verlassen  </summary>
		private bool Aufteilen()
		{
			// In the last month of the prior year or a provisional year-end close, a split posting
			// is refused when either account carries a balance forward (Saldoübernahme).
			if (aktSitzung.AktPeriode.PeriodeStatus == FiBuModul.Base.BPStatus.LtzMonVorjahr || aktSitzung.AktPeriode.Jahresabschluss == FiBuModul.Base.Jahresabschluss.Vorläufig)
			{
				if (ucKontoHaben.Konto.Saldoübernahme || ucKontoSoll.Konto.Saldoübernahme)
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Aufteilungsbuchung im Vorjahr ist nicht möglich!"));
					return false;
				}
			}
			if(!tbBetrag.ValidateAndAcceptChanges())
				return false;
			// A periodic posting is attempted before any split checks; if it fails, nothing else
			// is changed.
			if(cbPeriodischbuchen.Checked && !PeriodischVerbuchen(aktBuchung))
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler in der Buchung aufgetreten bitte Systemadministrator verständigen!\nKeine Änderungen vorgenommen!"));
				return false;
			}
			// For UmsatzAufteilen one side must be a VAT or input tax account. For any other split
			// type at least one side must be a general ledger account.
			if(fibuParameter.AufteilungBuchung == FiBuModul.FiBuEinrichtung.AufteilungsTyp.UmsatzAufteilen)
			{
				if(ucKontoHaben.Konto.Funktion != FiBuModul.Base.KontoFunktion.Mehrwertst 
					&& ucKontoHaben.Konto.Funktion != FiBuModul.Base.KontoFunktion.Vorst 
					&& ucKontoSoll.Konto.Funktion != FiBuModul.Base.KontoFunktion.Mehrwertst 
					&& ucKontoSoll.Konto.Funktion != FiBuModul.Base.KontoFunktion.Vorst)
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Aufteilungsbuchung ist nicht möglich. Bitte prüfen Sie ob es um eine Umsatzbuchung handelt."));
					return false;
				}
			}
			else
			{
				if(ucKontoSoll.Konto.KontoArt != FiBuModul.Base.KontoArt.Sachkonto && ucKontoHaben.Konto.KontoArt != FiBuModul.Base.KontoArt.Sachkonto)
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Aufteilungsbuchung ist nicht möglich."));
					return false;
				}
			}
			// CheckField tbBetrag.Text darf nicht leer sein!
			if(tbBetrag.Text != "")
				aktBuchung.Betrag = decimal.Parse(tbBetrag.Text);
			else
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte erst Betrag eingeben!"));
				return false;
			}
			// Taxes are recalculated from the entered amount; only the first tax amount is shown
			// in tbSteuer.
			aktBuchung.SteuernErmitteln(tbBetrag.Value);
			tbSteuer.Value = (decimal) aktBuchung.SteuerBetrag[0];
			if (DatenfürBuchung())
			{
				// The booking is passed by ref, so the dialog may replace aktBuchung. The form
				// resets for a new entry only on OK, but true is returned either way once the
				// dialog was shown.
				using(AufteilenBuchenDialog td = new AufteilenBuchenDialog(ref aktBuchung, aktAufteilen, fibuParameter))
				{
					if(td.ShowDialog(this) == DialogResult.OK)
					{
						this.UpdateListViewNeu();
						this.Neu();
					}
				}
				return true;
			}
			else return false;
		}

		private void AufteilenPrüfen()
		{
			// Aktuelle Steuerschlüssel dem aktBuchungobjekt übergeben
            aktBuchung.AktStSchl = ucStSchl1.Steuerschlüssel;
			aktAufteilen = new ReWeModul.Buchung.Data.AufteilenBuchen(aktBuchung, ucKontoSoll.Konto, ucKontoHaben.Konto);
			// Wenn konfiguriert ist, dass Aufteilungsbuchungen möglich sind, dann wird der Aufteilen Button aktiviert.
			tsAufteilen.Enabled = aktAufteilen.AufteilenPrüfen(fibuParameter) && (aktBuchung.IsNew == true);
		}

		protected override void Bearbeiten()
		{
            if(!this.tsBearbeiten.Enabled) return;
			try
			{
				if (aktOP != null)
				{
					if (aktOP != null)
					{
                        // Collective payment-transfer items must be booked through 'Zahlungen
                        // buchen' and can never be edited here.
                        if (aktOP.ZVSammel == true) //Nr 51
						{
							// auf alle Fälle verbieten
							WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden."));
							return;
						}

						if(aktOP.QueryEditmode())
						{
							this.MaskenLaden(aktOP);
							tbKursOP.Protected = !tbKursOP.Visible;
						}
						using (ReWeModul.Buchung.GUI.OffenePostenEditFormular dlg = new ReWeModul.Buchung.GUI.OffenePostenEditFormular(this.user, aktOP))
						{
							if (dlg.ShowDialog(this) == DialogResult.OK)
							{
								// Skonto eintragen.
								ReWeModul.Buchung.Data.OffenePosten.Skontoabzug(dateBeleg.ZephirValue, ucPersKonto.Konto);
								// The open item is reloaded by ID after the dialog so the list and
								// form show the stored state, including the discount just entered.
								aktOP = new ReWeModul.Buchung.Data.OffenePosten(WindowsControlLibrary.Benutzerverwaltung.User.Current, aktOP.ID);
								opSuchPanel.UpdateListView(aktOP);
								this.MaskenLaden(aktOP);
								tbKursOP.Protected = !tbKursOP.Visible;
							}
						}
						tsBearbeiten.Enabled = true;
						// An open item takes precedence; the booking edit path below is not
						// reached while aktOP is set.
						return;
					}
				}
				if (aktBuchung != null && !aktBuchung.IsNew)
				{
					if (tcFormular.SelectedTab == tabStandard || tcFormular.SelectedTab == tabQuellensteuer)
					{
						// Passt!
						if(aktBuchung.QueryEditmode())
							MaskenLaden();
						// Edit mode allows changing only document data. Amounts, accounts, tax
						// keys, exchange rates and posting buttons stay locked so the stored
						// figures cannot change.
						Editiermodus(true);
						this.SetEditable(tabOP, false);
						this.SetEditable(gbSitzung1, false);
						tbBearbeiter.Protected = true;
						buKurs.Protected = true;
						buKursOP.Protected = true;
						tbKurs.Protected = true;
						tbBetrag.Protected = true;
						tbSteuer.Protected = true;
						ucKontoSoll.Protected = true; 
						ucKontoHaben.Protected = true;
						ucSammelkonto.Protected = true;
						ucStSchl1.Protected = true;
						cbPeriodischbuchen.Protected = true;
						buStBuchen.Enabled = false;
						buQstGwStmanuell.Enabled = false;
						ucQStGewinn.Protected = true;
						ucQStMwSt.Protected = true;
						ucQStGwSt.Protected = true;
						buOPBuchen.Enabled = false;
						// Batch (Stapel) bookings keep their document date fixed; only the
						// document number can be changed.
						if (aktBuchung.StapelKennzeichen == FiBuModul.Base.StapelKennzeichenTyp.Stapel)
						{
							tbBelegdatum.Protected = true;
							tbBelegNr1.Focus();
						}
						else
						{
							tbBelegdatum.Protected = false;
							tbBelegdatum.Focus();
						}
					}			
					else
					{
                        tcFormular.SelectedTab = tabStandard;
						// Switches to the standard tab and calls itself once; on that second call
						// the tab test is true, so the recursion stops.
						this.Bearbeiten();
					}
				}

				// Quellensteuerangaben entsprechend gesperrt?
				if (fibuParameter.Quellensteuermöglich)
					this.SetEditable(tabQuellensteuer, false);

				this.UpdateButtons();
			}
			catch(System.ApplicationException ex)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
			}
		}
		
		private void BuchungAusgewählt(int BuchungID)
		{
			try
			{
				// aktBuchung bekommt neue Buchung, allerdings mit ID 
				aktBuchung = new ReWeModul.Buchung.Data.Standardbuchung(user, BuchungID);
				// The static copy is kept for printing, so it always points to the last booking
				// chosen.
				statBuchung = aktBuchung;
				ucSuchPanel.BuchungsnachweisFüllen(BuchungID);
				MaskenLaden();
			}
			catch (System.Exception ex)
			{   
                WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
            }
		}

		
		private bool BuchenPrüfen()
		{
			// A disabled save button counts as passed, so callers continue without posting.
			if(tsSpeichern.Enabled == false) return true;
			// Both accounts must be set before any of the account properties below are read.
			if(aktBuchung.KontoHaben == null || aktBuchung.KontoSoll == null)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es sind nicht alle benötigten Felder richtig ausgefüllt!"));
				return false;
			}
			if (this.KontoKonstellationPrüfen() == false)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Diese Kontenkonstellation ist nicht zulässig!"));
				// Clears the per-control error marks because a message box already reports the
				// constellation error.
				this.errorProvider1.SetError(this.ucKontoSoll, "");
				this.errorProvider1.SetError(this.ucKontoHaben, "");
                if (tcFormular.SelectedTab == tabStandard || tcFormular.SelectedTab == tabQuellensteuer)
					this.ucKontoSoll.Focus();
				else
					this.ucPersKonto.Focus();
				return false;
			}
			try
			{
				// Applies only to pairs of general ledger accounts when the Colombian chart
				// setting is off. The check goes by the text "innerg" in the account description
				// and only warns; it does not stop posting.
				if(!fibuParameter.SKRKolumbienEingestellt && this.aktBuchung.KontoSoll is FiBuModul.Sachkonto.SachKonto && this.aktBuchung.KontoHaben is FiBuModul.Sachkonto.SachKonto)
				{
					if(aktBuchung.KontoSoll.Bezeichnung.Contains("innerg") || aktBuchung.KontoHaben.Bezeichnung.Contains("innerg"))
					{
						System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Bei einer manuellen Steuerbuchung für innergem. Erwerbe/Lieferungen darf der Buchungsdatensatz nicht bei DATEV exportiert werden."), WindowsControlLibrary.Globalization.Sprachtools.S_Warnung, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					}
				}
				// Automatic accounts (Automatikkonto) without Folgebuchung on either side trigger
				// the DATEV key 40 prompt when the tax key is missing or has a zero rate.
				if (((this.aktBuchung.KontoHaben.KontoArt == FiBuModul.Base.KontoArt.Sachkonto && this.aktBuchung.KontoHaben.Automatikkonto == true
					&& !((FiBuModul.Sachkonto.SachKonto) this.aktBuchung.KontoHaben).Folgebuchung)
					|| (this.aktBuchung.KontoSoll.KontoArt == FiBuModul.Base.KontoArt.Sachkonto && this.aktBuchung.KontoSoll.Automatikkonto == true
					&& !((FiBuModul.Sachkonto.SachKonto) this.aktBuchung.KontoSoll).Folgebuchung)))
				{
					if(this.ucStSchl1.aktSteuerschlüssel == null || this.ucStSchl1.aktSteuerschlüssel.Steuersatz == 0) 
						/// Achtung wenn einer der Steuerschlüssel der Beiden kein(en) Steuersatz enthält
						/// dann ist es keine Steuerrelevante Buchung und es werden Datevschlüssel 40 und andere
						/// Fehlermeldungen benötigt.
					{
						if (this.cobDatevSchlüssel.Text != "40")
                        {
                            if (MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte tragen Sie Datevschlüssel 40 ein, damit beim Datevimport die Steuer nicht automatisch gebucht wird.\nMöchten Sie die Aktion fortführen?"), 
                                WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning,MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                            {
                                this.cobDatevSchlüssel.Focus();
                                // Returns true although nothing is posted: the caller treats the
                                // check as passed, so the user stays on the form to correct the
                                // DATEV key instead of getting an error.
                                return true;
                            }
                        }
					}
				}
				FiBuModul.Base.IKontoInterface PersKonto, SachKonto;
                // Umbuchung vom Geldkonto zur Person (Abschreibung)
                // vorsichtig da nicht immer richtig. Bei Geldkonto-OP
                // ist ja sollkonto das Geldkonto
                if (((this.aktBuchung.KontoHaben.KontoArt != FiBuModul.Base.KontoArt.Sachkonto) && 
                    (this.aktBuchung.KontoSoll.Funktion == FiBuModul.Base.KontoFunktion.Geldkonto))
                    || ((this.aktBuchung.KontoSoll.KontoArt != FiBuModul.Base.KontoArt.Sachkonto) &&
                    (this.aktBuchung.KontoHaben.Funktion == FiBuModul.Base.KontoFunktion.Geldkonto)))
                {
                    // A payment between a money account and a person account is moved from the
                    // standard tab to the OP tab. Soll and Haben are prefilled there and the
                    // method returns true without posting, so the payment is then booked against
                    // open items.
                    if (tcFormular.SelectedTab == tabStandard || tcFormular.SelectedTab == tabQuellensteuer)
                    {
                        // Standardformularbuchungen werden vorher im anderen Formular angelegt.
                        // bei Zahlungen ist jedoch der kleinere Steuerzusammenhang
                        // also erst Bearbeitenvereinbarung übergeben.
                        PersKonto = this.aktBuchung.KontoHaben;
                        SachKonto = this.aktBuchung.KontoSoll;
                        tcFormular.SelectedTab = tabOP;
                        tbZahlungsbetrag.Value = tbBetrag.Value;
                        if (SachKonto != null && SachKonto.KontoArt != FiBuModul.Base.KontoArt.Sachkonto)
                            this.ucPersKonto.Konto = SachKonto;
                        if (PersKonto != null && PersKonto.KontoArt != FiBuModul.Base.KontoArt.Sachkonto)
                            this.ucPersKonto.Konto = PersKonto;
                        if (SachKonto != null && SachKonto.KontoArt == FiBuModul.Base.KontoArt.Sachkonto && 
                            SachKonto.Funktion == FiBuModul.Base.KontoFunktion.Geldkonto)
                            ucSachkonto.Konto = SachKonto;
                        if (PersKonto != null && PersKonto.KontoArt == FiBuModul.Base.KontoArt.Sachkonto &&
                            PersKonto.Funktion == FiBuModul.Base.KontoFunktion.Geldkonto)
                            ucSachkonto.Konto = PersKonto;
                        if (this.aktBuchung.KontoHaben != null && this.aktBuchung.KontoSoll != null)
                        {
                            // Zahlungsart index 1 is chosen for money to supplier or customer to
                            // money. The accounts are read here without their own null check,
                            // relying on the outer test.
                            if((SachKonto.KontoArt == FiBuModul.Base.KontoArt.Sachkonto && PersKonto.KontoArt == FiBuModul.Base.KontoArt.Lieferant) ||
                                (SachKonto.KontoArt == FiBuModul.Base.KontoArt.Kunde && PersKonto.KontoArt == FiBuModul.Base.KontoArt.Sachkonto))
                                cobZahlungsart.SelectedIndex =1;
                            // Called directly with null arguments so the amount copied from
                            // tbBetrag is processed as if the user had left the field.
                            tbZahlungsbetrag_Validated(null, null);
                            tbZahlungsbetrag.Focus();
                        }
                        else ucPersKonto.Focus();
                        return true;
                    }
                }

				// normales Buchen, prüfen ob alle Felder ausgefüllt sind
				if(!ValidateAllControlsError(tcFormular.SelectedTab))
					return false;

				// Die Zahlungsbuchungen können in anderen Schreibtischen als denen in welchen der OP eröffnet wurden nicht stattfinden.
				if(this.aktSitzung != null && this.aktSitzung.AktPeriode.BuchungsArt == FiBuModul.Buchungsperiode.BuchungsArt.EB)
				{
					// Buchung muss in der alten Periode sein.
					if(this.ucKontoSoll.Konto != null && this.ucKontoHaben.Konto != null)
					{
						if(this.ucKontoSoll.Konto is FiBuModul.Base.PersonKonto || this.ucKontoHaben.Konto is FiBuModul.Base.PersonKonto)
						{
							// In an opening-balance (EB) session with a person account, a session
							// year other than the year before DateBeginnJahr gives a warning.
							// Posting is blocked only when BuchenEgalWannMöglich is false.
							if (this.fibuParameter.DateBeginnJahr.Year - 1 != this.aktSitzung.AktPeriode.Jahr)
							{
								MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie buchen im Vorjahr des Vorjahres.\nBitte beachten Sie\ndass der Saldovortrag für evtl. enthaltene vortragsfähige Sachkonten nicht automatisch erfolgt."), 
									WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning,System.Windows.Forms.MessageBoxDefaultButton.Button2);
								if(FiBuModul.FiBuEinrichtung.FiBuParameter.BuchenEgalWannMöglich == false)
								{
									return false;
								}
							}
						}
					}
				}

				if (tcFormular.SelectedTab == tabStandard || tcFormular.SelectedTab == tabQuellensteuer)
				{
					if (buStBuchen.Enabled == true || tsSpeichern.Enabled == true)
					{
						if (tbBetrag.Value != 0M)
						{
							if(tbBelegdatum.ZephirValue == null)
								return false;
							// The date is compared with the database server time, not the local
							// clock, so client clock drift does not affect it.
							if (tbBelegdatum.ZephirValue.Date > dbConn.GetDateTime())
							{
								if(MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Belegdatum ist größer als das Buchungsdatum!\nMöchten Sie die Aktion fortführen?"), 
									WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2) != DialogResult.Yes)
								{
									// A "No" on the future-date question returns true on the
									// standard tab but false on the OP tab; callers read true as
									// "handled, keep the form" rather than "posted".
									return true;
								}
							}	
							else
							{
								if(aktSitzung != null)
								{
									// Month and year must both match the session period. Only when
									// they match (or there is no session) is an earlier error mark
									// on the date cleared.
									if(tbBelegdatum.ZephirValue.Date.Month != aktSitzung.AktPeriode.Monat || tbBelegdatum.ZephirValue.Date.Year != aktSitzung.AktPeriode.Jahr)
									{
										if(MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!\nMöchten Sie die Aktion fortführen?"), 
											WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2) != DialogResult.Yes)
										{
											return true;
										}
									}
									else errorProvider1.SetError(tbBelegdatum, "");
								}
								else errorProvider1.SetError(tbBelegdatum, "");
							}
							if (FeldCheck())
							{
								// With cost centre or cost unit accounting on and a cost-centre
								// account on either side, posting goes through KostenstellenBuchen
								// and the confirmation below is skipped.
								if(fibuParameter.KSTRechnung || fibuParameter.KTRRechnung)
								{
									if(ucKontoSoll.Konto.KSTRechnung || ucKontoHaben.Konto.KSTRechnung)
										return KostenstellenBuchen();
								}
								if (MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Buchung starten?"), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
								    return Verbuchen();
								else this.tbBetrag.Focus();
								// True after a declined "Buchung starten?" means no posting took
								// place but the input was valid, so the form stays open with focus
								// on the amount.
								return true; // geht noch weiter bei Nein
							}
							else return false;
						}
					}
					// Reached for a zero amount or when neither posting button is enabled.
					this.errorProvider1.SetError(this.tbBetrag, WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
					return false;
				}
				else // tabOP
				{
					if (buOPBuchen.Enabled == true || tsSpeichern.Enabled == true)
					{
						// Wenn Betrag angegeben
						if (tbZahlungsbetrag.Text != "")
						{
							if(dateBeleg.ZephirValue == null)
							{
								WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie das Belegdatum ein"));
								return false;
							}
							else if (this.dateBeleg.ZephirValue > dbConn.GetDateTime())
							{
								if(MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Belegdatum ist größer als das Buchungsdatum!\nMöchten Sie die Aktion fortführen?"), 
									WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2) != DialogResult.Yes)
								{
									return false;
								}
							}
							else
							{
								if(aktSitzung != null)
								{
									if(dateBeleg.ZephirValue.Date.Month != aktSitzung.AktPeriode.Monat || dateBeleg.ZephirValue.Date.Year != aktSitzung.AktPeriode.Jahr)
									{
										if(MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!\nMöchten Sie die Aktion fortführen?"), 
											WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2) != DialogResult.Yes)
										{
											return false;
										}
									}
									else errorProvider1.SetError(dateBeleg, "");
								}
								else errorProvider1.SetError(dateBeleg, "");
							} 
							if (FeldCheck())
							{
								// This check applies only when the payment is zero, a discount is
								// entered and DATEV export is on. Posting is then blocked for
								// exactly one open item, or for several whose remaining amounts
								// minus discounts do not sum to zero.
								if(this.tbZahlungsbetrag.Value == 0M && tbSkonto.Value != 0M && fibuParameter.DatevSchnittstelle != FiBuModul.FiBuEinrichtung.DatevSchnittstelle.keineAuslagerung)
								{
									bool Pr00 = false;
									if(this.aktBuchung.OPListe != null && this.aktBuchung.OPListe.Count == 1)
										Pr00 = true;
									else if(this.aktBuchung.OPListe != null && this.aktBuchung.OPListe.Count > 1)
									{
										// Example: items with remainder 100 and discount 2, and
										// remainder -98 and discount 0, give 98 + (-98) = 0, so
										// posting is not blocked. Items with remainder zero are
										// skipped.
										decimal EndBetrag = 0M;
										foreach(ReWeModul.Buchung.Data.OffenePosten OP in this.aktBuchung.OPListe)
										{
											if(OP.Restbetrag != 0)
												EndBetrag = EndBetrag + OP.Restbetrag - OP.SkontoAbzug;
										}
										if(EndBetrag != 0M)
											Pr00 = true;
									}
									if(Pr00 == true)
									{
										System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Skonto-Buchungen müssen wegen Datevexport in der Standardbuchung erfolgen!"), 
											WindowsControlLibrary.Globalization.Sprachtools.S_Achtung,System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
										// Returns true without posting: with zero payment, a
										// discount and DATEV export active, the discount must be
										// posted as a standard entry instead.
										return true;
									}
								}
								if (aktOP != null)
								{
                                    if (aktOP.ZVSammel == true) //Nr 51
									{
										// auf alle Fälle verbieten
										WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden."));
										return true;
									}
								}
								if (MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Buchung starten?"), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
									return Verbuchen();
								else this.tbZahlungsbetrag.Focus();
								// As on the standard tab, true after "No" only means the input
								// passed the checks; nothing was posted.
								return true; // geht noch weiter bei Nein
							}
							else return false;
						}
					}
					// Bei den Offenen Posten wurde kein Zahlungsbetrag angegeben.
					this.errorProvider1.SetError(this.tbZahlungsbetrag, WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
					return false;
				}
			}
			catch(System.Exception e)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(e);
				return false;
			}
		}
    }
}
