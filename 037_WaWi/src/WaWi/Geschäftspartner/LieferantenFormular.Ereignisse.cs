/*
 * Event handlers for the supplier and manufacturer form. They turn checkbox, list, focus and tab
 * events into field changes on the form: archive flags for related articles, checked
 * offer-deadline and delivery-time text, condition entries in kunde.Kundenkonditionen, and the
 * current contact. Focus events switch which group box counts as activated. Contact-list selection
 * sets the toolbar buttons. Tab entry picks the active role, and closing saves the search-panel
 * settings for the current user.
 */
using System;
using System.Windows.Forms;
using WaWi.Geschäftspartner;
using FiBuModul;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WaWi;
using WaWi.Geschäftspartner.MarketingModul;

namespace WaWi.Geschäftspartner
{
    /// <summary>
    /// Formular zur zentralen Verwaltung von Lieferanten und Herstellern.
    /// </summary>
    public partial class LieferantenFormular : GeschäftspartnerFormular
    {
        /// <summary>
        /// Runs only while editing and not while the form is loading, and only when the count query
        /// finds at least one lieferantenartikelstamm row for this supplier's ID. If there are
        /// none, no question is asked and both flags keep whatever values they already had.
        /// </summary>
        protected override void cbArchiv_CheckedChanged( object sender, EventArgs e )
        {
            if (!isLoading && editiermodus)
            {
                if (Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM lieferantenartikelstamm WHERE LieferantID=" + kunde.ID)) > 0)
                {
                    beimSpeichernAuchLieferantenartikelstammArchivieren = 0;
                    beimSpeichernAuchStammartikelArchivieren = 0;
                    // Checking the box asks about archiving. Unchecking it asks about lifting the
                    // archiving. In both cases two separate questions are asked.
                    if (cbArchiv.Checked)
                    {
                        if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie auch die zugehörigen Katalogartikel archivieren?"),
                            Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // The flags are read when saving: 1 archives the related articles too,
                            // -1 lifts their archiving. Each toggle clears both flags before its
                            // questions, so answering No leaves 0.
                            beimSpeichernAuchLieferantenartikelstammArchivieren = 1;
                        }
                        // Asked whatever the first answer was, so catalog articles and master
                        // articles are decided independently. For example, Yes then No gives 1 for
                        // the catalog flag and 0 for the master flag.
                        if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie auch die zugehörigen Stammartikel archivieren?"),
                            Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            beimSpeichernAuchStammartikelArchivieren = 1;
                        }
                    }
                    else
                    {
                        if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie auch die Archivierung der zugehörigen Katalogartikel aufheben?"),
                           Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            beimSpeichernAuchLieferantenartikelstammArchivieren = -1;
                        }
                        if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie auch die Archivierung der zugehörigen Stammartikel aufheben?"),
                            Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            beimSpeichernAuchStammartikelArchivieren = -1;
                        }
                    }
                }
            }
        }
        #region Event handler
        /// <summary>
        /// When StatusWarnung returns true, the box is forced back to checked, so the manufacturer
        /// role is kept.
        /// </summary>
        private void cbHersteller_CheckedChanged( object sender, EventArgs e )
        {
            if (StatusWarnung())
                cbHersteller.Checked = true;
        }

        /// <summary>
        /// Same rule as the manufacturer box: a true result from StatusWarnung puts the supplier
        /// box back to checked.
        /// </summary>
        private void cbLieferant_CheckedChanged( object sender, EventArgs e )
        {
            if (StatusWarnung())
                cbLieferant.Checked = true;
        }

        /// <summary>
        /// IntCharToDays returns -1 for text it rejects. In that case the message lists the allowed
        /// ranges, focus goes back to the box, and the early return leaves the text as typed.
        /// </summary>
        private void cobAngebotsfrist_Leave( object sender, EventArgs e )
        {
            if (Geschäftspartner.IntCharToDays(cobAngebotsfrist1.Text) == -1)
            {
                MessageBox.Show(this, Sprachtools.Translate("Wert muss zwischen 0 und 999 \n"
                                                                + "zwischen 0T und 999T \n"
                                                                + "zwischen 0W und 156W \n"
                                                                + "zwischen 0M und 36M liegen"));
                cobAngebotsfrist1.Focus();
                return;
            }
            // Reached only for accepted text. If a lowercase entry such as 2w passes the check, it
            // is stored as 2W.
            cobAngebotsfrist1.Text = cobAngebotsfrist1.Text.ToUpper(); //Neu: nur noch Großbuchstaben!
        }

        /// <summary>
        /// Same check as the offer deadline, applied to the delivery-time box.
        /// </summary>
        private void cobLieferzeit_Leave( object sender, EventArgs e )
        {
            if (Geschäftspartner.IntCharToDays(cobLieferzeit1.Text) == -1)
            {
                MessageBox.Show(this, Sprachtools.Translate("Wert muss zwischen 0 und 999 \n"
                                                                + "zwischen 0T und 999T \n"
                                                                + "zwischen 0W und 156W \n"
                                                                + "zwischen 0M und 36M liegen"));
                cobLieferzeit1.Focus();
                return;
            }
            cobLieferzeit1.Text = cobLieferzeit1.Text.ToUpper(); //Neu: nur noch Großbuchstaben!
        }

        private void elvKonditionen_ItemBearbeiten( object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e )
        {
            // Returns only when the form is neither in edit mode nor has edit permission, so
            // either one is enough to edit. The selected row's Tag holds the condition being
            // edited.
            if (!editiermodus && !PermSet.Edit) return;
            KundenKondition alte = (KundenKondition)elvKonditionen.SelectedItems[0].Tag;
            using (KonditionenDialog dlg = new KonditionenDialog((KundenKondition)elvKonditionen.SelectedItems[0].Tag, true, kunde))
                if (DialogResult.OK == dlg.ShowDialog(this) && dlg.Kondition != null)
                {
                    // Matching is by ID rather than by reference. Every entry in the collection
                    // with the old ID gets the dialog's six values copied into it.
                    foreach (KundenKondition k in kunde.Kundenkonditionen)
                        if (k.ID == alte.ID)
                        {
                            k.EKRabatt = dlg.Kondition.EKRabatt;
                            k.VKRabatt = dlg.Kondition.VKRabatt;
                            k.Preisliste = dlg.Kondition.Preisliste;
                            k.Ablaufdatum = dlg.Kondition.Ablaufdatum;
                            k.Kunde = dlg.Kondition.Kunde;
                            k.Lieferant = dlg.Kondition.Lieferant;
                        }

                    //list item is changed as well for immidiate change
                    foreach (ListViewItem lv in elvKonditionen.Items)
                    {
                        if (lv.Tag != null && ((KundenKondition)lv.Tag).ID == alte.ID)
                        {
                            lv.SubItems[chGeschäftspartner.Index].Text = dlg.Kondition.Kunde == null ? "" : dlg.Kondition.Kunde.FirmBez1;
                            lv.SubItems[chEKRabatt.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(dlg.Kondition.EKRabatt);
                            lv.SubItems[chVKRabatt.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(dlg.Kondition.VKRabatt);

                            // Without a business partner the column shows the value of the field
                            // alle. Otherwise the price-list number is used as the index into the
                            // Preislisten of the stock setup.
                            lv.SubItems[chPreisliste.Index].Text = (dlg.Kondition.Kunde == null) ? alle : Artikel.Lagerverwaltung.LagerEinrichtung.GetEinrichtung().Preislisten[dlg.Kondition.Preisliste];
                            lv.SubItems[chDatum.Index].Text = dlg.Kondition.Ablaufdatum != null ? dlg.Kondition.Ablaufdatum.Date.ToShortDateString() : "";
                        }
                        // Rows with an empty business-partner column are shown in green. All other
                        // rows are shown in black.
                        if (string.IsNullOrEmpty(lv.SubItems[chGeschäftspartner.Index].Text))
                            lv.ForeColor = System.Drawing.Color.Green;
                        else
                            lv.ForeColor = System.Drawing.Color.Black;
                    }
                }
        }

        private void elvKonditionen_ItemHinzufügen( object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e )
        {
            // New conditions use the same permission rule as editing. Passing null to the dialog
            // starts an empty condition.
            if (!editiermodus && !PermSet.Edit) return;
            using (KonditionenDialog dlg = new KonditionenDialog(null, true, kunde))
                if (DialogResult.OK == dlg.ShowDialog(this) && dlg.Kondition != null)
                {
                    // The condition is added to the collection and the list is then rebuilt from
                    // it by AktualisierenKonditionen.
                    kunde.Kundenkonditionen.Add(dlg.Kondition);
                    AktualisierenKonditionen();
                }
        }

        private void elvKonditionen_ItemLöschen( object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e )
        {
            if (!editiermodus && !PermSet.Edit) return;
            // Delete is called on the selected condition first. It is then removed from
            // kunde.Kundenkonditionen, and the list is rebuilt so that its row disappears.
            KundenKondition k = (KundenKondition)elvKonditionen.SelectedItems[0].Tag;
            k.Delete();
            kunde.Kundenkonditionen.Remove(k);
            AktualisierenKonditionen();
        }

        private void gbKonditionen_Enter( object sender, System.EventArgs e )
        {
            // Highlights a group box in blue while focus is inside it. The type check keeps the
            // handler from acting on other senders.
            if (sender is GroupBox)
                ((GroupBox)sender).ForeColor = System.Drawing.Color.Blue;
        }

        private void gbKonditionen_Leave( object sender, System.EventArgs e )
        {
            // Restores the default control colour when focus leaves the group box.
            if (sender is GroupBox)
                ((GroupBox)sender).ForeColor = System.Windows.Forms.Control.DefaultForeColor;
        }

        private void fgbKontakte_LostFocus( object sender, EventArgs e )
        {
            // When the contacts box loses focus, activation goes back to the customer group of the
            // search panel.
            if (kunde != null)
            {
                ucSuchPanel.KundenGroupBox.Activated = true;
                ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                fgbKontakte.Activated = false;
            }
        }

        private void Kategorien_GotFocus( object sender, EventArgs e )
        {
            // The categories box is activated only in edit mode. All other boxes are deactivated
            // so that just one counts as active.
            if (kunde != null && editiermodus)
            {
                ucSuchPanel.KundenGroupBox.Activated = false;
                ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                fgbKontakte.Activated = false;
                fgbKategorien.Activated = true;
            }
        }

        private void Kategorien_LostFocus( object sender, EventArgs e )
        {
            if (kunde != null)
            {
                // Leaving the categories box re-enables the New button.
                tsNeu.Enabled = true;
                fgbKategorien.Activated = false;
            }
        }

        //Contactcontrol events
        private void KontaktControlListView_SelectedIndexChanged( object sender, EventArgs e )
        {
            // In edit mode, a selected row without a Tag disables all five buttons. Otherwise Edit
            // and Delete follow whether anything is selected, and Copy, Save and Discard stay off.
            // Outside edit mode the toolbar is not touched.
            if (ucKontaktControl1.KontaktControlListView.SelectedItems.Count != 0 && ucKontaktControl1.KontaktControlListView.SelectedItems[0].Tag == null && editiermodus)
            {
                tsBearbeiten.Enabled = false;
                tsLöschen.Enabled = false;
                tsKopieren.Enabled = false;
                tsSpeichern.Enabled = false;
                tsVerwerfen.Enabled = false;
            }
            else if (editiermodus)
            {
                if (ucKontaktControl1.KontaktControlListView.SelectedItems.Count != 0 && editiermodus)
                {
                    tsBearbeiten.Enabled = true;
                    tsLöschen.Enabled = true;
                }
                else
                {
                    tsBearbeiten.Enabled = false;
                    tsLöschen.Enabled = false;
                }
                tsKopieren.Enabled = false;
                tsSpeichern.Enabled = false;
                tsVerwerfen.Enabled = false;
            }

            // The Tag holds an int ID. Each selection change loads a new Kontakt for the current
            // user from it, or sets kontakt to null when nothing is selected or the row has no ID.
            if (ucKontaktControl1.KontaktControlListView.SelectedItems.Count != 0
                && ucKontaktControl1.KontaktControlListView.SelectedItems[0].Tag != null)
            {
                kontakt = new Kontakt(User.Current, (int)ucKontaktControl1.KontaktControlListView.SelectedItems[0].Tag);
            }
            else
            {
                kontakt = null;
            }
        }

        private void KontaktControlListView_GotFocus( object sender, EventArgs e )
        {
            // In edit mode this activates the contacts box alone and turns off Copy, Save and
            // Discard.
            if (kunde != null && editiermodus)
            {
                ucSuchPanel.KundenGroupBox.Activated = false;
                ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                fgbKontakte.Activated = true;
                ucKontaktControl1.KontaktControlListView.Focus();

                if (editiermodus)
                {
                    if (true == tsKopieren.Enabled) tsKopieren.Enabled = false;
                    if (tsSpeichern.Enabled) tsSpeichern.Enabled = false;
                    if (true == tsVerwerfen.Enabled) tsVerwerfen.Enabled = false;
                }
            }
            // Picks the preset contact person in this order: the one already chosen on the form,
            // then Kontakt.AnspVorauswahl when the partner has contact persons, else null. This
            // step runs in every mode.
            if (AusgewählterAnsprechpartner != null)
                ucKontaktControl1.VoreingestellterAnsp = AusgewählterAnsprechpartner;
            else if (kunde != null && kunde.Ansprechpartner.Count != 0)
                ucKontaktControl1.VoreingestellterAnsp = Kontakt.AnspVorauswahl(kunde);
            else
                ucKontaktControl1.VoreingestellterAnsp = null;
        }
        private void lvKunden_GotFocus( object sender, EventArgs e )
        {
            // Changes activation only when the customer group is not already active.
            if (!ucSuchPanel.KundenGroupBox.Activated)
            {
                ucSuchPanel.KundenGroupBox.Activated = true;
                ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                fgbKontakte.Activated = false;
            }
        }
        protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
        {
            // The base handler runs first. The four settings are saved under this form's type
            // afterwards, even if the base handler cancels closing.
            base.OnClosing(e);
            User.Current.SetBoolValue(GetType(), "cbKunden", ucSuchPanel.CBKunden);
            User.Current.SetBoolValue(GetType(), "cbInteressent", ucSuchPanel.CBInteressenten);
            User.Current.SetBoolValue(GetType(), "cbArchiv", ucSuchPanel.ArchivEinbeziehen);
            // The check state is saved as its int value.
            User.Current.SetIntValue(GetType(), "cbArchivKatalogartikel", (int)ucEinkaufKonditionenPanel.Checkstate);
        }

        private void tabPageFaktura_Enter( object sender, System.EventArgs e )
        {
            // Manufacturers get the manufacturer billing role and suppliers get the supplier
            // billing role. tabPageFakturaSchreibgeschützt is called only after AktRolle has been
            // set.
            AktRolle = (lieferantenTyp == FiBuModul.Base.LieferantenTyp.Hersteller ? Rolle.WaWi_Einkauf_Hersteller_Faktura : Rolle.WaWi_Einkauf_Lieferanten_Faktura);
            tabPageFakturaSchreibgeschützt();
        }


        private void tabPageNichtFaktura_Enter( object sender, System.EventArgs e )
        {
            // Sets the matching non-billing role for the other tab.
            AktRolle = (lieferantenTyp == FiBuModul.Base.LieferantenTyp.Hersteller ? Rolle.WaWi_Einkauf_Hersteller : Rolle.WaWi_Einkauf_Lieferanten);
        }

        #endregion

        #region "Tabcontrol Click-Events"

        #region "Tabcontrolkeys abfangen"

        private void tcFormular_SelectedIndexChanged( object sender, System.EventArgs e )
        {
            // Switching to any tab other than contacts deactivates the contacts box so that it
            // does not stay marked as active.
            if (tcFormular.SelectedTab != tabPageKontakte)
                if (fgbKontakte.Activated)
                {
                    fgbKontakte.Activated = false;
                }
        }
        #endregion

        #endregion

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer components only on explicit disposal and only when they exist,
            // then lets the base class release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
