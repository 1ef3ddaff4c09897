/*
 * Keeps the business-partner form's controls in step with the loaded partner (kunde), the selected
 * contact (ansp), edit mode and the user's permissions, and handles the form's button and checkbox
 * events. UpdateButtons is the central refresh: it derives the toolbar state and then calls
 * UpdateAnschriftProtected, and most handlers that change kunde call SetModified and then
 * UpdateButtons so Save and Discard follow the change. The two contact combo refreshers rebuild
 * their items from the search panel's contact list while a flag per combo is cleared. The
 * document-type checkbox handlers remove that type's flag from other contacts of the same partner
 * and save those contacts at once, or uncheck the box if the user declines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using DatabaseLibrary;
using FiBuModul.Base;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Pakete;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Geschäftspartner;

public partial class GeschäftspartnerFormular : ZephirBaseForm3
{
	/// <summary>
	/// Refreshes the toolbar first, then, when the current role lacks Edit permission, marks every
	/// invoicing, dunning and credit control as protected. This method only ever sets Protected to
	/// true and never clears it.
	/// </summary>
	protected void tabPageFakturaSchreibgeschützt()
	{
		ButtonsAnpassen(ucSuchPanel.ActiveListView, tsBearbeiten);
		if (!User.Current.RolePermission(AktRolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Edit))
		{
			buOP.Protected = true;
			LabelUStIDArt.Protected = true;
			LabelSteuernummerArt.Protected = true;
			tbStNr.Protected = true;
			tbUST.Protected = true;
			cobZahlart.Protected = true;
			ucIBANBankverbindung.Protected = true;
			ucKreditkarten.Protected = true;
			ucZahlungsbedingungen.Protected = true;
			tbFiBuKonto.Protected = true;
			ucStSchl.Protected = true;
			cobMwSt.Protected = true;
			ucKostenstelle.Protected = true;
			ucKostentraeger.Protected = true;
			cobFaktWaehrung.Protected = true;
			cobFaktWaehrung2.Protected = true;
			tbKreditlimit.Protected = true;
			tbOP.Protected = true;
			tbRestlimit.Protected = true;
			tbltzMahnung.Protected = true;
			tbltzRechnung.Protected = true;
			tbltzZahlung.Protected = true;
			tbMTag1.Protected = true;
			tbMTag2.Protected = true;
			tbMTag3.Protected = true;
			tbMahnRhythmus.Protected = true;
			tbMStufe.Protected = true;
			tbLiefersperreAbMahnstufe.Protected = true;
			cbAuftragssperre.Protected = true;
			cbMahnsperre.Protected = true;
			cbLiefersperre.Protected = true;
			cbLiefersperreAbLimit.Protected = true;
			tbFaktInfo.Protected = true;
			dateAnfrage.Protected = true;
			cobMitZahl.Protected = true;
			tbBoniIndex.Protected = true;
			tbUmsatz.Protected = true;
			tbKapital.Protected = true;
			tbKredit.Protected = true;
			cobZahlungserf.Protected = true;
			tbHR.Protected = true;
			tbInfo.Protected = true;
			ucZahlungAn.Protected = true;
		}
	}

	/// <summary>
	/// The contact's company and address fields are editable only in edit mode with "own address"
	/// checked. Otherwise they are protected, because cbAnschrift_CheckedChanged fills them from
	/// the partner's address.
	/// </summary>
	private void UpdateAnschriftProtected()
	{
		tbAnspFirm1.Protected = !editiermodus || !cbEigeneAnschrift.Checked;
		tbAnspFirm2.Protected = !editiermodus || !cbEigeneAnschrift.Checked;
		ucAnspAnschrift.Protected = !editiermodus || !cbEigeneAnschrift.Checked;
		cobAnspTelVor.Protected = !editiermodus || !cbEigeneAnschrift.Checked;
		cobAnspFaxVor.Protected = !editiermodus || !cbEigeneAnschrift.Checked;
	}

	protected override void UpdateButtons()
	{
		// Returns before touching any control once the form is disposed.
		if (IsDisposed)
		{
			return;
		}

		// Save and Discard share one rule: a partner is loaded, it is new or has changes, and the
		// role may edit.
		bool enableSpeichernVerwerfen = kunde != null && (kunde.Modified || kunde.IsNew) && PermSet.Edit;
		tsVerwerfen.Enabled = enableSpeichernVerwerfen;
		tsSpeichern.Enabled = enableSpeichernVerwerfen;
		// With the contact group active, Delete and Copy act on the selected contact, while New
		// only needs a partner to attach the new contact to.
		if (AnsprechpartnerActivated())
		{
			tsLöschen.Enabled = ansp != null && PermSet.Delete;
			tsKopieren.Enabled = ansp != null && PermSet.New;
			tsNeu.Enabled = kunde != null && PermSet.New;
		}
		else
		{
			// A Lieferant with ID 2 or a Kunde with ID 1 can never be deleted, but a Kunde with ID
			// 2 can. Partners of any other type fail both branches and are never deletable here.
			tsLöschen.Enabled = kunde != null && ((kunde.Typ == GeschäftspartnerTyp.Lieferant && kunde.ID != 2) || (kunde.Typ == GeschäftspartnerTyp.Kunde && kunde.ID != 1)) && PermSet.Delete;
			tsKopieren.Enabled = kunde != null && PermSet.New;
			// New in partner mode depends only on dsPermSet.New, so it stays available with no
			// partner loaded.
			tsNeu.Enabled = dsPermSet.New;
		}
		miDatensatzÄnderungen.Enabled = kunde != null;
		UpdateAnschriftProtected();
		ButtonsAnpassen(ucSuchPanel.ActiveListView, tsBearbeiten);
		// The Edit button is assigned after ButtonsAnpassen, so this last assignment is what
		// stands. It is off while already in edit mode.
		if (AnsprechpartnerActivated())
		{
			tsBearbeiten.Enabled = ansp != null && PermSet.Edit && !editiermodus;
		}
		else
		{
			tsBearbeiten.Enabled = kunde != null && PermSet.Edit && !editiermodus;
		}
	}

	/// <summary>
	/// Rebuilds the freight-contact combo from the search panel's contact list and reselects the
	/// item whose ID matches ansp. With no contact, selectedID is 0, so an item is reselected only
	/// if a listed contact has ID 0.
	/// </summary>
	private void UpdateCobAnspFracht()
	{
		cobAnspFracht.Protected = !editiermodus || AusgewählterGeschäftspartner == null;
		Ansprechpartner.Ansprechpartner ausgewählt = null;
		int selectedID = ((ansp == null) ? 0 : ansp.ID);
		bool hatEinträge = false;
		try
		{
			// The flag stays cleared while items are removed and added, and finally restores it
			// even if enumerating the list throws.
			cobAnspFracht_SelectedIndexChanged_Enabled = false;
			cobAnspFracht.Items.Clear();
			foreach (Ansprechpartner.Ansprechpartner AP in ucSuchPanel.AnsprechpartnerListe)
			{
				hatEinträge = true;
				cobAnspFracht.Items.Add(AP);
				if (AP.ID == selectedID)
				{
					ausgewählt = AP;
				}
			}
		}
		finally
		{
			cobAnspFracht_SelectedIndexChanged_Enabled = true;
			if (ausgewählt != null)
			{
				// The selection is set after the flag is restored, so the flag does not hold back
				// this selection change.
				cobAnspFracht.SelectedItem = ausgewählt;
			}
		}
		// With an empty list the combo is protected even in edit mode, because there is nothing to
		// choose.
		if (!hatEinträge)
		{
			cobAnspFracht.Protected = true;
		}
	}

	/// <summary>
	/// Same rebuild and reselection as UpdateCobAnspFracht, for the contact combo and its own flag.
	/// </summary>
	private void UpdateCobAnsprechpartner()
	{
		cobAnsp.Protected = !editiermodus || AusgewählterGeschäftspartner == null;
		Ansprechpartner.Ansprechpartner ausgewählt = null;
		int selectedID = ((ansp == null) ? 0 : ansp.ID);
		bool hatEinträge = false;
		try
		{
			cobAnsp_SelectedIndexChanged_Enabled = false;
			cobAnsp.Items.Clear();
			foreach (Ansprechpartner.Ansprechpartner AP in ucSuchPanel.AnsprechpartnerListe)
			{
				hatEinträge = true;
				cobAnsp.Items.Add(AP);
				if (AP.ID == selectedID)
				{
					ausgewählt = AP;
				}
			}
		}
		finally
		{
			cobAnsp_SelectedIndexChanged_Enabled = true;
			if (ausgewählt != null)
			{
				cobAnsp.SelectedItem = ausgewählt;
			}
		}
		if (!hatEinträge)
		{
			cobAnsp.Protected = true;
		}
	}

	/// <summary>
	/// Computes four totals, each from seven input boxes through
	/// ZuschüsseBerechnung.GetSummeZuschüsse. The P boxes, the plain boxes and their Gew
	/// counterparts each feed their own total.
	/// </summary>
	private void TextboxZuweisung()
	{
		tbGesamtP.Value = ZuschüsseBerechnung.GetSummeZuschüsse(tbJahrP.Value, tbQuartalP.Value, tbKooperationP.Value, tbWerbekostenP.Value, tbSonstige1P.Value, tbSonstige2P.Value, tbSkontiP.Value);
		tbGesamt.Value = ZuschüsseBerechnung.GetSummeZuschüsse(tbJahr.Value, tbQuartal.Value, tbKooperation.Value, tbWerbekosten.Value, tbSonstige1.Value, tbSonstige2.Value, tbSkonti.Value);
		tbGewGesamtP.Value = ZuschüsseBerechnung.GetSummeZuschüsse(tbGewJahrP.Value, tbGewQuartalP.Value, tbGewKooperationP.Value, tbGewWerbekostenP.Value, tbGewSonstige1P.Value, tbGewSonstige2P.Value, tbGewSkontiP.Value);
		tbGewGesamt.Value = ZuschüsseBerechnung.GetSummeZuschüsse(tbGewJahr.Value, tbGewQuartal.Value, tbGewKooperation.Value, tbGewWerbekosten.Value, tbGewSonstige1.Value, tbGewSonstige2.Value, tbGewSkonti.Value);
	}

	protected override void Verwerfen()
	{
		if (kunde == null)
		{
			return;
		}
		// For a partner that was never saved, its document column is removed by ID before the
		// record is rejected.
		if (kunde.IsNew)
		{
			docControl.Activate(kunde.ID, "");
			docControl.KillColumn(kunde.ID);
		}
		// Reject runs before the tab flags are reset and the masks reloaded, so the reload reads
		// kunde after rejection.
		kunde.Reject();
		ResetTabPageFlags();
		MaskenLaden();
		// A new, unsaved contact is discarded first. Otherwise a partner that reports Deleted
		// after Reject is removed from the list by ID.
		if (ansp != null && ansp.IsNew)
		{
			AnspVerwerfen();
		}
		else if (kunde.Deleted)
		{
			ucSuchPanel.lvKunden.DeleteItem(kunde.ID);
		}
		else
		{
			MaskenLaden();
		}
		// Edit mode is left on every path past the null check.
		Editiermodus(false);
	}

	/// <summary>
	/// Adds the combo's current text as an item unless an existing item's ToString matches it
	/// exactly, compared case-sensitively. An empty text is added too when no empty item exists.
	/// </summary>
	protected void AddNewBezeichnungIfNecessaryToCobBezeichnung()
	{
		bool addNewPos = true;
		string temptext = cobFunktion.Text;
		foreach (object item in cobFunktion.Items)
		{
			if (temptext == item.ToString())
			{
				addNewPos = false;
			}
		}
		if (addNewPos)
		{
			cobFunktion.Items.Add(temptext);
		}
	}

	/// <summary>
	/// Switches the combo to free-text entry and turns off its own add prompts, so a text not in
	/// the list can stand and AddNewBezeichnungIfNecessaryToCobBezeichnung can add it.
	/// </summary>
	protected void cobBezeichnungVorbereitet(string aktuelletext)
	{
		cobFunktion.FragenObHinzufügen = false;
		cobFunktion.HinzufügenOhneFrage = false;
		cobFunktion.DropDownStyle = ComboBoxStyle.DropDown;
		// The text is assigned only when it is not empty or whitespace. Blank text leaves the
		// combo's current text as it is.
		if (!string.IsNullOrWhiteSpace(aktuelletext))
		{
			cobFunktion.Text = aktuelletext;
		}
	}

	/// <summary>
	/// Returns true, after a warning, when a demo user has reached the limit for this partner type.
	/// Outside demo mode it always returns false.
	/// </summary>
	public static bool CheckDemoConstraints(GeschäftspartnerTyp GeschäftspartnerTyp)
	{
		if (User.Current.Demo)
		{
			int max = 0;
			string description = "Unbekannt";
			string type;
			// Kunde counts rows with eTyp=1 against 100. Every other type counts rows with eTyp=2
			// against 20.
			if (GeschäftspartnerTyp == GeschäftspartnerTyp.Kunde)
			{
				max = 100;
				type = "eTyp=1";
				description = "Kunden";
			}
			else
			{
				max = 20;
				type = "eTyp=2";
				description = "Lieferanten bzw. Hersteller";
			}
			// Rows with Nummer 0 are not counted. Example: 100 matching customers gives 100 >=
			// 100, so the warning shows and true is returned, while 99 returns false.
			object obj = User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM kunden WHERE Nummer<>0 AND " + type);
			Trace.WriteLine(obj, "Neuer Kunde");
			if (Convert.ToInt32(obj) >= max)
			{
				MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Sie können in der Demo-Version nur {0} {1} verwalten.", max, description), Sprachtools.Translate("ZEPHIR Avenue Demo"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Runs only with a partner loaded. It switches to the contact tab and makes the contact group
	/// the active one. UpdateButtons is called afterwards because AnsprechpartnerActivated now
	/// selects the contact branch.
	/// </summary>
	private void AnspGroupFocused(object sender, EventArgs e)
	{
		if (kunde != null)
		{
			tcFormular.SelectedTab = tabPageAnsprech;
			ucSuchPanel.KundenGroupBox.Activated = false;
			ucSuchPanel.AnsprechpartnerGroupBox.Activated = true;
			ucSuchPanel.EnsureListViewSelected(ucSuchPanel.lvAnsp);
			UpdateButtons();
		}
	}

	/// <summary>
	/// Fills only empty fax and phone prefixes from the address popup's Vorwahl and keeps any value
	/// already entered.
	/// </summary>
	private void AnspPopUp_ModifiedChanged(object sender, EventArgs e)
	{
		if (cobAnspFaxVor.Text == "")
		{
			cobAnspFaxVor.Text = ucAnspAnschrift.PopUp.Vorwahl.Text;
		}
		if (cobAnspTelVor.Text == "")
		{
			cobAnspTelVor.Text = ucAnspAnschrift.PopUp.Vorwahl.Text;
		}
	}

	/// <summary>
	/// Opens the mandate dialog only for a loaded partner whose selected payment type is
	/// Lastschrift.
	/// </summary>
	private void buMandat_Click(object sender, EventArgs e)
	{
		if (kunde != null)
		{
			ZahlungsArt zahlungsArt = (ZahlungsArt)cobZahlart.SelectedItem;
			if (zahlungsArt != ZahlungsArt.Lastschrift)
			{
				return;
			}
			using MandatDialog dialog = new MandatDialog(kunde);
			if (DialogResult.OK == dialog.ShowDialog(this))
			{
				// An ID other than 0 means the mandate exists, so changes overwrite it. Example: a
				// mandate with ID 0 and a new signing date is marked Einfügen.
				bool updated = kunde.Sepamandat.ID != 0;
				bool willBeUpdated = false;
				// Each field is copied back only when it differs, so confirming an unchanged
				// dialog leaves kunde unmodified.
				if (kunde.Sepamandat.DatumUnterschrift != dialog.dpUnterschriftsdatum.ZephirValue)
				{
					kunde.Sepamandat.DatumUnterschrift = dialog.dpUnterschriftsdatum.ZephirValue;
					kunde.SetModified();
					willBeUpdated = true;
				}
				if (kunde.Sepamandat.Bemerkungen != dialog.tbBemerkungen.Text)
				{
					kunde.Sepamandat.Bemerkungen = dialog.tbBemerkungen.Text;
					kunde.SetModified();
					willBeUpdated = true;
				}
				if (willBeUpdated)
				{
					kunde.Sepamandat.datenbankoperation = (updated ? SepaMandate.Datenbankoperation.Überschreiben : SepaMandate.Datenbankoperation.Einfügen);
					if (updated && !kunde.Modified)
					{
						kunde.SetModified();
						UpdateButtons();
					}
					if (!updated)
					{
						UpdateButtons();
					}
				}
			}
		}
	}

	/// <summary>
	/// DatensatzWurdeVerändert runs only on OK with a reported change. The marketing button is
	/// refreshed in every case, after the dialog is disposed.
	/// </summary>
	private void buMarketing_Click(object sender, EventArgs e)
	{
		using (AnsprechpartnerMarketingDialog dialog = new AnsprechpartnerMarketingDialog(ansp))
		{
			if (dialog.ShowDialog(this) == DialogResult.OK && dialog.Geändert)
			{
				DatensatzWurdeVerändert();
			}
		}
		MarketingButtonUpdate();
	}

	private void buOP_Click(object sender, EventArgs e)
	{
		// No dialog opens for default partners. The flag passed tells the dialog whether the
		// account is a Lieferant account.
		if (kunde != null && !Geschäftspartner.IsDefaultGeschäftspartner(kunde.ID))
		{
			using OPInfoDialog dialog = new OPInfoDialog(kunde.Nummer, kunde.KontoArt == KontoArt.Lieferant);
			dialog.ShowDialog(this);
		}
	}

	private void buQuellensteuer_Click(object sender, EventArgs e)
	{
		// Runs only in edit mode. On OK the three exemption flags are copied from the dialog's gp
		// back to kunde, which is then marked modified.
		if (editiermodus && kunde != null)
		{
			using QuellenSteuerGeschäftspartnerDialog dialog = new QuellenSteuerGeschäftspartnerDialog(kunde);
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				kunde.QStGewinnBefreit = dialog.gp.QStGewinnBefreit;
				kunde.QStMwStBefreit = dialog.gp.QStMwStBefreit;
				kunde.QStGwStBefreit = dialog.gp.QStGwStBefreit;
				kunde.SetModified();
				UpdateButtons();
			}
		}
	}

	private void buSucheLieferabrufArchivPfad_Click(object sender, EventArgs e)
	{
		string tempString = tbLieferabrufArchivPfad.Text;
		// The change notification fires only when the chosen folder differs from the previous
		// text.
		tbLieferabrufArchivPfad.Text = SetDirectory(tbLieferabrufArchivPfad.Text, kunde.VdaTransferOrdner);
		if (!(tbLieferabrufArchivPfad.Text == tempString))
		{
			DatensatzWurdeVerändert(tbLieferabrufArchivPfad, null);
		}
	}

	private void buVDAcodes_Click(object sender, EventArgs e)
	{
		// The hint appears when both numbers are empty, but the assignment dialog still opens
		// afterwards with the partner's existing VDA records.
		if (tbSender.Text.Trim() == "" && tbEmpfänger.Text.Trim() == "")
		{
			MessageBox.Show(this, Sprachtools.Translate("Es wurde weder Sender- noch Empfängernummer angegeben."), Sprachtools.TranslateVar(Text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		List<VDAGPDatensatz> tempVDAs = Geschäftspartner.GPDatensätzeNachID(kunde.ID);
		using VDAgpZuordnungenDialog dialog = new VDAgpZuordnungenDialog(tbSender.Text.Trim(), tbEmpfänger.Text.Trim(), tempVDAs, kunde as Kunden);
		dialog.ShowDialog(this);
		// When the dialog reports updated numbers, both text boxes are cleared.
		if (dialog.Nummeraktualisiern)
		{
			tbSender.Text = "";
			tbEmpfänger.Text = "";
		}
	}

	private void cbAnschrift_CheckedChanged(object sender, EventArgs e)
	{
		// When unchecked, the contact takes the partner's company names and address. Country is
		// copied by ID and state by list index, which assumes both state combos list the same
		// entries.
		if (!cbEigeneAnschrift.Checked)
		{
			tbAnspFirm1.Text = tbKuFirm1.Text;
			tbAnspFirm2.Text = tbKuFirm2.Text;
			ucAnspAnschrift.tbStraße.Text = ucAnschrift.tbStraße.Text;
			ucAnspAnschrift.tbPLZ.Text = ucAnschrift.tbPLZ.Text;
			ucAnspAnschrift.tbOrt.Text = ucAnschrift.tbOrt.Text;
			ucAnspAnschrift.tbPostfach.Text = ucAnschrift.tbPostfach.Text;
			ucAnspAnschrift.cobLand.SelectedID = ucAnschrift.cobLand.SelectedID;
			ucAnspAnschrift.cobBundesland.SelectedIndex = ucAnschrift.cobBundesland.SelectedIndex;
		}
		UpdateAnschriftProtected();
	}

	/// <summary>
	/// Keeps AUFTRAG-style exclusivity for ANGEBOT. On a check, the first other contact already
	/// holding the flag triggers a prompt. On Yes, that contact and every later one lose the flag
	/// and are saved at once, without further prompts. On No, the box is unchecked and the loop
	/// stops, and contacts already cleared stay saved. Unchecking the box returns at the top, so it
	/// does not loop.
	/// </summary>
	private void cbAnspAngebot_CheckedChanged(object sender, EventArgs e)
	{
		if (!cbAnspAngebot.Checked)
		{
			return;
		}
		bool firstConfirmSave = false;
		foreach (Ansprechpartner.Ansprechpartner ansp in kunde.Ansprechpartner)
		{
			if (!ansp.Angebot || ansp.ID == this.ansp.ID)
			{
				continue;
			}
			if (firstConfirmSave || MessageBox.Show(this, Sprachtools.Translate("Für die Belegart ANGEBOT wurde bereits ein anderer Ansprechpartner \n{0} voreingestellt.\nMöchten Sie trotzdem fortfahren?", ansp.Nachname), Sprachtools.S_Speichern, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				cbAnspAngebot.Checked = true;
				ansp.Angebot = false;
				ansp.Save();
				firstConfirmSave = true;
				continue;
			}
			cbAnspAngebot.Checked = false;
			break;
		}
	}

	/// <summary>
	/// Same exclusive handling as the ANGEBOT checkbox, for the AUFTRAG flag.
	/// </summary>
	private void cbAnspAuftrag_CheckedChanged(object sender, EventArgs e)
	{
		if (!cbAnspAuftrag.Checked)
		{
			return;
		}
		bool firstConfirmSave = false;
		foreach (Ansprechpartner.Ansprechpartner ansp in kunde.Ansprechpartner)
		{
			if (!ansp.Auftrag || ansp.ID == this.ansp.ID)
			{
				continue;
			}
			if (firstConfirmSave || MessageBox.Show(this, Sprachtools.Translate("Für die Belegart AUFTRAG wurde bereits ein anderer Ansprechpartner \n{0} voreingestellt.\nMöchten Sie trotzdem fortfahren?", ansp.Nachname), Sprachtools.S_Speichern, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				cbAnspAuftrag.Checked = true;
				ansp.Auftrag = false;
				ansp.Save();
				firstConfirmSave = true;
				continue;
			}
			cbAnspAuftrag.Checked = false;
			break;
		}
	}

	/// <summary>
	/// Same exclusive handling as the ANGEBOT checkbox, for the BEISTELLUNG flag.
	/// </summary>
	private void cbAnspBeistellung_CheckedChanged(object sender, EventArgs e)
	{
		if (!cbAnspBeistellung.Checked)
		{
			return;
		}
		bool firstConfirmSave = false;
		foreach (Ansprechpartner.Ansprechpartner ansp in kunde.Ansprechpartner)
		{
			if (!ansp.Beistellung || ansp.ID == this.ansp.ID)
			{
				continue;
			}
			if (firstConfirmSave || MessageBox.Show(this, Sprachtools.Translate("Für die Belegart BEISTELLUNG wurde bereits ein anderer Ansprechpartner \n{0} voreingestellt.\nMöchten Sie trotzdem fortfahren?", ansp.Nachname), Sprachtools.S_Speichern, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				cbAnspBeistellung.Checked = true;
				ansp.Beistellung = false;
				ansp.Save();
				firstConfirmSave = true;
				continue;
			}
			cbAnspBeistellung.Checked = false;
			break;
		}
	}

	/// <summary>
	/// Same exclusive handling as the ANGEBOT checkbox, for the GUTSCHRIFT flag.
	/// </summary>
	private void cbAnspGutschrift_CheckedChanged(object sender, EventArgs e)
	{
		if (!cbAnspGutschrift.Checked)
		{
			return;
		}
		bool firstConfirmSave = false;
		foreach (Ansprechpartner.Ansprechpartner ansp in kunde.Ansprechpartner)
		{
			if (!ansp.Gutschrift || ansp.ID == this.ansp.ID)
			{
				continue;
			}
			if (firstConfirmSave || MessageBox.Show(this, Sprachtools.Translate("Für die Belegart GUTSCHRIFT wurde bereits ein anderer Ansprechpartner \n{0} voreingestellt.\nMöchten Sie trotzdem fortfahren?", ansp.Nachname), Sprachtools.S_Speichern, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				cbAnspGutschrift.Checked = true;
				ansp.Gutschrift = false;
				ansp.Save();
				firstConfirmSave = true;
				continue;
			}
			cbAnspGutschrift.Checked = false;
			break;
		}
	}

	/// <summary>
	/// Same exclusive handling as the ANGEBOT checkbox, for the LIEFERSCHEIN flag.
	/// </summary>
	private void cbAnspLieferschein_CheckedChanged(object sender, EventArgs e)
	{
		if (!cbAnspLieferschein.Checked)
		{
			return;
		}
		bool firstConfirmSave = false;
		foreach (Ansprechpartner.Ansprechpartner ansp in kunde.Ansprechpartner)
		{
			if (!ansp.Lieferschein || ansp.ID == this.ansp.ID)
			{
				continue;
			}
			if (firstConfirmSave || MessageBox.Show(this, Sprachtools.Translate("Für die Belegart LIEFERSCHEIN wurde bereits ein anderer Ansprechpartner \n{0} voreingestellt.\nMöchten Sie trotzdem fortfahren?", ansp.Nachname), Sprachtools.S_Speichern, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				cbAnspLieferschein.Checked = true;
				ansp.Lieferschein = false;
				ansp.Save();
				firstConfirmSave = true;
				continue;
			}
			cbAnspLieferschein.Checked = false;
			break;
		}
	}

	/// <summary>
	/// Same exclusive handling as the ANGEBOT checkbox, for the MAHNUNG flag.
	/// </summary>
	private void cbAnspMahnung_CheckedChanged(object sender, EventArgs e)
	{
		if (!cbAnspMahnung.Checked)
		{
			return;
		}
		bool firstConfirmSave = false;
		foreach (Ansprechpartner.Ansprechpartner ansp in kunde.Ansprechpartner)
		{
			if (!ansp.Mahnung || ansp.ID == this.ansp.ID)
			{
				continue;
			}
			if (firstConfirmSave || MessageBox.Show(this, Sprachtools.Translate("Für die Belegart MAHNUNG wurde bereits ein anderer Ansprechpartner \n{0} voreingestellt.\nMöchten Sie trotzdem fortfahren?", ansp.Nachname), Sprachtools.S_Speichern, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				cbAnspMahnung.Checked = true;
				ansp.Mahnung = false;
				ansp.Save();
				firstConfirmSave = true;
				continue;
			}
			cbAnspMahnung.Checked = false;
			break;
		}
	}

	private void cbAnspRechnung_CheckedChanged(object sender, EventArgs e)
	{
		try
		{
			// Unlike the other document-type boxes, this check runs only in edit mode.
			if (!editiermodus || !cbAnspRechnung.Checked)
			{
				return;
			}
			bool confirmedRemove = false;
			// Open orders without the new billing address are counted first. One order gets the
			// singular text and any other positive count gets the plural text. Answering No
			// unchecks the box before any other contact is touched.
			int anzAuftraegeOhneRechndresse = ansp.AnzahlOffenerAufträgePrüfen();
			if (anzAuftraegeOhneRechndresse > 0)
			{
				string msg = "";
				msg = ((anzAuftraegeOhneRechndresse != 1) ? Sprachtools.Translate("Es existieren noch {0} offene Aufträge ohne die neue Rechnungsadresse.\nMöchten Sie trotzdem fortfahren?", anzAuftraegeOhneRechndresse) : Sprachtools.Translate("Es existiert noch ein offener Auftrag ohne die neue Rechnungsadresse.\nMöchten Sie trotzdem fortfahren?"));
				if (MessageBox.Show(this, msg, Sprachtools.S_Speichern, MessageBoxButtons.YesNo) == DialogResult.No)
				{
					cbAnspRechnung.Checked = false;
					return;
				}
			}
			// Same exclusive handling as the ANGEBOT checkbox, for the RECHNUNG flag.
			foreach (Ansprechpartner.Ansprechpartner ansp in kunde.Ansprechpartner)
			{
				if (!ansp.Rechnung || ansp.ID == this.ansp.ID)
				{
					continue;
				}
				if (confirmedRemove || MessageBox.Show(this, Sprachtools.Translate("Für die Belegart RECHNUNG wurde bereits ein anderer Ansprechpartner \n{0} voreingestellt.\nMöchten Sie trotzdem fortfahren?", ansp.Nachname), Sprachtools.S_Speichern, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					cbAnspRechnung.Checked = true;
					ansp.Rechnung = false;
					ansp.Save();
					confirmedRemove = true;
					continue;
				}
				cbAnspRechnung.Checked = false;
				break;
			}
		}
		catch (Exception ex)
		{
			// Any exception is shown only as a notification, and the checkbox keeps whatever state
			// it had reached.
			ZephirEvents.Notification(ex.Message);
		}
	}
}
