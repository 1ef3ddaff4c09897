/*
 * Settles open items (offene Posten) of one business document against a money account and posts
 * the result as a single booking. The constructor wires the pickers and list events, creates a
 * fresh Standardbuchung and fills the form from the IBeleg, which preselects a matching item
 * through OPSuchen. Each selection change runs MaskenLaden(OffenePosten), which gathers the
 * selected item IDs into aktBuchung.OPs, sums their remaining amounts and cash discounts into
 * opBetrag and skonto, builds the booking text and recomputes the remainder. The Buchen button
 * chains BuchenPrüfen, DatenfürBuchung and OPBuchung, passing a RestbetragDialogResult that says
 * whether a remainder stays open.
 */
using SachKontoPicker = FiBuModul.Sachkonto.SachKontoPicker;
using BuchungModul;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using FiBuModul.Base;
using WindowsControlLibrary.SpecialControls;
using ReWeModul.Buchung.GUI;
using ReWeModul.Sitzung;
using FiBuModul;
using ReWeModul.Buchung.Data;
using WindowsControlLibrary.Misc;
using WaWi.Belege.Interfaces;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using System.Drawing;

using Misc = WindowsControlLibrary.Misc;

namespace BelegVerbuchen
{
	/// <summary>
	/// Modal dialog; it closes with DialogResult.OK only after OPBuchung reports success, otherwise
	/// it stays open or closes with Cancel.
	/// </summary>
	public class OPVerrechnungDialog : ZephirBaseDialog
	{
		/// <summary>
		/// First selected open item, reloaded on every selection change; null when nothing is
		/// selected.
		/// </summary>
		private OffenePosten aktOP;
		/// <summary>
		/// Working item for the multi-selection loop in MaskenLaden(OffenePosten); it holds the
		/// last item processed.
		/// </summary>
		private OffenePosten tmpOP;
	    private IBeleg aktBeleg;
        private ZahlungsArt zahlungsart;
		/// <summary>
		/// Passed unchanged to every OPBuchung call; no code in this class assigns it after
		/// initialisation.
		/// </summary>
		private bool bezahlt = true;
        private ErrorProvider errorProvider1;
		/// <summary>
		/// The booking under construction; NeueBuchung replaces it, and the selection and picker
		/// handlers fill its accounts and OP list.
		/// </summary>
		private Standardbuchung aktBuchung = null;
		private ReWeModul.Sitzung.Sitzung aktSitzung = null;
        /// <summary>
        /// Loaded once in the constructor; supplies the chart-of-accounts flag for the text list
        /// and the SollBesteuerung switch for tax keys.
        /// </summary>
        private FiBuParameter fibuParameter = null;

        /// <summary>
        /// Set by buOPBuchen_Click right before posting and read by Verbuchen and
        /// RestbetragVerbuchen.
        /// </summary>
        private RestbetragDialogResult opBuchungDialogResult;
		private Button buAbbrechen;
		private GroupBox gbEingabe;
		private ZephirComboBox cobZahlungsart;
		private OffenePostenSuchPanel opSuchPanel;
		private GroupBox gbOPInfo;
		private FiBuModul.SteuerschlüsselPicker ucStSchl2;
		private ZephirLabel label4;
		private ZephirLabel label56;
		private ZephirDatePicker dateFällig;
		private DecimalTextBox tbSkonto;
		private ZephirLabel label39;
		private ZephirLabel label5;
		private EditableComboBox cobBuText;
		private ZephirLabel label41;
		private ZephirLabel label49;
		private BetragAnzeigePicker tbRestbetrag;
		private ZephirLabel label30;
		private ZephirLabel label38;
		private ZephirDatePicker dateBeleg;
		private DecimalTextBox tbZahlungsbetrag;
		private KontoPicker ucPersKonto;
		private SachKontoPicker ucSachkonto;
		private ZephirLabel label42;
		private ZephirLabel label43;
		private ZephirLabel label44;
		private User user;
		private Button buOPBuchen;
		private ZephirTextBox tbBelegNr2;
		private ZephirTextBox tbBelegNr1;

		/// <summary>
		/// Sum of the selected items' Restbetrag values, signed as stored on each item.
		/// </summary>
		private decimal opBetrag;
		/// <summary>
		/// Cash discount for the current selection; in the multi-selection case it carries the sign
		/// of each item's remaining amount.
		/// </summary>
		private decimal skonto;
		/// <summary>
		/// Entry order matters: index 0 (the translated "Z") and index 1 (the translated "G") are
		/// compared by number throughout the class, so reordering swaps debit and credit sides.
		/// </summary>
		public string[] ZahlungGutschrift = new string[] { Sprachtools.TranslateDom(Domain.Fibu,"Z"),
                                                              Sprachtools.TranslateDom(Domain.Fibu,"G") };

		private System.ComponentModel.IContainer components;

