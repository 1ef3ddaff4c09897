/*
 * Event handlers of the business partner form that keep its controls, the selected partner and its
 * contact persons in step. Selecting a row in the search panel lists loads a partner or contact
 * after a save prompt. Changing tabs reloads the masks and refreshes the contact combo boxes. The
 * VDA and freight code fields act on whichever contact is chosen in their own combo box: they
 * write the edit to that contact, save it at once and copy the value into the edited contact when
 * the IDs match. Most handlers act only while editiermodus is set or isLoading is false.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WaWi.Geschäftspartner.MarketingModul;
using WindowsControlLibrary.BaseControls.ListViewControl;
using CallaTia;

namespace WaWi.Geschäftspartner
{
    public partial class GeschäftspartnerFormular : ZephirBaseForm3
    {
		private void cbAnspRueckgabe_CheckedChanged(object sender, EventArgs e)
		{
			// Only checking is handled. Any other contact of this partner that already holds the
			// return flag loses it and is saved, after the user confirms.
			if (cbAnspRueckgabe.Checked)
			{
				// Once the user has said Yes, further conflicting contacts are cleared without
				// another prompt. With two other flagged contacts, the user sees one question and
				// both are saved with the flag off.
				bool bstaetigt = false;
				foreach (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ap in kunde.Ansprechpartner)
				{
					if (ap.Rueckgabe && ap.ID != ansp.ID)
					{
						if (bstaetigt || MessageBox.Show(this, Sprachtools.Translate("Für die Belegart RÜCKGABE wurde bereits ein anderer Ansprechpartner \n{0} voreingestellt.\nMöchten Sie trotzdem fortfahren?", ap.Nachname),
							Sprachtools.S_Speichern, MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							// The box is already checked, so this assignment changes nothing and
							// does not raise the event again.
							cbAnspRueckgabe.Checked = true;
							ap.Rueckgabe = false;
							ap.Save();
							bstaetigt = true;

						}
						else
						{
							// Unchecking re-enters this handler with Checked false, which does
							// nothing. Contacts cleared before this point stay saved.
							cbAnspRueckgabe.Checked = false;
							return;
						}
					}
				}
			}
		}

		private void cbAnspVersandInfo_CheckedChanged(object sender, EventArgs e)
		{
			// Same confirm-and-clear flow as the return flag, applied to the shipping info flag of
			// the other contacts.
			if (cbAnspVersandInfo.Checked)
			{
				bool bstaetigt = false;
				foreach (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ap in kunde.Ansprechpartner)
				{
					if (ap.VersandInfo && ap.ID != ansp.ID)
					{
						if (bstaetigt || MessageBox.Show(this, Sprachtools.Translate("Für die Belegart VERSANDINFO wurde bereits ein anderer Ansprechpartner \n{0} voreingestellt.\nMöchten Sie trotzdem fortfahren?", ap.Nachname),
							Sprachtools.S_Speichern, MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							cbAnspVersandInfo.Checked = true;
							ap.VersandInfo = false;
							ap.Save();
							bstaetigt = true;

						}
						else
						{
							cbAnspVersandInfo.Checked = false;
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Does nothing in this class; derived forms can override it.
		/// </summary>
		protected virtual void cbArchiv_CheckedChanged(object sender, EventArgs e)
		{
		}


		private void cbArchiviert_CheckedChanged(object sender, EventArgs e)
		{
			// The flag is written only when isLoading is false, so filling the checkbox while a
			// contact loads does not change the entity.
			if ((isLoading == false) && (ansp != null))
			{
				ansp.Archiviert = cbArchiviert.Checked;
			}
		}

		private void cbPost_CheckedChanged(object sender, EventArgs e)
		{
			// Same confirm-and-clear flow as the return flag, applied to the post flag of the
			// other contacts.
			if (cbPost.Checked)
			{
				bool bstaetigt = false;
				foreach (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ap in kunde.Ansprechpartner)
				{
					if (ap.Post && ap.ID != ansp.ID)
					{
						if (bstaetigt || MessageBox.Show(this, Sprachtools.Translate("Für die Post wurde bereits ein anderer Ansprechpartner \n{0} voreingestellt.\nMöchten Sie trotzdem fortfahren?", ap.Nachname),
							Sprachtools.S_Speichern, MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							cbPost.Checked = true;
							ap.Post = false;
							ap.Save();
							bstaetigt = true;

						}
						else
						{
							cbPost.Checked = false;
							return;
						}
					}
				}
			}
		}

		private void cobAnsp_cobAnsp_Leave(object sender, EventArgs e)
		{
			// Leaving the combo box re-runs the selection logic, so the VDA fields match the
			// chosen entry even when the index did not change.
			cobAnsp_SelectedIndexChanged(sender, e);
		}

		private void cobAnsp_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The flag lets other code stop this refresh, and nothing happens while the VDA group
			// is hidden.
			if (gbVDA.Visible && cobAnsp_SelectedIndexChanged_Enabled)
			{
				var tAnsp = cobAnsp.SelectedIndex == -1 ? null : (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner)(cobAnsp.Items[cobAnsp.SelectedIndex]);

				// With no contact chosen, the fields are locked and blanked so that nothing can be
				// typed for no one.
				if (tAnsp == null)
				{
					tbVDAas.Protected = true;
					tbVDAwk.Protected = true;
					tbVDAzusatzdaten.Protected = true;

					tbVDAas.Text = "";
					tbVDAwk.Text = "";
					tbVDAzusatzdaten.Text = "";
				}
				else
				{
					// With a contact chosen, the fields can be edited only in edit mode.
					tbVDAas.Protected = !editiermodus;
					tbVDAwk.Protected = !editiermodus;
					tbVDAzusatzdaten.Protected = !editiermodus;

					tbVDAas.Text = tAnsp.VDAas;
					tbVDAwk.Text = tAnsp.VDAwk;
					tbVDAzusatzdaten.Text = tAnsp.VDAzusatzdaten;
				}
			}
		}

		private void cobAnspFracht_MouseLeave(object sender, EventArgs e)
		{
			// Leaving the box with the mouse also refreshes the freight fields from the chosen
			// contact.
			cobAnspFracht_SelectedIndexChanged(sender, e);
		}
		private void cobAnspFracht_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Mirrors the VDA refresh, but for the four freight code fields, the freight group and
			// its own enable flag.
			if (gbFrachtpostCodierung.Visible && cobAnspFracht_SelectedIndexChanged_Enabled)
			{
				var tAnsp = cobAnspFracht.SelectedIndex == -1 ? null : (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner)(cobAnspFracht.Items[cobAnspFracht.SelectedIndex]);

				if(tAnsp == null)
				{
					tbFrachtPLZ.Protected = true;
					tbFrachtFPZ.Protected = true;
					tbFrachtStraße.Protected = true;
					tbFrachtHausNr.Protected = true;

					tbFrachtPLZ.Text = "";
					tbFrachtFPZ.Text = "";
					tbFrachtStraße.Text = "";
					tbFrachtHausNr.Text = "";
				}
				else
				{
					tbFrachtPLZ.Protected = !editiermodus;
					tbFrachtFPZ.Protected = !editiermodus;
					tbFrachtStraße.Protected = !editiermodus;
					tbFrachtHausNr.Protected = !editiermodus;

					tbFrachtPLZ.Text = tAnsp.FrachtPLZ;
					tbFrachtFPZ.Text = tAnsp.FrachtFPZ;
					tbFrachtStraße.Text = tAnsp.FrachtStraße;
					tbFrachtHausNr.Text = tAnsp.FrachtHausNR;
				}
			}
		}

		private void cobFaktWaehrung_Validating(object sender, EventArgs e)
		{
			// The two currency boxes are kept in sync on validation. -1 means nothing is selected
			// and is not passed on.
			int wahrung = cobFaktWaehrung.SelectedID;

			if (wahrung != -1)
				cobFaktWaehrung2.SelectedID = wahrung;
		}

		private void cobFaktWaehrung2_Validating(object sender, EventArgs e)
		{
			int wahrung = cobFaktWaehrung2.SelectedID;

			if (wahrung != -1)
				cobFaktWaehrung.SelectedID = wahrung;
		}

		private void cobStatus_Validating(object sender, CancelEventArgs e)
		{
			if (editiermodus)
			{
				// A partner whose status is Standard and who has orders cannot be moved to another
				// status. The box is reset to Standard and validation is cancelled, so focus stays
				// on it.
				if (AusgewählterGeschäftspartner.Status == FiBuModul.Base.GeschäftspartnerStatus.Standard
					&& cobStatus.SelectedItem as FiBuModul.Base.GeschäftspartnerStatus != FiBuModul.Base.GeschäftspartnerStatus.Standard
					&& AusgewählterGeschäftspartner.HatAufträge())
				{
					ZephirEvents.Notification(Sprachtools.Translate("Der ausgewählte {0} besitzt warenwirtschaftlich relevante Belege!\nEr kann deshalb nicht in einen niedrigeren Status gewandelt werden!",
						AusgewählterGeschäftspartner.Typ.Bezeichnung));
					cobStatus.SelectedItem = FiBuModul.Base.GeschäftspartnerStatus.Standard;
					e.Cancel = true;
				}
			}
		}

		private void GeschäftspartnerFormular_Resize(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;

			// Sets groupBox6 to half the two boxes' combined height, minus 10. With 300 and 200
			// this gives 240, which is above 100, so groupBox6 becomes 240. Results of 100 or less
			// leave it unchanged.
			int maxheight = (groupBox6.Height + groupBox5.Height)/2 - 10;

			if (maxheight>100)
				groupBox6.Height = maxheight;
		}

		private void KundenGroupFocused(object sender, EventArgs e)
		{
			// Marks the partner list as the active group in the search panel and leaves the
			// contacts tab, so the buttons refer to the partner.
			ucSuchPanel.KundenGroupBox.Activated = true;
			ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
			if (tcFormular.SelectedTab == tabPageAnsprech)
			{
				tcFormular.SelectedTab = tabPageKunde;
			}
			UpdateButtons();
		}

		private void LabelSteuernummerArt_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus && LabelSteuernummerArt.SelektiertesItem != null)
			{
				// In edit mode, the display label follows the chosen tax number kind by its ID.
				LabelSteuernummerArtAnzeige.ItemSelektieren(((WindowsControlLibrary.Belege.SteuerNrArt)LabelSteuernummerArt.SelektiertesItem).ID);

			}
		}

		private void LabelUStIDArt_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus && LabelUStIDArt.SelektiertesItem != null)
			{
				LabelUStIDArtAnzeige.ItemSelektieren(((WindowsControlLibrary.Belege.UmsatzsteuerIDArt)LabelUStIDArt.SelektiertesItem).ID);

			}

			// The NIT mode of the VAT box is set even outside edit mode. It is off when nothing is
			// selected.
			tbUST.Nitmodus = LabelUStIDArt.SelektiertesItem != null && (WindowsControlLibrary.Belege.UmsatzsteuerIDArt)LabelUStIDArt.SelektiertesItem == WindowsControlLibrary.Belege.UmsatzsteuerIDArt.NIT;
		}

		private void lvAnsp_ItemActivate(object sender, EventArgs e)
		{
			// Activating a contact switches to the contacts tab before editing starts.
			tcFormular.SelectedTab = tabPageAnsprech;
			Bearbeiten();
		}

		private void lvAnsp_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The selection is handled only when no insert is running and Speicherabfrage returns
			// true. The row Tag holds the contact ID as an int.
			if (inserting == false && Speicherabfrage())
			{
				if ((ucSuchPanel.lvAnsp.SelectedItems != null) && (ucSuchPanel.lvAnsp.SelectedItems.Count != 0))
					AnsprechpartnerAusgewählt((int)ucSuchPanel.lvAnsp.SelectedItems[0].Tag);
				else
					KeinAnsprechpartnerAusgewählt();
				UpdateButtons();
			}
		}

		private void lvKunden_ItemActivate(object sender, EventArgs e)
		{
			if (!ucSuchPanel.gesperrt)
				Bearbeiten();
		}

		private void lvKunden_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (inserting == false && Speicherabfrage())
			{
				if (ucSuchPanel.lvKunden.SelectedItems.Count != 0)
				{
					// Unless pageflag is set, edit mode is left before the newly selected partner
					// is loaded.
					if (!pageflag)
						this.Editiermodus(false);
					GeschäftspartnerAusgewählt((int)ucSuchPanel.lvKunden.SelectedItems[0].Tag);
				}
				else
					KeinKundeAusgewählt();

				// Ansprechpartner-Combobox updaten:
				UpdateCobAnsprechpartner();
				// Both contact combo boxes are refilled for the new partner, or for none, before
				// the buttons are updated.
				UpdateCobAnspFracht();

				UpdateButtons();
			}
		}

		private void miAdressliste_Click(object sender, EventArgs e)
		{
			// Prints an address list from the list's current SQL and search category.
			Addressdruck.Drucken(ucSuchPanel.lvKunden.SQL, ucSuchPanel.SuchKategorie);
		}

		private void miGeschäftspartner_Click(object sender, EventArgs e)
		{
			this.Drucken();
		}

		private void OnAnspVorauswahl(WaWi.Geschäftspartner.Ansprechpartner.AnspVorauswahlEventArgs e)
		{
			// Raises the event only when someone is subscribed.
			if(AnspVorauswahl != null)
				AnspVorauswahl(this, e);
		}

        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            // The print drop-down prints only when its button part was pressed. It is not passed
            // to the base, while every other item is.
            if (e.ClickedItem == tsDruckenDropDown)
            {
                if (tsDruckenDropDown.ButtonPressed)
                {
                    Drucken();
                }
            }
            else
            {
                base.OnToolstripItemClick(e);
            }
        }

        private void PopUp_ModifiedChanged(object sender, EventArgs e)
		{

			// Empty phone and fax area codes are filled from the address pop-up's area code.
			// Values already entered are not overwritten.
			if(tbTelefonVorw.Text == "")
				tbTelefonVorw.Text = ucAnschrift.PopUp.Vorwahl.Text;

			if (tbFaxVorw.Text == "")
				tbFaxVorw.Text = ucAnschrift.PopUp.Vorwahl.Text;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Ctrl+W, Ctrl+E and Ctrl+G open the web link, the e-mail link and the map, then still
			// fall through to the base. Only the configured print key is marked as handled.
			if (keyData == (Keys.W | Keys.Control))
			{
				linkWeb.linkLabel_LinkClicked(linkWeb, new LinkLabelLinkClickedEventArgs(null));
			}
			else if (keyData == (Keys.E | Keys.Control))
			{
				linkEmail.linkLabel_LinkClicked(linkEmail, new LinkLabelLinkClickedEventArgs(null));
			}
			else if (keyData == (Keys.G | Keys.Control))
			{
				ucAnschrift.buKarte_Click(this, new EventArgs());
			}
            else if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Drucken))
            {
                Drucken();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
		}

		private void tbFrachtFPZ_Leave(object sender, EventArgs e)
		{
			// Same flow for each freight field: the contact chosen in the freight combo box gets
			// the value and saves its freight code, and the edited contact gets the value in
			// memory when its ID matches.
			if (gbFrachtpostCodierung.Visible && editiermodus)
			{
				var tAnsp = cobAnspFracht.SelectedIndex == -1 ? null : (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner)(cobAnspFracht.Items[cobAnspFracht.SelectedIndex]);
				if (tAnsp != null)
				{
					tAnsp.FrachtFPZ = tbFrachtFPZ.Text;
					tAnsp.SaveFrachtpostCodierung();
					if (ansp != null && tAnsp.ID == ansp.ID)
						ansp.FrachtFPZ = tbFrachtFPZ.Text;
				}
					
			}
		}

		/// <summary>
		/// Unlike the other freight fields, the house number is written and saved on each text
		/// change, not on Leave.
		/// </summary>
		private void tbFrachtHausNr_TextChanged(object sender, EventArgs e)
		{
			if (gbFrachtpostCodierung.Visible && editiermodus)
			{
				var tAnsp = cobAnspFracht.SelectedIndex == -1 ? null : (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner)(cobAnspFracht.Items[cobAnspFracht.SelectedIndex]);
				if (tAnsp != null)
				{
					tAnsp.FrachtHausNR = tbFrachtHausNr.Text;
					tAnsp.SaveFrachtpostCodierung();
					if (ansp != null && tAnsp.ID == ansp.ID)
						ansp.FrachtHausNR = tbFrachtHausNr.Text;
				}
					
			}
		}

		private void tbFrachtPLZ_Leave(object sender, EventArgs e)
		{
			if (gbFrachtpostCodierung.Visible && editiermodus)
			{
				var tAnsp = cobAnspFracht.SelectedIndex == -1 ? null : (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner)(cobAnspFracht.Items[cobAnspFracht.SelectedIndex]);
				if (tAnsp != null)
				{
					tAnsp.FrachtPLZ = tbFrachtPLZ.Text;
					tAnsp.SaveFrachtpostCodierung();
					if (ansp != null && tAnsp.ID == ansp.ID)
						ansp.FrachtPLZ = tbFrachtPLZ.Text;
				}
			}
		}

		private void tbFrachtStraße_Leave(object sender, EventArgs e)
		{
			if (gbFrachtpostCodierung.Visible && editiermodus)
			{
				var tAnsp = cobAnspFracht.SelectedIndex == -1 ? null : (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner)(cobAnspFracht.Items[cobAnspFracht.SelectedIndex]);
				if (tAnsp != null)
				{
					tAnsp.FrachtStraße = tbFrachtStraße.Text;
					tAnsp.SaveFrachtpostCodierung();
					if (ansp != null && tAnsp.ID == ansp.ID)
						ansp.FrachtStraße = tbFrachtStraße.Text;
				}
			}
		}

		private void tbKreditlimit_Validated(object sender, EventArgs e)
		{
			// For a loaded customer, booked open items and the cached unposted invoice remainder
			// are both subtracted: 10000 - 2500 - 1000 gives 6500. Otherwise only the open items
			// are subtracted.
			if (geschäftspartnerTyp == FiBuModul.Base.GeschäftspartnerTyp.Kunde && kunde != null)
			{
				tbRestlimit.Value = tbKreditlimit.Value - tbOP.Value - rechnungsrestNichtgebuchtCached;
			}
			else
			{
				tbRestlimit.Value = tbKreditlimit.Value - tbOP.Value;
			}
		}

		private void tbKuNr_Validating(object sender, CancelEventArgs e)
		{
			if (editiermodus && kunde!=null)
			{
                // The range check is skipped for the partners with ID 1 and 2.
                if (kunde.ID != 1 && kunde.ID != 2)
                {
                    try
                    {
                        FiBuModul.FiBuEinrichtung.FiBuParameter parameter = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter();

                        if (kunde.Typ == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
                        {
                            // Prüfung gegen Kundennummernbereich
                            if (tbKuNr.Value > parameter.Kontonummern.MaxKuNr || tbKuNr.Value < parameter.Kontonummern.MinKuNr)
                            {
                                e.Cancel = true;
                                MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie eine gültige Kundennummer ein. Kundennummern müssen im Bereich {0} bis {1} liegen.",
                                    parameter.Kontonummern.MinKuNr, parameter.Kontonummern.MaxKuNr));

                            }
                        }
                        else
                        {
                            // Prüfung gegen Lieferantennummernbereich
                            if (tbKuNr.Value > parameter.Kontonummern.MaxLiNr || tbKuNr.Value < parameter.Kontonummern.MinLiNr)
                            {
                                e.Cancel = true;
                                MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie eine gültige Lieferantennummer ein. Lieferantennummern müssen im Bereich {0:n0} bis {1:n0} liegen.",
                                    parameter.Kontonummern.MinLiNr, parameter.Kontonummern.MaxLiNr));
                            }
                        }

                    }

                    catch (Exception)
                    {
                        // If the parameters cannot be read or compared, the number cannot be
                        // checked, so the input is rejected and not copied to the account field.
                        e.Cancel = true;
                        ZephirEvents.Notification(Sprachtools.Translate("Die Nummer konnte nicht geprüft werden."));
                        return;
                    }
                }

				// The FiBu account number follows the customer number, even when the range
				// check has failed.
				tbFiBuKonto.Text = tbKuNr.Text;
			}
		}

		private void tbMRhyt_Validating(object sender, CancelEventArgs e)
		{
			// Only the box that has focus is checked against the payment term. A value below it
			// shows a message and puts focus back, but validation is not cancelled.
			if (tbMTag2.Focused && tbMTag2.Value < fibuParameter.Zahlungsfrist)
			{
				MessageBox.Show(this, Sprachtools.Translate("Kulanztage dürfen nicht weniger als Zahlungfrist ({0})sein",fibuParameter.Zahlungsfrist));
				tbMTag2.Focus();
			}
			else if(tbMTag3.Focused && tbMTag3.Value < fibuParameter.Zahlungsfrist)
			{
				MessageBox.Show(this, Sprachtools.Translate("Kulanztage dürfen nicht weniger als Zahlungfrist ({0}) sein",fibuParameter.Zahlungsfrist));
				tbMTag3.Focus();
			}
			else if (tbMahnRhythmus.Focused && tbMahnRhythmus.Value < fibuParameter.Zahlungsfrist)
			{
				MessageBox.Show(this, Sprachtools.Translate("Mahnrhythmus darf nicht weniger als Zahlungfrist ({0}) sein",fibuParameter.Zahlungsfrist));
				tbMahnRhythmus.Focus();
			}
		}

		private void tbStNr_Click(object sender, EventArgs e)
		{
			// The tax number dialog opens only when there is a number to show.
			if(tbStNr.Text!="")
			 using( SteuernummerDlg dlg = new SteuernummerDlg(tbStNr.Text))
			 {
				 dlg.ShowDialog(this);
			 }
		}

		private void tbStNr_TextChanged(object sender, EventArgs e)
		{
			if (editiermodus)
			{
				// In edit mode, the read-only display copies of the tax number and VAT ID follow
				// the input.
				tbStNrAnzeige.Text = tbStNr.Text;
			}
		}

		private void tbUST_TextChanged(object sender, EventArgs e)
		{

			if (editiermodus)
			{
				tbUSTAnzeige.Text = tbUST.Text;
			}
		}

		private void tbVDAas_Leave(object sender, EventArgs e)
		{
			// Writes the value to the contact chosen in the VDA combo box and saves it with
			// SaveCode. The edited contact gets the value in memory when the IDs match.
			if (gbVDA.Visible && editiermodus)
			{
				var tAnsp = cobAnsp.SelectedIndex == -1 ? null : (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner)(cobAnsp.Items[cobAnsp.SelectedIndex]);

				if (tAnsp != null)
				{
					tAnsp.VDAas = tbVDAas.Text;
					tAnsp.SaveCode();
					if (ansp != null && tAnsp.ID == ansp.ID)
						ansp.VDAas = tbVDAas.Text;
				}
			}
		}

		private void tbVDAwk_Leave(object sender, EventArgs e)
		{
			if (gbVDA.Visible && editiermodus)
			{
				var tAnsp = cobAnsp.SelectedIndex == -1 ? null : (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner)(cobAnsp.Items[cobAnsp.SelectedIndex]);

				if (tAnsp != null)
				{
					tAnsp.VDAwk = tbVDAwk.Text;
					tAnsp.SaveCode();
					if (ansp != null && tAnsp.ID == ansp.ID)
						ansp.VDAwk = tbVDAwk.Text;
				}
			}
		}

		private void tbVDAzusatzdaten_Leave(object sender, EventArgs e)
		{
			if (gbVDA.Visible && editiermodus)
			{
				WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner tAnsp = cobAnsp.SelectedIndex == -1 ? null : (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner)(cobAnsp.Items[cobAnsp.SelectedIndex]);

				// Only a real change asks for confirmation. If the user answers No, the text box
				// keeps the edited text and the contact keeps its old value.
				if (tAnsp != null && tAnsp.VDAzusatzdaten != tbVDAzusatzdaten.Text)
				{
					if(MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die geänderten Zusatzdaten für Ansprechpartner {0} übernehmen?",tAnsp.VollName),
						Sprachtools.Translate("Geänderte Daten übernehmen?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						tAnsp.VDAzusatzdaten = tbVDAzusatzdaten.Text;
						tAnsp.SaveVDAzusatzdaten();
						if (ansp != null && tAnsp.ID == ansp.ID)
							ansp.VDAzusatzdaten = tbVDAzusatzdaten.Text;

                        // After saving, the box shows the value now held by the contact.
                        tbVDAzusatzdaten.Text = tAnsp.VDAzusatzdaten;
					}                                         
				}
			}
		}

		private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;

			// On every tab change the masks are reloaded for the selected partner, and the contact
			// combo boxes are refilled when the logistics tab opens.
			if (AusgewählterGeschäftspartner != null)
				this.MaskenLaden();

			if (tcFormular.SelectedTab == tabPageLogistik)
			{
				UpdateCobAnspFracht();

				if (gbVDA.Visible)
					UpdateCobAnsprechpartner();

				if (gbFrachtpostCodierung.Visible)
					UpdateCobAnspFracht();

			}

			if (tcFormular.SelectedTab == tabPageAnsprech)
			{
				// The contacts tab recalculates the layout and makes the contact group active.
				// Every other tab makes the partner group active.
				this.GeschäftspartnerFormular_Resize(null, null);
				AnspGroupFocused(null, null);
			}
			else
			{
				this.KundenGroupFocused(null, null);
			}
		}

		private void ucBetreuer_ContentChanged(object sender, EventArgs e)
		{
			// The flag is set on each change, so a change made during loading or outside edit mode
			// sets it back to false.
			betreuermodified = ((isLoading == false) && editiermodus);
		}

		private void ucIBANBankverbindung_AuswahlGeändert(object sender, EventArgs e)
		{
			try
			{
				// Nothing is saved while both the card and bank controls are protected.
				if (ucKreditkarten.Protected && ucIBANBankverbindung.Protected)
					return;
				// An existing customer is saved at once when its bank details change. A new one is
				// left for the normal save. An ApplicationException becomes a notification, while
				// other exceptions pass up.
				if (isLoading == false && kunde != null && editiermodus && kunde.IsNew == false)
				{
					kunde.Save();
					DatensatzWurdeVerändert();
				}
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
            }
		}

		private void VorwahlModified(object sender, EventArgs e)
		{
			// Area code changes mark the address as modified only in edit mode and after the
			// contacts tab has loaded.
			if (editiermodus && tabAnsprechLoaded)
				ucAnschrift.Modified = true;
			
		}

		private void ZuschüsseSumme_TextChanged(object sender, EventArgs e)
		{
			// A change to the subsidy sum lets TextboxZuweisung assign the text boxes again.
			this.TextboxZuweisung();
		}

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer components only on an explicit dispose, then lets the base form
            // release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
