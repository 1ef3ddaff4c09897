/*
 * Adds the user-facing actions of the business-partner form. It prints an address list from the
 * current search, opens change-history dialogs, keeps a group box sized on resize, maps keyboard
 * shortcuts to the web, e-mail and map actions, write-protects the billing fields for users
 * without write permission, and records whether the account manager was changed. These handlers
 * read shared form state such as the loaded partner, the role, the loading flag and the edit-mode
 * flag.
 */
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;

using WindowsControlLibrary;
using FiBuModul;
using CallaTia;

namespace GeschäftspartnerModul
{
    /// <summary>
    /// Summary description for GeschäftspartnerFormular.
    /// </summary>
    public partial class GeschäftspartnerFormular : ZephirBaseForm
    {
        private void miAdressliste_Click(object sender, EventArgs e)
        {
            // Passes the search list's current SQL and search category, so the printed address
            // list matches what the search panel is showing.
            MarketingModul.Addressdruck.Drucken(this.ucSuchPanel.lvKunden.SQL, this.ucSuchPanel.SuchKategorie);
        }

        protected override void ÄnderungsHistorie()
        {
            // With no partner loaded there is no history to show, so no dialog opens.
            if (kunde != null)
            {
                // The using block disposes the modal dialog as soon as the user closes it.
                using (WindowsControlLibrary.Änderungsverfolgung.HistoryAnzeigeDialog dlg = new WindowsControlLibrary.Änderungsverfolgung.HistoryAnzeigeDialog(kunde.History))
                    dlg.ShowDialog(this);
            }
        }

        protected override void ÄnderungsÜbersicht()
        {
            // Shows the changes for the whole business-partner module rather than for a single
            // record.
            using (WindowsControlLibrary.Änderungsverfolgung.ÄnderungsübersichtFormular dlg = new WindowsControlLibrary.Änderungsverfolgung.ÄnderungsübersichtFormular(WindowsControlLibrary.Änderungsverfolgung.HistoryModul.Geschäftspartner))
                dlg.ShowDialog(this);
        }

        private void ucSuchPanel_Load(object sender, EventArgs e)
        {

        }

        private void GeschäftspartnerFormular_Resize(object sender, EventArgs e)
        {
            // Targets half the combined height of both group boxes, minus 10. For example, 300 and
            // 200 give 240.
            int height = ((this.groupBox6.Height + this.groupBox5.Height) / 2) - 10;

            // A result of 100 or less leaves the height unchanged. For example, 100 and 90 give
            // 85, which is not applied.
            if (height > 100)
            {
                this.groupBox6.Height = height;
            }
        }

       protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+W opens the web link by calling its click handler directly with empty link
            // arguments.
            if(keyData == (Keys.Control | Keys.W))
            {
                this.linkWeb.linkLabel_LinkClicked(this.linkWeb, new LinkLabelLinkClickedEventArgs(null));
            }
            else if (keyData == (Keys.Control | Keys.E))
            {
                this.linkEmail.linkLabel_LinkClicked(this.linkEmail, new LinkLabelLinkClickedEventArgs(null));
            }
            else if (keyData == (Keys.Control | Keys.G))
            {
                // Ctrl+G runs the address control's map button handler.
                this.ucAnschrift.buKarte_Click(this, new EventArgs());
            }

            // Runs for every key, including the three shortcuts above, so base processing always
            // takes place and decides the return value.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected void tabPageFakturaSchreibgeschützt()
        {
            // The buttons are adjusted before the permission check, so this happens for every
            // user.
            this.ButtonsAnpassen(this.ucSuchPanel.ActiveListView, this.buBearbeiten);

            // Fields are protected only when the current user lacks write access for the active
            // role. When the user has access, no field is unprotected here.
            if (!Benutzerverwaltung.User.Current.RolePermission(this.aktRolle, RoleAccess.schreiben))
            {
                this.buOP.Protected = true;
                this.cobZahlart.Protected = true;
                this.ucBankverbindung.Protected = true;
                this.ucKreditkarten.Protected = true;
                this.ucZahlungsbedingungen.Protected = true;
                this.cobAngebotsfrist.Protected = true;
                this.cobLieferzeit.Protected = true;
                this.cobAuftragsbestätigungsfrist.Protected = true;
                this.tbFiBuKonto.Protected = true;
                this.tbStNr.Protected = true;
                this.tbUST.Protected = true;
                this.cobMwSt.Protected = true;
                this.ucKostenstelle.Protected = true;
                this.ucKostentraeger.Protected = true;
                this.cobFaktWaehrung.Protected = true;
                this.cobFaktWaehrung2.Protected = true;
                this.tbKreditlimit.Protected = true;
                this.tbOP.Protected = true;
                this.tbRestlimit.Protected = true;
                this.tbltzMahnung.Protected = true;
                this.tbltzRechnung.Protected = true;
                this.tbltzZahlung.Protected = true;
                this.tbMTag1.Protected = true;
                this.tbMTag2.Protected = true;
                this.tbMTag3.Protected = true;
                this.tbMahnRhythmus.Protected = true;
                this.tbMStufe.Protected = true;
                this.tbLiefersperreAbMahnstufe.Protected = true;
                this.cbAuftragssperre.Protected = true;
                this.cbMahnsperre.Protected = true;
                this.cbLiefersperre.Protected = true;
                this.cbLiefersperreAbLimit.Protected = true;
                this.tbFaktInfo.Protected = true;
                this.dateAnfrage.Protected = true;
                this.cobMitZahl.Protected = true;
                this.tbBoniIndex.Protected = true;
                this.tbUmsatz.Protected = true;
                this.tbKapital.Protected = true;
                this.tbKredit.Protected = true;
                this.cobZahlungserf.Protected = true;
                this.tbHR.Protected = true;
                this.tbInfo.Protected = true;
                this.ucZahlungAn.Protected = true;
            }
        }

        public void SelectTbAnspName()
        {
            // Sets focus and selects the contact-name box, so the user can type there straight
            // away.
            this.tbAnspName.Focus();
            this.tbAnspName.Select();
        }

        private void ucBetreuer_ContentChanged(object sender, System.EventArgs e)
        {
            // Each change overwrites the flag. A change made while loading, or outside edit mode,
            // therefore sets it back to false.
            this.betreuermodified = !this.isLoading && this.editiermodus;
        }
    }
}
