/*
 * Supplier-form logic that gates editing and deleting on the current user's role and routes these
 * actions to the contact control when contacts are being edited. Tab and list selection handlers
 * pass the selected supplier or catalog article on to the purchase price controls. Entering the
 * billing or non-billing tab sets aktRolle, which the later permission checks read, so the rights
 * applied depend on which tab was entered last.
 */
#region Using Directives

using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;

using GeschäftspartnerModul;

using LieferantenkatalogModul;

using WindowsControlLibrary;
using FiBuModul.Base;
#endregion

namespace LieferantenModul
{
    public partial class LieferantenFormular : GeschäftspartnerFormular
    {
        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's component container is disposed only on an explicit Dispose call;
            // base disposal runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void Bearbeiten()
        {
            // Without write permission for aktRolle the method returns silently, with no message.
            if (!Benutzerverwaltung.User.Current.RolePermission(aktRolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Write))
            {
                return;
            }

            // Only when the contact group is active, the form is in edit mode and the contacts tab
            // is shown does editing go to the selected contact instead of the supplier record.
            if (fgbKontakte.Activated && editiermodus && tcFormular.SelectedTab == tabPageKontakte)
            {
                ucKontaktControl1.EditKontakt(true);
                return;
            }
            base.Bearbeiten();
        }

        protected override void Löschen()
        {
            if (!Benutzerverwaltung.User.Current.RolePermission(aktRolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Delete))
            {
                return;
            }

            // Same routing as in Bearbeiten, so delete removes a contact rather than the supplier
            // while contacts are being edited.
            if (fgbKontakte.Activated && editiermodus && tcFormular.SelectedTab == tabPageKontakte)
            {
                ucKontaktControl1.DeleteKontakt();
                return;
            }
            base.Löschen();
        }
      
        private void tabControlEinkaufspreise_SelectedIndexChanged(object sender, EventArgs e)
        {
            // On the catalog tab the list handler is re-run so the tier prices match the current
            // list selection; any other tab gets the selected supplier.
            if (tabControlEinkaufspreise.SelectedTab == tabKatalogartikel)
            {
                lvLieferantenpreise_SelectedIndexChanged(this, EventArgs.Empty);
            }
            else
            {
                ucEinkaufLieferantenArtikelpreiseControl.Lieferant = AusgewählterLieferant;
            }
        }

        private void lvLieferantenpreise_SelectedIndexChanged(object sender, EventArgs e)
        {
            Lieferantenkatalog ltz = lvLieferantenpreise.Katalogartikel;            
            
            // The hint to pick a catalog entry shows when nothing is selected or the entry has no
            // article.
            laLieferantenkatalogAuswählen.Visible = ltz == null || ltz.Artikel == null;            

            ucEinkaufKatalogartikelStaffelpreise.Lieferantenartikel = ltz;
        }

        private void ucEinkaufLieferantenArtikelpreiseControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first keeps a stale article from staying visible when the new selection has
            // no discount or article.
            ucAktuellerKatalogartikel.Empty();
            if (ucEinkaufLieferantenArtikelpreiseControl.AusgewählterRabatt != null &&
               ucEinkaufLieferantenArtikelpreiseControl.AusgewählterRabatt.Katalogartikel != null)
            {
                // The control's supplier is copied onto the article only when one is set.
                if (ucEinkaufLieferantenArtikelpreiseControl.Lieferant != null)
                    ucEinkaufLieferantenArtikelpreiseControl.AusgewählterRabatt.Katalogartikel.Lieferant = ucEinkaufLieferantenArtikelpreiseControl.Lieferant;
                ucAktuellerKatalogartikel.InsertLieferantenPreis(ucEinkaufLieferantenArtikelpreiseControl.AusgewählterRabatt.Katalogartikel);
            }
        }

        /// <summary>
        /// Holt den Index des ersten angehakten Ansprechpartners
        /// </summary>
        /// <returns>
        /// Gibt den Index des ersten angehakten Ansprechpartners wieder
        /// </returns>
        public int GetAnsprechpartnerID()
        {
            // Returns a list position, not a stored key, and needs at least one checked entry;
            // with none the indexer throws.
            int ersterAnsprechpartner = ucSuchPanel.lvAnsp.CheckedIndices[0];
            return ersterAnsprechpartner;
        }

        private void tabPageFaktura_Enter(object sender, EventArgs e)
        {
            // Manufacturers and other suppliers get different role codes, and the read-only state
            // is then applied for the chosen role.
            if (lieferantenTyp == LieferantenTyp.Hersteller)
                aktRolle = "C8";
           else
               aktRolle = "C7";

            tabPageFakturaSchreibgeschützt();
        }

        private void tabPageNichtFaktura_Enter(object sender, EventArgs e)
        {
            // Unlike the billing tab, this only changes the role and applies no read-only state.
            if (lieferantenTyp == LieferantenTyp.Hersteller)
                aktRolle = "09";
            else
                aktRolle = "08";
        }
    }
}