		public OPVerrechnungDialog(User User, IBeleg AktBeleg, ReWeModul.Sitzung.Sitzung AktSitzung)
		{
			//
			// Erforderlich für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
			// With no user the dialog stays unwired: no events, no booking object and no loaded
			// data.
			user = User;
			
			if(user == null)
				return;

			ucPersKonto.user = this.user;
			ucSachkonto.User = this.user;
            ucStSchl2.User = this.user;
            ucStSchl2.BezeichnungVisible = false;
            ucStSchl2.NullZulässig = true;

            // If the parameters cannot be loaded, the Buchen button is disabled and setup stops;
            // BuchenPrüfen then returns true at once because the button is disabled.
            try
            {
                fibuParameter = FiBuParameter.GetFibuParameter(user);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                buOPBuchen.Enabled = false;
                return;
            }

			// Created in code rather than through components, which is why Dispose releases it
			// separately.
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.ucSachkonto.Funktion = KontoFunktion.Geldkonto;
			this.ucPersKonto.SetKontoArt();
            this.ucPersKonto.NurPersonKonto = true;
            this.ucPersKonto.user = this.user;
			this.ucSachkonto.User = this.user;
			this.opSuchPanel.DataBase = user.Datenbankverbindung;
            // The text list is filtered by the chart-of-accounts flag, so only texts stored for
            // the active setting appear.
            this.cobBuText.SetContent("Buchungstext", user.Datenbankverbindung, "Buchungstext", "textID", "aText", "WHERE bSKR98eingestellt = " + fibuParameter.SKRKolumbienEingestellt.ToString() + " ORDER BY aText");
            this.cobBuText.FragenObHinzufügen = false;
            this.cobBuText.SKRKolumbienEingestellt = fibuParameter.SKRKolumbienEingestellt;

            cobZahlungsart.Items.AddRange(ZahlungGutschrift);

			// Events are attached before NeueBuchung and MaskenLaden, so the selection made by
			// OPSuchen during loading already runs the item handler and fills the form.
			this.opSuchPanel.OPListView.SelectedIndexChanged +=new EventHandler(OPListView_SelectedIndexChanged);
			this.opSuchPanel.OPListView.ItemActivate +=new EventHandler(OPListView_ItemActivate);
            this.ucPersKonto.AuswahlGeändert +=new EventHandler(PersKontoAusgewählt);
			this.ucSachkonto.AuswahlGeändert +=new EventHandler(SachKontoAusgewählt);
			this.aktBeleg = AktBeleg;
			aktSitzung = AktSitzung;
			
			// The booking must exist before MaskenLaden, because the selection handler writes into
			// aktBuchung.OPs.
			NeueBuchung();
			MaskenLaden();
		}

		/// <summary>
		/// Returns true only when every check passes; each failing check shows its own message or
		/// error marker and returns false. The date-in-future check and the period check are
		/// exclusive: a future date skips the period comparison.
		/// </summary>
		private bool BuchenPrüfen()
		{
			// A disabled Buchen button (failed parameter load) bypasses all checks.
			if(!buOPBuchen.Enabled)	return true;

			// Both booking sides are filled by the picker handlers; if either is still null, the
			// accounts were not chosen in a usable combination.
			if(aktBuchung.KontoHaben == null || aktBuchung.KontoSoll == null)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Es sind nicht alle benötigten Felder richtig ausgefüllt!"));
				return false;
			}
			
