/*
 * Part of the business-partner form that fills tabs on demand, creates, copies and deletes
 * partners and their contact persons, and wires up the form when it starts. OnInit connects the
 * search panel's list views to their handlers and leaves the form with no partner selected.
 * MaskenLaden then fills only the visible tab, once per record, guarded by the per-tab loaded
 * flags. Creating, copying and deleting share the kunde and ansp fields, the edit-mode flags and
 * the permission set. Deleting a partner also handles its linked mail-log entries and documents
 * inside one database transaction.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Pakete;

namespace WaWi.Geschäftspartner
{
	public partial class GeschäftspartnerFormular : WindowsControlLibrary.Base.ZephirBaseForm3
	{
		private void InitTabLogistik()
		{
			// The tab is filled only once per record; the flag is set further down and must be
			// cleared elsewhere before another record's values can appear.
			if (tabLogistikLoaded)
				return;

			transportdienstPicker1.Transportart = kunde.Transportart;
			lieferbedingungsPicker2.Lieferbedingung = kunde.Lieferbedingung;
			cobVersandInfo.Text = kunde.VersandInfo;
			cbDirektlieferung.Checked = kunde.DirektLieferung;
			if (kunde.Typ == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
			{
				cbLeistungsempfängerDrucken.Checked = kunde.LeistungsempfängerDrucken;
				cbLeistungsempfängerDrucken.Visible = true;
			}
			else
			{
				cbLeistungsempfängerDrucken.Visible = false;
			}
			cbNurKomplettlieferung.Checked = kunde.NurKomplettLieferung;
			cobVersich.Text = kunde.Versicherung;
			// A TourID of -1 is not passed on; the picker gets category 8 instead, e.g. TourID -1
			// gives 8 and TourID 12 gives 12.
			ucTour.KategorienID = kunde.TourID == -1 ? 8 : kunde.TourID;
			ucLieferungAn.Geschäftspartner = kunde.LieferungAn;
			
			String kndstr, senderstr; int nr;
			// Looks up the VDA customer and sender numbers for this partner ID; only the two
			// strings are shown, and the numeric out value is not used here.
			VDAhelper.FindeNummerNachGPID(kunde.ID, out kndstr, out senderstr, out nr);
			tbSender.Text = senderstr;
			tbEmpfänger.Text = kndstr;

			tabLogistikLoaded = true;

			// MaskenLaden clears editiermodus while tabs load and keeps the old value in edit, so
			// both flags are checked. In edit mode with no contact selected, the VDA extra-data
			// box is locked.
			if (edit || editiermodus)
				if (cobAnsp.SelectedIndex == -1)
					tbVDAzusatzdaten.Protected = true;

			tbLieferabrufArchivPfad.Text = kunde.VdaTransferOrdner;
			tbDateinameVDA4913.Text = kunde.VdaDateiPrefix;
			cbZeilenumbruch.Checked = kunde.VDA4913_Zeilenumbruch;
		}

		private void InitTabPlanung()
		{
			tbLetztUmsatz.Betrag = kunde.LtzUmsatz;
			dateLtzBuchung.ZephirValue = kunde.DatumLtzUmsatz;
			tbBuchText.Text = kunde.BuchungsText;
			// Debit (Soll) totals are shown negated and credit (Haben) totals as stored. For
			// example, UmsatzSollGesamt 1500 appears as -1500 beside a credit of 1500. The same
			// sign rule holds for every period pair below.
			tbUSGesamt.Betrag = -kunde.UmsatzSollGesamt;
			tbUHGesamt.Betrag = kunde.UmsatzHabenGesamt;
			tbUSlfdMon.Betrag = -kunde.UmsatzSollAktPeriode;
			tbUHlfdMon.Betrag = kunde.UmsatzHabenAktPeriode;
			tbUSnMon.Betrag = -kunde.UmsatzSollFolgePeriode;
			tbUHnMon.Betrag = kunde.UmsatzHabenFolgePeriode;
			tbUSVormon.Betrag = -kunde.UmsatzSollVorPeriode;
			tbUHVormon.Betrag = kunde.UmsatzHabenVorPeriode;
			tbUSlfdJahr.Betrag = -kunde.UmsatzSollJahr;
			tbUHlfdJahr.Betrag = kunde.UmsatzHabenJahr;
			tbUSVorjahr.Betrag = -kunde.UmsatzSollVorJahr;
			tbUHVorjahr.Betrag = kunde.UmsatzHabenVorJahr;
			tbUSLMVorjahr.Betrag = -kunde.UmsatzSollLMVorJahr;
			tbUHLMVorjahr.Betrag = kunde.UmsatzHabenLMVorJahr;

			tbSaldoAktuell.Betrag = kunde.SaldoAktuell;
			tbSaldoVorjahr.Betrag = kunde.SaldoVorJahr;
			tbSaldo2Vorjahr.Betrag = kunde.Saldo2VorJahr;
			tbSaldovortragAktuell.Betrag = kunde.Vortrag;
			tbSaldoVortragVorjahr.Betrag = kunde.VortragVorJahr;
			tbSaldoVortrag2Vorjahr.Betrag = kunde.Vortrag2VorJahr;
			
			// Planned (Geplant) and granted (Gewährt) subsidies each come as a percentage and an
			// amount per category, copied one-to-one into paired boxes.
			GeschäftspartnerModul.KundenZuschüsse k = kunde.Zuschüsse;
			tbJahrP.Value = k.ZuschussGeplantJahrProzent;
			tbJahr.Value = k.ZuschussGeplantJahr;
			tbQuartalP.Value = k.ZuschussGeplantQuartalProzent;
			tbQuartal.Value = k.ZuschussGeplantQuartal;
			tbKooperationP.Value = k.ZuschussGeplantKooperationProzent;
			tbKooperation.Value = k.ZuschussGeplantKooperation;
			tbWerbekostenP.Value = k.ZuschussGeplantWerbekostenProzent;
			tbWerbekosten.Value = k.ZuschussGeplantWerbekosten;
			tbSonstige1P.Value = k.ZuschussGeplantSonstige1Prozent;
			tbSonstige1.Value = k.ZuschussGeplantSonstige1;
			tbSonstige2P.Value = k.ZuschussGeplantSonstige2Prozent;
			tbSonstige2.Value = k.ZuschussGeplantSonstige2;
			tbSkontiP.Value = k.ZuschussGeplantSkontiProzent;
			tbSkonti.Value = k.ZuschussGeplantSkonti;
			tbGesamtP.Value = k.ZuschussGeplantGesamtProzent;
			tbGesamt.Value = k.ZuschussGeplantGesamt;
			tbGewJahrP.Value = k.ZuschussGewährtJahrProzent;
			tbGewJahr.Value = k.ZuschussGewährtJahr;
			tbGewQuartalP.Value = k.ZuschussGewährtQuartalProzent;
			tbGewQuartal.Value = k.ZuschussGewährtQuartal;
			tbGewKooperationP.Value = k.ZuschussGewährtKooperationProzent;
			tbGewKooperation.Value = k.ZuschussGewährtKooperation;
			tbGewWerbekostenP.Value = k.ZuschussGewährtWerbekostenProzent;
			tbGewWerbekosten.Value = k.ZuschussGewährtWerbekosten;
			tbGewSonstige1P.Value = k.ZuschussGewährtSonstige1Prozent;
			tbGewSonstige1.Value = k.ZuschussGewährtSonstige1;
			tbGewSonstige2P.Value = k.ZuschussGewährtSonstige2Prozent;
			tbGewSonstige2.Value = k.ZuschussGewährtSonstige2;
			tbGewSkontiP.Value = k.ZuschussGewährtSkontiProzent;
			tbGewSkonti.Value = k.ZuschussGewährtSkonti;
			tbGewGesamtP.Value = k.ZuschussGewährtGesamtProzent;
			tbGewGesamt.Value = k.ZuschussGewährtGesamt;
		}

		private void KeinAnsprechpartnerAusgewählt()
		{
			// The mask is cleared only when pageflag is false; the tab is locked and the current
			// contact dropped in either case.
			if (!pageflag)
				this.LeereMaskeLaden(tabPageAnsprech);
			
			SetEditable(tabPageAnsprech, false);
			ansp = null;
			LinkAnspEmail.Vollname = "";
			// The contact mail link stays bound to the partner record, but with AnspID 0 and an
			// empty name it points to no contact.
			LinkAnspEmail.Datensatz = kunde;
			LinkAnspEmail.AnspID = 0;
		}

		protected virtual void KeinKundeAusgewählt()
		{
			// Edit mode is left before any field is cleared, so the form is not in edit mode once
			// the record fields are emptied.
			BearbeitenVerlassen(true);
			if (!pageflag)
				this.LeereMaskeLaden(tcFormular);
			ucSuchPanel.lvAnsp.Items.Clear();
			kunde = null;
			ansp = null;
			LinkEmail.Datensatz = null;
			LinkAnspEmail.Vollname = "";
			LinkAnspEmail.Datensatz = null;
			// The contact group box caption goes back to the plain translated label, without any
			// partner-specific text.
			ucSuchPanel.AnsprechpartnerGroupBox.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Ansprechpartner");
		}

		protected override void Kopieren()
		{
			if (!PermSet.New)
				return;
			// An unsaved edit is saved first; if saving fails, nothing is copied.
			if (editiermodus)
				if (!Speichern())
					return;

			IDatensatz dat;
			// The contact is copied only when the contact tab is showing and a contact is loaded;
			// otherwise the partner is copied.
			if (tcFormular.SelectedTab == tabPageAnsprech && ansp != null)
				dat = ansp;
			else
				dat = kunde;

			BearbeitenVerlassen(true);
			using (WaWi.DatensatzKopieren.KopierenDialog kd = new WaWi.DatensatzKopieren.KopierenDialog(this, dat))
			{
				kd.ShowDialog(this);

				// Cancelling the copy dialog puts the form back into edit mode through Bearbeiten.
				if (kd.DialogResult == DialogResult.Cancel)
					Bearbeiten();
			}
		}

		private void KundeLöschen()
		{
			// Returns early when the delete button is disabled or the user lacks delete
			// permission, so a keyboard or menu call cannot bypass either.
			if (!tsLöschen.Enabled)
				return;

			if (!PermSet.Delete)
				return;

			bool k = geschäftspartnerTyp == FiBuModul.Base.GeschäftspartnerTyp.Kunde;
			bool lie = geschäftspartnerTyp == FiBuModul.Base.GeschäftspartnerTyp.Lieferant;

			string Text;
			if (k)
				Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Möchten sie den Kunden \"{0}\" wirklich löschen?", kunde.FirmBez1);
			else if (lie)
				Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Möchten sie den Lieferant bzw. Hersteller \"{0}\" wirklich löschen?", kunde.FirmBez1);
			else
				Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Möchten sie den Geschäftspartner \"{0}\" wirklich löschen?", kunde.FirmBez1);
			Text += WindowsControlLibrary.Globalization.Sprachtools.Translate("\r\nHinweis: Sie können stattdessen den Datensatz auch archivieren.");

			// These counts only extend the confirmation text; they do not block deletion.
			int belege = kunde.GetAnzahlBelege();
			int termine = kunde.GetAnzahlTermine();
			int kontakte = kunde.GetAnzahlKontakte();

			if (belege > 0)
				Text += "\r\n" + WindowsControlLibrary.Globalization.Sprachtools.Translate("Es sind {0} Beleg(e) vorhanden.", belege.ToString());
			if (termine > 0)
				Text += "\r\n" + WindowsControlLibrary.Globalization.Sprachtools.Translate("Es sind {0} Termin(e) vorhanden.", termine.ToString());
			if (kontakte > 0)
				Text += "\r\n" + WindowsControlLibrary.Globalization.Sprachtools.Translate("Es sind {0} Kontakt(e) vorhanden.", kontakte.ToString());

			Postbuch.VerknüpfteDatensätze verknüpfung = Postbuch.VerknüpfteDatensätze.Undefiniert;
			List<Postbuch.PostbucheintragInfo> postbucheinträge = null;
			// A failure while loading the mail-log entries leaves the list null, which the checks
			// below treat as having no entries.
			try
			{
				if (k)
					postbucheinträge = Postbuch.Postbucheintrag.LoadPostbucheintragInfos((Kunden)kunde, true);
				else if (lie)
					postbucheinträge = Postbuch.Postbucheintrag.LoadPostbucheintragInfos((Lieferant)kunde, true);
			}
			catch {}

			// The yes/no question is skipped only when mail-log entries exist and there are no
			// vouchers, appointments or contacts. For example, 0 vouchers, 0 appointments, 0
			// contacts and 3 entries go straight to the mail-log dialog; 1 voucher and 3 entries
			// show both dialogs.
			if (postbucheinträge == null || postbucheinträge.Count == 0 || belege > 0 || termine > 0 || kontakte > 0)
				if (MessageBox.Show(this, Text, WindowsControlLibrary.Globalization.Sprachtools.S_Achtung,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
						return;

			if (postbucheinträge != null && postbucheinträge.Count > 0)
			{
				System.Text.StringBuilder message = new System.Text.StringBuilder();
				if (k)
					message.Append(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Kunde ist noch mit Postbucheinträgen verbunden."));
				else
					message.Append(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Lieferant ist noch mit Postbucheinträgen verbunden."));
				message.Append("\r\n");
				message.Append(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sollen diese und die verknüpften Briefdokumente gelöscht werden?"));
				message.Append("\r\n\r\n");
				message.Append(WindowsControlLibrary.Globalization.Sprachtools.Translate("Liste der Postbucheinträge"));
				message.Append(":\r\n");
				foreach (WaWi.Postbuch.PostbucheintragInfo pb in postbucheinträge)
					message.Append(pb.Datum.ToShortDateString() + ", " + WindowsControlLibrary.Globalization.Sprachtools.Translate("Betreff") + ": " + pb.Betreff + "\r\n");
					
				using (WindowsControlLibrary.Misc.EventLogWindow ev = new WindowsControlLibrary.Misc.EventLogWindow(message.ToString(), k ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Kunde löschen") : WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferant löschen"), MessageBoxButtons.YesNoCancel))
				{
					DialogResult dr = ev.ShowDialog(this);
					// Cancel, or closing without a choice, aborts with nothing changed. No keeps
					// the entries but switches them to manual (Ignorieren); Yes deletes them and
					// their letter documents.
					if (dr == DialogResult.Cancel || dr == DialogResult.None)
						return;
					else if(dr == DialogResult.No)
						verknüpfung = Postbuch.VerknüpfteDatensätze.Ignorieren;
					else
						verknüpfung = Postbuch.VerknüpfteDatensätze.Löschen;
				}
			}

			// Everything that changes stored data runs inside one transaction; an
			// ApplicationException rolls it back and leaves edit mode again only if this method
			// entered it. Any other exception type rolls it back and is passed on.
			User.Current.Datenbankverbindung.BeginTransaction();
			try
			{
				DocPfad dp = new DocPfad(user);
				// Type ID 1 activates the document control with the customer document path and ID
				// 2 with the supplier path. KillColumn then runs for every type.
				if (geschäftspartnerTyp.ID == 1)
					docControl.Activate(kunde.ID, kunde.Nummer.ToString(), dp.Kunde, 1);
				else if (geschäftspartnerTyp.ID == 2)
					docControl.Activate(kunde.ID, kunde.Nummer.ToString(), dp.Lieferanten, 2);
				docControl.KillColumn(kunde.ID);

				// Edit mode is requested only if the form is not already editing; the
				// ApplicationException handler below releases it under the same condition.
				if (!editiermodus)
					kunde.QueryEditmode();

				// The entries are loaded again inside the transaction, so the chosen action
				// applies to the current set rather than the one listed in the dialog.
				try
				{
					if (k)
						postbucheinträge = Postbuch.Postbucheintrag.LoadPostbucheintragInfos((Kunden)kunde, true);
					else if (lie)
						postbucheinträge = Postbuch.Postbucheintrag.LoadPostbucheintragInfos((Lieferant)kunde, true);
				}
				catch {}

				if (verknüpfung == Postbuch.VerknüpfteDatensätze.Löschen)
					Postbuch.Postbucheintrag.Löschen(postbucheinträge);
				else if (verknüpfung == Postbuch.VerknüpfteDatensätze.Ignorieren)
					Postbuch.Postbucheintrag.AufManuellSetzen(postbucheinträge);

				// The record is deleted before its list item is removed by ID and the first tab is
				// selected; the commit comes last.
				kunde.Delete();
				ucSuchPanel.lvKunden.DeleteItem(kunde.ID);
				tcFormular.SelectedIndex = 0;

				User.Current.Datenbankverbindung.Commit();
			}
			catch (ApplicationException e)
			{
				User.Current.Datenbankverbindung.Rollback();
				if (!editiermodus)
					kunde.LeaveEditmode();
				WindowsControlLibrary.Misc.ZephirEvents.Notification(e);
			}
			catch
			{
				User.Current.Datenbankverbindung.Rollback();
				throw;
			}
		}

		private bool LieferabrufArchivPfadÜberprüfen()
		{
			bool ErrorOccurred = false;
			string message = null;
			// The trimmed path gets a trailing backslash if it lacks one, so "D:\Abruf" becomes
			// "D:\Abruf\" and is written back to the text box.
			string path = tbLieferabrufArchivPfad.Text.Trim();
			// An empty box means no archive folder is set, and no directory check is done.
			if (tbLieferabrufArchivPfad.Text == String.Empty)
				return true;
			if (path.LastIndexOf("\\") != path.Length - 1)
				path = path + "\\";
			try
			{
				// The folder is created when missing. Any error switches to the logistics tab and
				// its message is shown in a dialog.
				if (!System.IO.Directory.Exists(path))
					System.IO.Directory.CreateDirectory(path); 
			}
			catch(Exception ex)
			{
				tcFormular.SelectedTab = tabPageLogistik;
				ErrorOccurred = true;
				message = ex.Message;
			}
			tbLieferabrufArchivPfad.Text = path;
			if (ErrorOccurred)
			{
				MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Beim Speichern des Archivpfades für VDA-Lieferabrufe trat folgender Fehler auf:\r\n{0}", message));
				return true;
			}
			return true;
		}

		protected override void Löschen()
		{
			if (!PermSet.Delete)
				return;

			// A focused contact list or the contact tab sends the delete to the contact; otherwise
			// a partner is deleted only if at least one row is selected.
			if (this.AnsprechpartnerActivated() || tcFormular.SelectedTab == tabPageAnsprech)
				AnsprechpartnerLöschen();
			else if (ucSuchPanel.lvKunden.SelectedItems.Count >= 1)
				KundeLöschen();
		}

		protected void Mandatsdatensetzen()
		{
			// The SEPA mandate's pending database action follows the payment method. Direct debit
			// (Lastschrift) enables the mandate button only in edit mode. Outside edit mode, or
			// with no partner, the button is disabled and the mandate is left unchanged.
			if (kunde != null && (FiBuModul.Base.ZahlungsArt)cobZahlart.SelectedItem == FiBuModul.Base.ZahlungsArt.Lastschrift)
			{
				if (editiermodus || edit)
				{
					buMandat.Enabled = true;
					//Vorhandene Mandatsdaten überschreiben
					if (kunde.Sepamandat.ID != 0)
						kunde.Sepamandat.datenbankoperation = SepaMandate.Datenbankoperation.Überschreiben;

					//Neue Mandatsdaten einfügen
					else if (kunde.Sepamandat.DatumUnterschrift != null)//wenn das Unterschriftsdatum nicht leer ist ist ein Mandat vorgemerkt
						kunde.Sepamandat.datenbankoperation = SepaMandate.Datenbankoperation.Einfügen;
				}
				else
					buMandat.Enabled = false;
			}
			else if (kunde != null && (FiBuModul.Base.ZahlungsArt)cobZahlart.SelectedItem != FiBuModul.Base.ZahlungsArt.Lastschrift)
			{
				if (editiermodus || edit)
				{
					buMandat.Enabled = false;
					// Leaving direct debit marks a stored mandate (ID not 0) for deletion; an
					// unsaved one (ID 0) gets Nichts, so nothing is written.
					kunde.Sepamandat.datenbankoperation = kunde.Sepamandat.ID == 0 ? SepaMandate.Datenbankoperation.Nichts : SepaMandate.Datenbankoperation.Löschen;
				}
				else
					buMandat.Enabled = false;
			}
			else
				buMandat.Enabled = false;
		}

		private void MarketingButtonUpdate()
		{
			// Needs a loaded contact; the caption shows the number of entries in that contact's
			// category list.
			buMarketing.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Marketing ({0} Einträge)", ansp.KategorienListe.Items.Count);
		}

		protected override void MaskenLaden()
		{
			// Every tab except the contact tab first moves focus back to the search panel's active
			// list.
			if (tcFormular.SelectedTab == tabPageKunde)
				ucSuchPanel.ActiveListView.Focus();
			if (tcFormular.SelectedTab == tabPageFaktura)
				ucSuchPanel.ActiveListView.Focus();
			if (tcFormular.SelectedTab == tabPageKonditionen)
				ucSuchPanel.ActiveListView.Focus();
			if (tcFormular.SelectedTab == tabPageBelege)
				ucSuchPanel.ActiveListView.Focus();
			if (tcFormular.SelectedTab == tabPageDokumente)
				ucSuchPanel.ActiveListView.Focus();
			if (tcFormular.SelectedTab == tabPageLogistik)
				ucSuchPanel.ActiveListView.Focus();
			if (tcFormular.SelectedTab == tabPagePlanung)
				ucSuchPanel.ActiveListView.Focus();

			if (!PermSet.Read)
				return;
			// editiermodus is held false while the tabs load and restored at the end; edit carries
			// the real state for the Init methods in between.
			edit = editiermodus;
			editiermodus = false;

			// Only the selected tab is filled, and only if its loaded flag is still false; other
			// tabs wait until they are opened.
			if (tcFormular.SelectedTab == tabPageKunde && !tabKundeLoaded)
				InitTabKunde();

			//Infotab
			if (tcFormular.SelectedTab == tabPageDokumente && !tabInfoLoaded)
			{
				InitTabInfo();
				ucSuchPanel.ActiveListView.Focus();
			}

			//Tab Ansprechpartner
			if (tcFormular.SelectedTab == tabPageAnsprech && !tabAnsprechLoaded)
				InitTabAnsprech();

			//Logistik
			if (tcFormular.SelectedTab == tabPageLogistik && !tabLogistikLoaded)
				InitTabLogistik();

			//Tab Auftrag
			if (tcFormular.SelectedTab == tabPageBelege && !tabAuftragLoaded)
				InitTabAuftrag();

			if (tcFormular.SelectedTab == tabPageFaktura && !tabFakturaLoaded)
				InitTabFaktura();

			if (tcFormular.SelectedTab == tabPagePlanung && !tabPlanungLoaded)
			{
				InitTabPlanung();
				// Planning is the only tab whose fill is followed by TextboxZuweisung.
				TextboxZuweisung();
			}
			
			// Subclass hook; it runs while editiermodus is still false, before edit mode is
			// restored.
			OnMaskenLaden();

			editiermodus = edit;
			edit = false;
		}

		protected override void Neu()
		{
			if (!PermSet.New)
				return;

			// Finance setup must be complete before any record is created. Otherwise an
			// ApplicationException stops creation before either branch runs.
			if (fibuParameter != null)
				if (!fibuParameter.Eingerichtet)
					throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Richten Sie bitte die Finanzbuchhaltung unter Rechnungswesen->Einrichtung->Finanzbuchhaltung ein!"));

			if (AnsprechpartnerActivated())
				NeuerAnsprechpartner();
			else
				NeuerKunde();
			UpdateButtons();
		}

		private void NeuerAnsprechpartner()
		{
			
			if (kunde == null) return;
			if (!PermSet.New)
				return;
			// Speicherabfrage may save or switch the partner. If the ID differs afterwards, the
			// new contact is not created, so it cannot attach to the wrong partner.
			int old = kunde.ID;
			if (!Speicherabfrage())
				return;
			if (kunde.ID != old)
				return;
			
			try
			{
				Bearbeiten();
				SetEditable(tabPageAnsprech, true);
				// The new contact starts as a copy of the partner's own data, with the partner as
				// its parent.
				ansp = WaWi.DatensatzKopieren.DatensatzKopierer.Geschäftspartner2Ansprechpartner(kunde, kunde, false, false);
				// The inserting flag is true only while the new item is added to the contact list.
				inserting = true;
				ucSuchPanel.lvAnsp.InsertListViewItem(ansp);
				inserting = false;

				// The tab is refilled only when the partner actually enters edit mode.
				if (kunde.QueryEditmode())
					MaskenLaden();

				tcFormular.SelectedTab = tabPageAnsprech;

				//Bearbeiter-Vorbelegung von Adresse holen
				ucAnspBearbeiter.Mitarbeiter = ucBetreuer.Mitarbeiter;
				if (ucAnspBearbeiter.Mitarbeiter != null)
					ansp.BetreuerID = ucAnspBearbeiter.Mitarbeiter.ID;

				//Sonstiges
				cobAnspAnrede.Focus();
				AnsprechpartnerMaskenLaden();
				DatensatzWurdeVerändert();
			}
			catch (ApplicationException e)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(e);
			}
		}

		private void NeuerKunde()
		{
			if (!Speicherabfrage())
				return;
			if (!PermSet.New)
				return;
			try
			{
				this.BearbeitenVerlassen(true);
				
				// A true result from CheckDemoConstraints stops creation, after edit mode has
				// already been left.
				if (CheckDemoConstraints(geschäftspartnerTyp))
					return;

				kunde = GeschäftspartnerErzeugen();
				if (this is LieferantenFormular)
				{
					// On the supplier form the record takes the form's supplier type unless it is
					// already marked Beides.
					if (kunde.LieferantenTyp != FiBuModul.Base.LieferantenTyp.Beides)
						kunde.LieferantenTyp = lieferantenTyp;
					// Document templates are copied into the new record's document store: type 2
					// for suppliers, type 1 for customers, each with its own final flag.
					WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.Dokumente.DokumenteKopieren(2, kunde.ID, "kundendokumente", false);
				}
				else
				{
					WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.Dokumente.DokumenteKopieren(1, kunde.ID, "kundendokumente", true);
				}
				ansp = null;
				inserting = true;
				ucSuchPanel.InsertListViewItem(kunde);
				ucSuchPanel.lvAnsp.Items.Clear();
				inserting = false;
				// The loaded flags are reset before MaskenLaden, so every tab is filled again from
				// the new record when it is opened.
				ResetTabPageFlags();
				MaskenLaden();
				tcFormular.SelectedTab = tabPageKunde;
				UpdateButtons();
				// Edit mode is entered only after the customer tab is showing and the buttons are
				// updated, and the record is then marked changed.
				Bearbeiten();
				DatensatzWurdeVerändert();
			}
			catch (ApplicationException e)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(e);
			}
		}

		protected virtual void OnInit()
		{
			// The base class is set up with the search panel and tab control first; the user and
			// event wiring below depend on it.
			InitZephirBaseClass(ucSuchPanel, this.tcFormular, suche);
			UpdateButtons();

			ucSuchPanel.User = user;
			ucStSchl.User = user;
			ucKostenstelle.User = user;
			ucKostentraeger.User = user;
			ucBetreuer.User = user;
			ucAnspBearbeiter.User = user;
			ucAnspBearbeiter.BewerberAusblenden = true;
			ucAnschrift.User = user;
			ucAnspAnschrift.User = user;
			//Vorwahl
			ucAnspAnschrift.PopUp.AddVorwahlField(cobAnspTelVor);
			ucAnspAnschrift.PopUp.AddVorwahlField(cobAnspFaxVor);
			ucAnschrift.PopUp.AddVorwahlField(tbTelefonVorw);
			ucAnschrift.PopUp.AddVorwahlField(tbFaxVorw);
			ActiveControl = ucSuchPanel.tbSuche;
			ucIBANBankverbindung.user = user;
			ucKreditkarten.user = user;
			ucZahlungsbedingungen.User = user;
            ucKostenstelle.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle;
            ucKostentraeger.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger;

			try
			{
				// Unfinished finance setup is reported in a message box, but initialisation still
				// continues.
				fibuParameter = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter(user);
				if (fibuParameter != null)
				{	
					if (!fibuParameter.Eingerichtet)
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Richten Sie bitte die Finanzbuchhaltung unter Rechnungswesen->Einrichtung->Finanzbuchhaltung ein!"));
				}
			}
			catch(ApplicationException e)
			{
				MessageBox.Show(this, e.Message, WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			transportdienstPicker1.User=user;
			transportdienstPicker1.ComboBox=cobTransArt;
			ucTour.User = user;
			lieferbedingungsPicker2.User = user;
			InitCombo();

			// The currency label uses the currency code (WKZ), or the short name when the code is
			// an empty string.
			string waehr = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
			laWährung1.Text=waehr;
			laWährung2.Text=waehr;
			laWährung3.Text=waehr;
			laWährung4.Text=waehr;

			// Every tab starts locked, and each gets a change handler installed so edits can be
			// detected.
			foreach (TabPage page in tcFormular.TabPages)
			{
				SetEditable(page, false);
				ChangedHandlerInstallieren(page);
			}
			cobMwSt.Items.AddRange(WindowsControlLibrary.Belege.MwStBerechungsart.GetValues());

			ucSuchPanel.lvKunden.ItemActivate += new EventHandler(this.lvKunden_ItemActivate);
			ucSuchPanel.lvAnsp.ItemActivate += new EventHandler(this.lvAnsp_ItemActivate);
			ucSuchPanel.lvKunden.SelectedIndexChanged += new EventHandler(this.lvKunden_SelectedIndexChanged);
			ucSuchPanel.lvAnsp.SelectedIndexChanged += new EventHandler(this.lvAnsp_SelectedIndexChanged);
			ucSuchPanel.lvKunden.GotFocus += new EventHandler(this.KundenGroupFocused);
			ucSuchPanel.lvAnsp.Enter += new EventHandler(this.AnspGroupFocused);
			// Ends with no partner selected, so the form opens empty until a list row is chosen.
			KeinKundeAusgewählt();
		}

		protected virtual void OnMaskenLaden()
		{
		}

		/// <summary>
		/// Empty by default; nothing in the code shown here calls it.
		/// </summary>
		protected virtual void OnResetTabPageFlags()
		{
		}

		/// <summary>
		/// Empty by default; nothing in the code shown here calls it.
		/// </summary>
		protected virtual void OnSave()
		{
		}
	}
}