			if (MessageBox.Show(this, Sprachtools.Translate("Buchung starten?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question)!= DialogResult.Yes)
				return false;
			
			try
			{
				// Validation runs after the user confirms, so declining the question never marks
				// any fields.
				if(!ValidateAllControlsError(gbEingabe))		
					return false;
				if(!ValidateAllControlsError(gbOPInfo))		
					return false;

				// An empty amount text falls through to the error marker below instead of being
				// treated as zero.
				if(buOPBuchen.Enabled && tbZahlungsbetrag.Text != "")
				{
					if(dateBeleg.ZephirValue == null)
					{
						ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie das Belegdatum ein"));
						return false;
					}

					
					// Compared with the database server's clock, not the local one; the warning
					// defaults to No.
					if(dateBeleg.ZephirValue > user.Datenbankverbindung.GetDateTime())
					{
						if (MessageBox.Show(this, Sprachtools.Translate("Das Belegdatum ist größer als das Buchungsdatum!\nWollen Sie die Aktion fortführen?"), 
							Sprachtools.S_Achtung,
							MessageBoxButtons.YesNo, 
							MessageBoxIcon.Exclamation, 
							MessageBoxDefaultButton.Button2) != DialogResult.Yes)
						return false;
					}
					else if(aktSitzung != null && (dateBeleg.ZephirValue.Date.Month != aktSitzung.AktPeriode.Monat || dateBeleg.ZephirValue.Date.Year != aktSitzung.AktPeriode.Jahr))
					{
						if (MessageBox.Show(this, Sprachtools.Translate("Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!\nWollen Sie die Aktion fortführen?"), 
							Sprachtools.S_Achtung,
							MessageBoxButtons.YesNo, 
							MessageBoxIcon.Exclamation, 
							MessageBoxDefaultButton.Button2) != DialogResult.Yes)
							return false;
					}
					else
						errorProvider1.SetError(dateBeleg,"");

					// FeldCheck marks every missing field before focus moves to the personal
					// account picker.
					if(!FeldCheck())
					{
						ucPersKonto.Focus();
						return false;
					}
					else
					{
						// Collective direct-debit items get a notice here, and the check
						// returns false.
						if(aktOP != null && aktOP.ZVSammel)
						{
							ZephirEvents.Notification(Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden."));
							return false;
						}
                        return true;
					}
				}
				errorProvider1.SetError(tbZahlungsbetrag, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
				return false;
			}
			catch(Exception ex)
			{
				Misc.ZephirEvents.Notification(ex);
				return false;
			}
		}

		//// DATENFÜRBUCHUNG_NORMAL
		private bool DatenfürBuchung()
		{
		    // An inactive session or a locked period blocks posting before any field is read.
		    if (aktSitzung == null || !aktSitzung.Aktiv || aktSitzung.AktPeriode.Gesperrt)
		    {
                MessageBox.Show(this, Sprachtools.Translate("Die Sitzung oder die Buchungsperiode nicht zulässig"), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		        return false;
		    }
            try
			{
				// Index 1 swaps the sides of index 0. Example for a supplier: index 0 debits the
				// supplier and credits the money account with Lastschrift; index 1 debits the
				// money account and credits the supplier with Überweisung. For customers each pair
				// is mirrored.
				if(cobZahlungsart.SelectedIndex == 1)
				{
                    aktBuchung.KontoSoll = (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant) ? ucSachkonto.Konto : ucPersKonto.Konto;
                    aktBuchung.KontoHaben = (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant) ? ucPersKonto.Konto : ucSachkonto.Konto;
					zahlungsart = ZahlungsArt.Überweisung;
				}
				else
				{
                    aktBuchung.KontoSoll = (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant) ? ucPersKonto.Konto : ucSachkonto.Konto;
                    aktBuchung.KontoHaben = (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant) ? ucSachkonto.Konto : ucPersKonto.Konto;
					zahlungsart = ZahlungsArt.Lastschrift;
				}

				// A zero amount overrides the choice above and marks the booking as having no
				// payment.
				if (tbZahlungsbetrag.Value == 0)
				{
					zahlungsart = ZahlungsArt.Kein;
				}

                if (aktBeleg != null)
                    aktBuchung.UrBelegID = aktBeleg.ID;
                else
                    aktBuchung.UrBelegID = 0;

				aktBuchung.Belegnummer1 = tbBelegNr1.Text;
				aktBuchung.Belegnummer2 = tbBelegNr2.Text;
				
				// The posting date comes from the database clock; the document date is set
				// separately below.
				aktBuchung.BuchungDatum =  user.Datenbankverbindung.GetDateTime();

				aktBuchung.Betrag = tbZahlungsbetrag.Value;

				aktBuchung.AusgangBuchText = cobBuText.Text;
                aktBuchung.BuchungText = cobBuText.Text;

				// Rechnungsdatum übertragen
				if(dateBeleg.ZephirValue != null)
					aktBuchung.Belegdatum = dateBeleg.ZephirValue.Date;
				aktBuchung.SitzungID = aktSitzung.SitzungID;
				aktBuchung.AktSitzung = aktSitzung;
				aktBuchung.Herkunft = Herkunft.SB;
				
				aktBuchung.AktPeriode = aktSitzung.AktPeriode;
									
				// Any non-zero discount value, positive or negative, switches discount on.
				aktBuchung.SkontoEin = (tbSkonto.Value != 0);
				aktBuchung.SkontoBetrag = tbSkonto.Value;
				aktBuchung.AktStSchl = this.ucStSchl2.Steuerschlüssel;
				// Raised as an ApplicationException so the general catch below shows its message
				// and returns false.
				if(aktBuchung.KontoSoll.Funktion == KontoFunktion.Sammelkonto || aktBuchung.KontoHaben.Funktion == KontoFunktion.Sammelkonto)
					throw new ApplicationException(Sprachtools.Translate("Sammelkonten dürfen nicht direkt bebucht werden!"));
				return true;
				
			}
			catch (FormatException)
			{
				MessageBox.Show(this, Sprachtools.Translate("Die Eingabe hat ein falsches Format."), 
					Sprachtools.S_Achtung, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation);
				return false;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, 
					ex.Message, 
					Sprachtools.S_Achtung, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation);
				return false;
			}
		}
		
		
		/// <summary>
		/// Checks all three required fields without stopping at the first gap, so every missing
		/// field gets its own marker in one pass.
		/// </summary>
		public bool FeldCheck()
		{

			bool Ok = true;

			if (ucPersKonto.Konto == null)
			{
				errorProvider1.SetError(ucPersKonto, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
				Ok = false;
			}
			if (ucSachkonto.Konto == null)
			{
				errorProvider1.SetError(ucSachkonto, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
				Ok = false;
			}
			if (cobBuText.Text == "")
			{
				errorProvider1.SetError(cobBuText, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
				Ok = false;
			}
			return Ok;
		}

		/// <summary>
		/// Resets the selection state: with no items the remainder shown equals the payment amount,
		/// and the booking's OP list is emptied.
		/// </summary>
		private void KeinOPAusgewählt()
		{
			skonto = 0;
			opBetrag = 0;
			tbRestbetrag.Betrag = tbZahlungsbetrag.Value;
			aktOP = null;
			gbOPInfo.ForeColor = Color.Black;
			// Guards the call from NeueBuchung, where the booking has just been created, and from
			// the selection handler.
			if(aktBuchung != null)
				aktBuchung.OPs.Clear();
		}

		// IntialisierungsAktionen
		private void MaskenLaden()
		{
		    ucPersKonto.Konto = aktBeleg.Geschäftspartner.PersonKonto;
		    dateBeleg.ZephirValue = user.Datenbankverbindung.GetDateTime();
		    tbBelegNr1.Text = aktBeleg.BelegNummer.ToString();
		    tbBelegNr2.Text = aktBeleg.BelegNummer2.ToString();
		    // The document's own date replaces the server date set just above.
		    dateBeleg.ZephirValue = aktBeleg.BelegDatum.Date;
		    dateFällig.ZephirValue = aktBeleg.FälligkeitsDatum.Date;
		    tbZahlungsbetrag.Value = 0;

		    cobZahlungsart.SelectedItem = Sprachtools.TranslateDom(Domain.Fibu, "Z");

		    // Searches for an item whose amount equals the document's gross value, net plus tax.
		    OPSuchen(aktBeleg.Gesamtwert + aktBeleg.SteuerBetrag);
		    tbSkonto.Protected = true;
            tbZahlungsbetrag.Protected = true;
            cobZahlungsart.Protected = true;
		    ucPersKonto.Protected = true;
		    ucSachkonto.Focus();
		}

		/// <summary>
		/// Rebuilds the OP list, discount, open amount and booking text from the current list
		/// selection, then refreshes the remainder. Each item is opened in edit mode and always
		/// released in finally, even when an exception propagates.
		/// </summary>
		private void MaskenLaden(BuchungModul.OffenePosten AktOP)
		{
			skonto = 0;
			opBetrag = 0;
			
			// Index 0 yields the payment prefix, any other index the credit-note prefix.
			string zahlungGutschrift = cobZahlungsart.SelectedIndex == 0 ?  Sprachtools.Translate("Zahlung ") : Sprachtools.Translate("Gutschrift ");
			aktBuchung.OPs.Clear();
			// A single selection uses the passed item; otherwise every selected row is loaded by
			// the ID stored in its Tag.
			if(opSuchPanel.OPListView.SelectedItems.Count == 1)
			{
				try
				{
					AktOP.QueryEditmode();
					aktBuchung.OPs.Add(AktOP.ID);

                    cobBuText.Text = Sprachtools.Translate("{0}{1}/RNr.{2}/ZB {3}", zahlungGutschrift, AktOP.KontoNr, AktOP.BelegnummerFürVerwendungszweck, Math.Abs(tbZahlungsbetrag.Value));

					// Discount tiers apply only to items without direct debit. Example: date
					// 03-10, DatumMitSkonto1 03-08, DatumMitSkonto2 03-20 gives SkontoBetrag2; a
					// date after both gives 0. The chosen value is saved on the item.
					if(!AktOP.ZVSammel && !AktOP.ZVEinzel)
					{
							if(dateBeleg.ZephirValue != null && dateBeleg.ZephirValue <= AktOP.DatumMitSkonto1)
								skonto = AktOP.SkontoBetrag1;
							else if(dateBeleg.ZephirValue != null && dateBeleg.ZephirValue <= AktOP.DatumMitSkonto2)
								skonto = AktOP.SkontoBetrag2;
							else
								skonto = 0;
						AktOP.SkontoAbzug = skonto;
						AktOP.Save();
					}
					else
						skonto = AktOP.SkontoAbzug;

					opBetrag = AktOP.Restbetrag;
					// The single-item field shows the discount without sign; the multi-item branch
					// below shows the signed sum.
					tbSkonto.Value = Math.Abs(skonto);
				}
				catch (ApplicationException apEx)
				{
					throw apEx;
				}
				finally
				{
					if(AktOP != null)
						AktOP.LeaveEditmode();
				}
			}
			else
			{
                // The prefix uses the first selected item's account number; each item then appends
                // its own invoice reference.
                cobBuText.Text = zahlungGutschrift + AktOP.KontoNr;

				foreach(ListViewItem str in opSuchPanel.OPListView.SelectedItems)
				{
					try
					{
						tmpOP = new OffenePosten(user, (int)str.Tag);
						tmpOP.QueryEditmode();
						aktBuchung.OPs.Add(tmpOP.ID);
						
						opBetrag += tmpOP.Restbetrag;
						if(!tmpOP.ZVSammel && !tmpOP.ZVEinzel)
						{
								if(dateBeleg.ZephirValue != null && dateBeleg.ZephirValue <= tmpOP.DatumMitSkonto1)
								{
									// Discounts follow the sign of each item's remaining amount.
									// Example: items with Restbetrag 100 (discount 2) and -50
									// (discount 1) give opBetrag 50 and skonto 2 - 1 = 1.
									skonto = tmpOP.Restbetrag < 0 
										? skonto - tmpOP.SkontoBetrag1 
										: skonto + tmpOP.SkontoBetrag1;
									tmpOP.SkontoAbzug = tmpOP.SkontoBetrag1;
								}
								else if(dateBeleg.ZephirValue != null && dateBeleg.ZephirValue <= tmpOP.DatumMitSkonto2)
								{
									skonto = tmpOP.Restbetrag < 0 
										? skonto - tmpOP.SkontoBetrag2 
										: skonto + tmpOP.SkontoBetrag2;
									tmpOP.SkontoAbzug = tmpOP.SkontoBetrag2;
								}
								else
									tmpOP.SkontoAbzug = 0;
							tmpOP.Save();
						}
						else
						{
							skonto = tmpOP.Restbetrag < 0 
								? skonto - tmpOP.SkontoAbzug 
								: skonto + tmpOP.SkontoAbzug;
						}
						cobBuText.Text = Sprachtools.Translate("{0}/RNr.{1}", cobBuText.Text, tmpOP.BelegnummerFürVerwendungszweck);
					}
					catch (ApplicationException apEx)
					{
						throw apEx;
					}
					finally
					{
						if(tmpOP != null)
							tmpOP.LeaveEditmode();
					}
				}
                cobBuText.Text = Sprachtools.Translate("{0}/ZB {1}", cobBuText.Text, Math.Abs(tbZahlungsbetrag.Value));
				tbSkonto.Value = skonto;
			}
			RestbetragAusrechnen();
		}
 
		/// <summary>
		/// Enters edit mode, starts a new booking and clears any item state; the constructor runs
		/// it before loading the form.
		/// </summary>
		private void NeueBuchung()
		{
			Editiermodus(true);
			aktBuchung = new Standardbuchung(user);
			KeinOPAusgewählt();
		}

		// In der OpListView nach der nächsten Zahlung suchen 
		public void OPSuchen(decimal Betrag)
		{
			// Wenn noch keine OPs vorhanden sind, dann kann auch nicht gesucht werden
            if (opSuchPanel.OPListView.Items.Count == 0 || ucPersKonto.Konto == null)
                return;

			// Nothing happens when the list is empty or no personal account is chosen.
			opSuchPanel.OPListView.Focus();

			// gleiche OP's in der OpListview suchen
			for(int i = 0; i < opSuchPanel.OPListView.Items.Count; i++)
			{
                // With index 0 the payment column is tested first: column 4 for customers, column
                // 5 for suppliers. The opposite column test below runs for every index, so index 0
                // checks both columns and index 1 only the opposite one.
                if (cobZahlungsart.SelectedIndex == 0)
                    // Kunde, Zahlung eingehend
                    if (ucPersKonto.Konto.KontoArt == KontoArt.Kunde && decimal.Parse(opSuchPanel.OPListView.Items[i].SubItems[4].Text) == Betrag
                        || ucPersKonto.Konto.KontoArt == KontoArt.Lieferant && decimal.Parse(opSuchPanel.OPListView.Items[i].SubItems[5].Text) == Betrag)
                    {
					    opSuchPanel.OPListView.Items[i].Focused = true;
					    opSuchPanel.OPListView.Items[i].Selected = true;
					    return;
					}

                // Gutschrift ausgehend
                if (ucPersKonto.Konto.KontoArt == KontoArt.Kunde && decimal.Parse(opSuchPanel.OPListView.Items[i].SubItems[5].Text) == Betrag
                    || ucPersKonto.Konto.KontoArt == KontoArt.Lieferant && decimal.Parse(opSuchPanel.OPListView.Items[i].SubItems[4].Text) == Betrag) 
                {
					opSuchPanel.OPListView.Items[i].Focused = true;
					opSuchPanel.OPListView.Items[i].Selected = true;
					return;
				}
			}
			// ansonsten muss der erste OP der OPListView gewählt werden
			opSuchPanel.OPListView.Items[0].Focused = true;
			opSuchPanel.OPListView.Items[0].Selected = true;
		}

		// Berechnung des Restbetrages
		// Restbetrag = OP - Skonto - Zahlungsbetrag
		public void RestbetragAusrechnen()
		{
            if (ucPersKonto.Konto == null)
                return;

			try
			{
                // The branch is chosen by the field's value, but the calculation uses the stored
                // skonto.
                if (tbSkonto.Value != 0)
                {
                    decimal tBetrag = 0;

                    // The discount reduces the magnitude of the open amount while keeping its
                    // sign.
                    if (opBetrag < 0)
                        tBetrag = -1 * (Math.Abs(opBetrag) - Math.Abs(skonto));
                    else
                        tBetrag = 1 * (Math.Abs(opBetrag) - Math.Abs(skonto));

                    if (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
                        if (cobZahlungsart.SelectedIndex == 0)
                            tbRestbetrag.Betrag = tbZahlungsbetrag.Value - tBetrag;
                        else
                            tbRestbetrag.Betrag = tBetrag + tbZahlungsbetrag.Value;
                    else
                        if (cobZahlungsart.SelectedIndex == 1)
                        tbRestbetrag.Betrag = tbZahlungsbetrag.Value - tBetrag;
                    else
                        tbRestbetrag.Betrag = tBetrag + tbZahlungsbetrag.Value;

                    if (tbRestbetrag.Betrag != 0)
                    {
                        errorProvider1.SetError(tbRestbetrag, Sprachtools.Translate("Restbetrag"));
                    }
                    else
                    {
                        errorProvider1.SetError(tbRestbetrag, "");
                    }
                }
                else
                {
                    if (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
                        if (cobZahlungsart.SelectedIndex == 0)
                            tbRestbetrag.Betrag = tbZahlungsbetrag.Value - opBetrag;
                        else
                            tbRestbetrag.Betrag = opBetrag + tbZahlungsbetrag.Value;
                    else
                        if (cobZahlungsart.SelectedIndex == 1)
                        tbRestbetrag.Betrag = tbZahlungsbetrag.Value - opBetrag;
                    else
                        tbRestbetrag.Betrag = opBetrag + tbZahlungsbetrag.Value;

                    if (tbRestbetrag.Betrag != 0)
                    {
                        errorProvider1.SetError(tbRestbetrag, Sprachtools.Translate("Restbetrag"));
                    }
                    else
                    {
                        errorProvider1.SetError(tbRestbetrag, "");
                    }
                }
			}
			catch (Exception ex)
			{
				Misc.ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Posts with the already prepared booking data; the caller must run DatenfürBuchung first.
		/// </summary>
		private bool RestbetragVerbuchen()
		{
			return this.aktBuchung.OPBuchung(opBuchungDialogResult, zahlungsart, tbRestbetrag.Betrag, this.bezahlt);
		}


		/// <summary>
		/// Depth-first over all child controls, stopping at the first control that rejects its
		/// input. Every control it passes has its error marker cleared, including markers set
		/// earlier such as the remainder's.
		/// </summary>
		private bool ValidateAllControlsError(Control C)
		{
			foreach (Control ctl in C.Controls)
			{
				// Wenn die Control in der Maske eine Plausibilitätsprüfung unterliegt, 
				// dann wird diese hier durchgeführt                    
				if(ctl is IValidatableControl)
				{
					if(!((IValidatableControl)ctl).ValidateAndAcceptChanges())
						return false;
					else
						errorProvider1.SetError(ctl, "");
				}
				else
					errorProvider1.SetError(ctl, "");

				// Rekuriser Aufruf für darin enthaltende Child-Controls
				if(!ValidateAllControlsError(ctl))
					return false;

				errorProvider1.SetError(ctl, "");
			}
			return true;
		}
		

		/// <summary>
		/// Prepares the booking data and posts it in one step; used for the zero-remainder path.
		/// </summary>
		private bool Verbuchen()
		{
            if (!this.DatenfürBuchung()) return false;

			return aktBuchung.OPBuchung(opBuchungDialogResult, zahlungsart, tbRestbetrag.Betrag , bezahlt);
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// AbbruchTaste
			// Der Dialog wird geschlossen
            base.DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// With a zero remainder the booking posts as is. Otherwise the user may keep the remainder
		/// as an open item: the amount becomes the absolute remainder and the payment kind is set
		/// by its sign, index 0 for positive and index 1 otherwise. A failed attempt reloads the
		/// form; answering No does nothing.
		/// </summary>
		private void buOPBuchen_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (tbRestbetrag.Betrag == 0)
				{
					opBuchungDialogResult = RestbetragDialogResult.NichtsTun;
					if (BuchenPrüfen())
					{
						if(Verbuchen())
						{
							base.DialogResult = DialogResult.OK;
							Close();
						}
					}
				}
				else if (MessageBox.Show(this, 
					Sprachtools.Translate("Soll der Restbetrag wirklich weiterhin als OP bestehen bleiben?"), 
					Sprachtools.S_Achtung, 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question) == DialogResult.Yes)
				{
					opBuchungDialogResult = RestbetragDialogResult.RestbetragAlsOpWeiterfuehren;
					tbZahlungsbetrag.Value = Math.Abs(tbRestbetrag.Betrag);
					// Bei einer negativen Zahlung wird zur Abstimmung die Überweisung/Lastschrift invertiert
					cobZahlungsart.SelectedIndex = (tbRestbetrag.Betrag > 0)
						? 0
						: 1;

					if (BuchenPrüfen() && DatenfürBuchung() && RestbetragVerbuchen())
                    {
                        base.DialogResult = DialogResult.OK;
                        Close();
                    }
					else
					{
						// Reloading restores the document values and reruns the item search after
						// the amount and payment kind were changed above.
						MaskenLaden();
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, Sprachtools.S_Achtung, 
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Double-clicking an item posts directly, once the amount field accepts its value and the
		/// item is not a collective direct debit.
		/// </summary>
		private void OPListView_ItemActivate(object sender, System.EventArgs e)
		{
			if(tbZahlungsbetrag.ValidateAndAcceptChanges())
			{
			    if(aktOP != null && aktOP.ZVSammel)
					ZephirEvents.Notification(Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden."));
				else
					buOPBuchen_Click(null, null);
			}
		}


		/// <summary>
		/// Only a new booking reacts to selection changes; an empty selection resets the item
		/// state. The scroll keeps the first selected row visible.
		/// </summary>
		private void OPListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				aktBuchung.OPs.Clear();
			
				if(aktBuchung != null && aktBuchung.IsNew)
				{
					if(opSuchPanel.OPListView.SelectedItems.Count != 0)
					{
						int opID = (int)opSuchPanel.OPListView.Items[opSuchPanel.OPListView.SelectedIndices[0]].Tag;
						this.aktOP = new OffenePosten(this.user, opID);

						this.MaskenLaden(this.aktOP);

						this.opSuchPanel.OPListView.EnsureVisible(this.opSuchPanel.OPListView.Items[opSuchPanel.OPListView.SelectedIndices[0]].Index);
					}
					else
						this.KeinOPAusgewählt();
				}
			
			}
			catch (ApplicationException apEx)
			{
				ZephirEvents.Notification(apEx);
			}
		}

		/// <summary>
		/// Sets the booking sides by account kind: a customer goes to credit and a supplier to
		/// debit, with the money account opposite. Any other kind clears the picker. Tax key: with
		/// SollBesteuerung the null key is forced and locked; otherwise the booking's suggested key
		/// is shown and left editable.
		/// </summary>
		private void PersKontoAusgewählt(object sender, EventArgs e)
		{
            try
            {
                if (aktBuchung != null && ucPersKonto.Konto != null)
                {
                    if (this.aktBuchung.IsNew)
                    {
                        // The item list follows the personal account only while the booking is
                        // new.
                        opSuchPanel.Konto = this.ucPersKonto.Konto;
                    }

                    if (ucPersKonto.Konto.KontoArt == KontoArt.Kunde)
                    {
                        aktBuchung.KontoHaben = ucPersKonto.Konto;
                        aktBuchung.KontoSoll = ucSachkonto.Konto;
                    }
                    else if (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
                    {
                        aktBuchung.KontoSoll = ucPersKonto.Konto;
                        aktBuchung.KontoHaben = ucSachkonto.Konto;
                    }
                    else
                    {
                        this.ucPersKonto.Konto = null;
                        this.ucPersKonto.Focus();
                    }

                    aktBuchung.SteuerschlüsselPrüfen();
                    if (fibuParameter.SollBesteuerung)
                    {
                        ucStSchl2.StSchlID = FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(WindowsControlLibrary.Benutzerverwaltung.User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID;
                        ucStSchl2.Protected = true;
                    }
                    else
                    {
                        ucStSchl2.StSchlID = aktBuchung.tmpSteuerschlüssel;
                        ucStSchl2.Protected = false;
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                Misc.ZephirEvents.Notification(ex);
            }
        }

		/// <summary>
		/// Requires the personal account first and only accepts money accounts. Side assignment and
		/// tax key handling match PersKontoAusgewählt. A personal picker holding a general ledger
		/// account gets focus, but the tax key step still runs.
		/// </summary>
		private void SachKontoAusgewählt(object sender, EventArgs e)
		{
			try
			{
				if(aktBuchung != null && ucPersKonto.Konto == null && ucSachkonto.Konto != null) 
				{
					ucPersKonto.Focus();
				}
				else if(aktBuchung != null && ucSachkonto.Konto != null)
				{
                    if (ucSachkonto.Konto.Funktion == KontoFunktion.Geldkonto)
                    {
                        if (ucPersKonto.Konto != null && ucPersKonto.Konto.KontoArt == KontoArt.Kunde)
                        {
                            aktBuchung.KontoSoll = ucSachkonto.Konto;
                            aktBuchung.KontoHaben = ucPersKonto.Konto;
                        }
                        else if (ucPersKonto.Konto != null && ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
                        {
                            aktBuchung.KontoHaben = ucSachkonto.Konto;
                            aktBuchung.KontoSoll = ucPersKonto.Konto;
                        }
                        else if (ucPersKonto.Konto != null && ucPersKonto.Konto.KontoArt == KontoArt.Sachkonto)
                        {
                            ucPersKonto.Focus();
                        }

                        aktBuchung.SteuerschlüsselPrüfen();
                        if (fibuParameter.SollBesteuerung)
                        {
                            ucStSchl2.StSchlID = FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(WindowsControlLibrary.Benutzerverwaltung.User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID;
                            ucStSchl2.Protected = true;
                        }
                        else
                        {
                            ucStSchl2.StSchlID = aktBuchung.tmpSteuerschlüssel;
                            ucStSchl2.Protected = false;
                        }
                    }
                    else
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Wählen Sie bitte ein Geldkonto"));
                        ucSachkonto.Focus();
                    }
				}
			}
            catch (InvalidOperationException ex)
            {
                Misc.ZephirEvents.Notification(ex);
            }
			catch (Exception ex)
			{
				Misc.ZephirEvents.Notification(ex);
			}	
		}
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				if (errorProvider1 != null)
				{
					errorProvider1.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        
        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// Ändern Sie nicht den Inhalt dieser Methode mit dem Code-Editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.gbEingabe = new System.Windows.Forms.GroupBox();
            this.cobZahlungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.opSuchPanel = new ReWeModul.Buchung.GUI.OffenePostenSuchPanel();
            this.gbOPInfo = new System.Windows.Forms.GroupBox();
            this.ucStSchl2 = new FiBuModul.SteuerschlüsselPicker();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label56 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateFällig = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.tbSkonto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label39 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBelegNr2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobBuText = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.label41 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBelegNr1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label49 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRestbetrag = new FiBuModul.BetragAnzeigePicker();
            this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label38 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateBeleg = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.tbZahlungsbetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.ucPersKonto = new FiBuModul.KontoPicker();
            this.ucSachkonto = new FiBuModul.Sachkonto.SachKontoPicker();
            this.label42 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label43 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label44 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buOPBuchen = new System.Windows.Forms.Button();
            this.gbEingabe.SuspendLayout();
            this.gbOPInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(536, 504);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // gbEingabe
            // 
            this.gbEingabe.Controls.Add(this.cobZahlungsart);
            this.gbEingabe.Controls.Add(this.opSuchPanel);
            this.gbEingabe.Controls.Add(this.gbOPInfo);
            this.gbEingabe.Controls.Add(this.tbRestbetrag);
            this.gbEingabe.Controls.Add(this.label30);
            this.gbEingabe.Controls.Add(this.label38);
            this.gbEingabe.Controls.Add(this.dateBeleg);
            this.gbEingabe.Controls.Add(this.tbZahlungsbetrag);
            this.gbEingabe.Controls.Add(this.ucPersKonto);
            this.gbEingabe.Controls.Add(this.ucSachkonto);
            this.gbEingabe.Controls.Add(this.label42);
            this.gbEingabe.Controls.Add(this.label43);
            this.gbEingabe.Controls.Add(this.label44);
            this.gbEingabe.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbEingabe.Location = new System.Drawing.Point(0, 0);
            this.gbEingabe.Name = "gbEingabe";
            this.gbEingabe.Size = new System.Drawing.Size(634, 496);
            this.gbEingabe.TabIndex = 0;
            this.gbEingabe.TabStop = false;
            this.gbEingabe.Text = "Buchung";
            // 
            // cobZahlungsart
            // 
            this.cobZahlungsart.BackColor = System.Drawing.SystemColors.Window;
            this.cobZahlungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobZahlungsart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobZahlungsart.Location = new System.Drawing.Point(88, 56);
            this.cobZahlungsart.Name = "cobZahlungsart";
            this.cobZahlungsart.SelectedID = 0;
            this.cobZahlungsart.Size = new System.Drawing.Size(32, 23);
            this.cobZahlungsart.TabIndex = 3;
            // 
            // opSuchPanel
            // 
            this.opSuchPanel.AutoScroll = true;
            this.opSuchPanel.DisplayMax = 5000;
            this.opSuchPanel.Konto = null;
            this.opSuchPanel.Location = new System.Drawing.Point(0, 88);
            this.opSuchPanel.Name = "opSuchPanel";
            this.opSuchPanel.Size = new System.Drawing.Size(632, 264);
            this.opSuchPanel.TabIndex = 6;
            // 
            // gbOPInfo
            // 
            this.gbOPInfo.Controls.Add(this.ucStSchl2);
            this.gbOPInfo.Controls.Add(this.label4);
            this.gbOPInfo.Controls.Add(this.label56);
            this.gbOPInfo.Controls.Add(this.dateFällig);
            this.gbOPInfo.Controls.Add(this.tbSkonto);
            this.gbOPInfo.Controls.Add(this.label39);
            this.gbOPInfo.Controls.Add(this.tbBelegNr2);
            this.gbOPInfo.Controls.Add(this.label5);
            this.gbOPInfo.Controls.Add(this.cobBuText);
            this.gbOPInfo.Controls.Add(this.label41);
            this.gbOPInfo.Controls.Add(this.tbBelegNr1);
            this.gbOPInfo.Controls.Add(this.label49);
            this.gbOPInfo.Location = new System.Drawing.Point(0, 352);
            this.gbOPInfo.Name = "gbOPInfo";
            this.gbOPInfo.Size = new System.Drawing.Size(632, 144);
            this.gbOPInfo.TabIndex = 7;
            this.gbOPInfo.TabStop = false;
            // 
            // ucStSchl2
            // 
            this.ucStSchl2.Location = new System.Drawing.Point(528, 48);
            this.ucStSchl2.Name = "ucStSchl2";
            this.ucStSchl2.NullZulässig = false;
            this.ucStSchl2.Size = new System.Drawing.Size(88, 21);
            this.ucStSchl2.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(416, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 22);
            this.label4.TabIndex = 111;
            this.label4.Text = "St.Schlüssel";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label56
            // 
            this.label56.Location = new System.Drawing.Point(416, 80);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(72, 21);
            this.label56.TabIndex = 110;
            this.label56.Text = "Fällig am";
            this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateFällig
            // 
            this.dateFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateFällig.Location = new System.Drawing.Point(528, 80);
            this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateFällig.Name = "dateFällig";
            this.dateFällig.Size = new System.Drawing.Size(88, 21);
            this.dateFällig.TabIndex = 5;
            this.dateFällig.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateFällig.Uhrzeitmöglich = false;
            // 
            // tbSkonto
            // 
            this.tbSkonto.BackColor = System.Drawing.SystemColors.Window;
            this.tbSkonto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSkonto.Location = new System.Drawing.Point(88, 17);
            this.tbSkonto.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbSkonto.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbSkonto.Name = "tbSkonto";
            this.tbSkonto.Size = new System.Drawing.Size(88, 21);
            this.tbSkonto.TabIndex = 0;
            this.tbSkonto.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(8, 16);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(67, 21);
            this.label39.TabIndex = 106;
            this.label39.Text = "Skonto";
            this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBelegNr2
            // 
            this.tbBelegNr2.BackColor = System.Drawing.SystemColors.Window;
            this.tbBelegNr2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegNr2.Location = new System.Drawing.Point(88, 80);
            this.tbBelegNr2.MaxLength = 32767;
            this.tbBelegNr2.Name = "tbBelegNr2";
            this.tbBelegNr2.Size = new System.Drawing.Size(168, 21);
            this.tbBelegNr2.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 21);
            this.label5.TabIndex = 96;
            this.label5.Text = "Belegnr. 2";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobBuText
            // 
            this.cobBuText.BackColor = System.Drawing.SystemColors.Window;
            this.cobBuText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobBuText.Location = new System.Drawing.Point(88, 112);
            this.cobBuText.Name = "cobBuText";
            this.cobBuText.SelectedID = 0;
            this.cobBuText.Size = new System.Drawing.Size(283, 23);
            this.cobBuText.Sorted = true;
            this.cobBuText.TabIndex = 3;
            // 
            // label41
            // 
            this.label41.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label41.Location = new System.Drawing.Point(8, 112);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(72, 21);
            this.label41.TabIndex = 94;
            this.label41.Text = "BuchText";
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBelegNr1
            // 
            this.tbBelegNr1.BackColor = System.Drawing.SystemColors.Window;
            this.tbBelegNr1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegNr1.Location = new System.Drawing.Point(88, 48);
            this.tbBelegNr1.MaxLength = 32767;
            this.tbBelegNr1.Name = "tbBelegNr1";
            this.tbBelegNr1.Size = new System.Drawing.Size(168, 21);
            this.tbBelegNr1.TabIndex = 1;
            // 
            // label49
            // 
            this.label49.Location = new System.Drawing.Point(8, 48);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(77, 22);
            this.label49.TabIndex = 92;
            this.label49.Text = "Belegnr. 1";
            this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRestbetrag
            // 
            this.tbRestbetrag.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbRestbetrag.Location = new System.Drawing.Point(344, 56);
            this.tbRestbetrag.Name = "tbRestbetrag";
            this.tbRestbetrag.Protected = false;
            this.tbRestbetrag.Size = new System.Drawing.Size(153, 24);
            this.tbRestbetrag.TabIndex = 5;
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(264, 56);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(77, 17);
            this.label30.TabIndex = 47;
            this.label30.Text = "Restbetrag";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label38
            // 
            this.label38.Location = new System.Drawing.Point(456, 24);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(72, 21);
            this.label38.TabIndex = 45;
            this.label38.Text = "Belegdatum";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateBeleg
            // 
            this.dateBeleg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBeleg.Location = new System.Drawing.Point(536, 24);
            this.dateBeleg.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBeleg.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateBeleg.Name = "dateBeleg";
            this.dateBeleg.Size = new System.Drawing.Size(88, 21);
            this.dateBeleg.TabIndex = 2;
            this.dateBeleg.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateBeleg.Uhrzeitmöglich = false;
            // 
            // tbZahlungsbetrag
            // 
            this.tbZahlungsbetrag.BackColor = System.Drawing.SystemColors.Window;
            this.tbZahlungsbetrag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZahlungsbetrag.Location = new System.Drawing.Point(120, 56);
            this.tbZahlungsbetrag.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbZahlungsbetrag.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbZahlungsbetrag.Name = "tbZahlungsbetrag";
            this.tbZahlungsbetrag.Size = new System.Drawing.Size(135, 21);
            this.tbZahlungsbetrag.TabIndex = 4;
            this.tbZahlungsbetrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // ucPersKonto
            // 
            this.ucPersKonto.BezeichnungVisible = false;
            this.ucPersKonto.Konto = null;
            this.ucPersKonto.Location = new System.Drawing.Point(88, 24);
            this.ucPersKonto.Name = "ucPersKonto";
            this.ucPersKonto.ShowComboBox = true;
            this.ucPersKonto.Sichtbar = true;
            this.ucPersKonto.Size = new System.Drawing.Size(122, 24);
            this.ucPersKonto.TabIndex = 0;
            this.ucPersKonto.TabStop = false;
            this.ucPersKonto.user = null;
            // 
            // ucSachkonto
            // 
            this.ucSachkonto.Funktion = null;
            this.ucSachkonto.Konto = null;
            this.ucSachkonto.KontoID = -1;
            this.ucSachkonto.Location = new System.Drawing.Point(344, 24);
            this.ucSachkonto.Name = "ucSachkonto";
            this.ucSachkonto.Size = new System.Drawing.Size(88, 21);
            this.ucSachkonto.TabIndex = 1;
            this.ucSachkonto.TextBoxVisible = false;
            // 
            // label42
            // 
            this.label42.Location = new System.Drawing.Point(8, 56);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(72, 22);
            this.label42.TabIndex = 27;
            this.label42.Text = "Betrag";
            this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label43
            // 
            this.label43.Location = new System.Drawing.Point(264, 24);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(77, 21);
            this.label43.TabIndex = 23;
            this.label43.Text = "Sachkonto";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(10, 24);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(96, 21);
            this.label44.TabIndex = 21;
            this.label44.Text = "Pers.-Konto";
            this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buOPBuchen
            // 
            this.buOPBuchen.Location = new System.Drawing.Point(416, 504);
            this.buOPBuchen.Name = "buOPBuchen";
            this.buOPBuchen.Size = new System.Drawing.Size(96, 24);
            this.buOPBuchen.TabIndex = 1;
            this.buOPBuchen.Text = "Buchen";
            this.buOPBuchen.Click += new System.EventHandler(this.buOPBuchen_Click);
            // 
            // OPVerrechnungDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(634, 535);
            this.Controls.Add(this.buOPBuchen);
            this.Controls.Add(this.gbEingabe);
            this.Controls.Add(this.buAbbrechen);
            this.Name = "OPVerrechnungDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Offene Posten Ausziffern";
            this.gbEingabe.ResumeLayout(false);
            this.gbEingabe.PerformLayout();
            this.gbOPInfo.ResumeLayout(false);
            this.gbOPInfo.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
