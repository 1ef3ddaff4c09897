/*
 * Event handlers for the customer form. As focus moves between the customer list, the contacts,
 * the categories, the sales areas and the representatives, they decide which group box on the form
 * is marked as active. Selection changes update the appointments control and the current contact
 * object. Other handlers delete a customer condition, set the current role when a tab is entered,
 * and stop the conditions splitter from moving too far up. On closing, the form is kept open when
 * a contact person must be picked and none was; otherwise three search panel checkbox states are
 * saved for the user. The handlers share the fields kunde, editiermodus, fgbKontakte and the
 * search panel's group boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Geschäftspartner.MarketingModul;
using WaWi.Geschäftspartner.TermineControl;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
namespace WaWi.Geschäftspartner
{
public partial class KundenFormular : GeschäftspartnerFormular
    {
        private void elvKonditionen_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            // The handler returns only when the form is not in edit mode and the permission set
            // also lacks edit; if either one holds, deletion goes ahead.
            if (!editiermodus && !PermSet.Edit) return;
            // This takes the first selected item and casts its Tag to KundenKondition, so at least
            // one item must be selected and its Tag must hold a condition, or indexing or the cast
            // throws.
            KundenKondition customerCondition = (KundenKondition)elvKonditionen.SelectedItems[0].Tag;
            customerCondition.Delete();
            // The condition is deleted first and then removed from the customer's collection, so
            // the refresh that follows no longer lists it.
            kunde.Kundenkonditionen.Remove(customerCondition);
            AktualisierenKonditionen();
        }
        private void fgbKontakte_LostFocus(object sender, EventArgs e)
        {
            if (kunde != null)
            {
                // When the contacts group loses focus, the active state goes back to the customer
                // group in the search panel.
                ucSuchPanel.KundenGroupBox.Activated = true;
                ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                fgbKontakte.Activated = false;
            }
        }
        private void gbKonditionenEnter(object sender, EventArgs e)
        {
            // The type check lets this handler be attached to any control; senders that are not
            // group boxes are ignored.
            if (sender is GroupBox)
            {
                ((GroupBox)sender).ForeColor = Color.Blue;
            }
        }
        private void gbKonditionenLeave(object sender, EventArgs e)
        {
            if (sender is GroupBox)
            {
                ((GroupBox)sender).ForeColor = DefaultForeColor;
            }
        }
        private void Kategorien_GotFocus(object sender, EventArgs e)
        {
            // This only happens with a customer loaded and the form in edit mode; the other groups
            // are switched off so that only the categories group is marked active.
            if (kunde != null && editiermodus)
            {
                ucSuchPanel.KundenGroupBox.Activated = false;
                ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                fgbKontakte.Activated = false;
                fgbKategorien.Activated = true;
            }
        }
        private void Kategorien_LostFocus(object sender, EventArgs e)
        {
            if (kunde != null)
            {
                // tsNeu is re-enabled on leave whether or not the form is in edit mode.
                tsNeu.Enabled = true;
                fgbKategorien.Activated = false;
            }
        }
        private void KontaktControlListView_GotFocus(object sender, EventArgs e)
        {
            // The customer group must be active at this moment, so the switch only happens when
            // focus arrives from the customer side; focus is then passed on to the list view
            // itself.
            if (kunde != null && ucSuchPanel.KundenGroupBox.Activated && editiermodus)
            {
                ucSuchPanel.KundenGroupBox.Activated = false;
                ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                fgbKontakte.Activated = true;
                ucKontaktControl1.KontaktControlListView.Focus();
            }
            // The preset contact person follows the current selection and is cleared when there is
            // none.
            if (AusgewählterAnsprechpartner != null)
            {
                ucKontaktControl1.VoreingestellterAnsp = AusgewählterAnsprechpartner;
            }
            else
            {
                ucKontaktControl1.VoreingestellterAnsp = null;
            }
        }
        private void KontaktControlListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item's Tag holds the contact ID as an int, and a new Kontakt is built for the
            // current user on each change; with no selection or a null Tag, the field is cleared.
            if (ucKontaktControl1.KontaktControlListView.SelectedItems.Count != 0 && ucKontaktControl1.KontaktControlListView.SelectedItems[0].Tag != null)
            {
                kontakt = new Kontakt(User.Current, (int)ucKontaktControl1.KontaktControlListView.SelectedItems[0].Tag);
            }
            else
            {
                kontakt = null;
            }
        }
        private void lvAnsp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (AusgewählterAnsprechpartner != null)
            {
                // With no contact person selected, the appointments control keeps its previous ID.
                ucTermine.AnsprechpartnerID = AusgewählterAnsprechpartner.ID;
            }
        }
        private void lvKunden_GotFocus(object sender, EventArgs e)
        {
            if (!ucSuchPanel.KundenGroupBox.Activated)
            {
                ucSuchPanel.KundenGroupBox.Activated = true;
                ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                fgbKontakte.Activated = false;
            }
        }
        private void lvKunden_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change in the customer selection resets the ID to 0 until a contact person is
            // selected again.
            ucTermine.AnsprechpartnerID = 0;
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing is cancelled only when all three conditions hold: a contact person must be
            // picked, the result is OK, and none is selected.
            if (AnsprechpartnerBeiSucheAuswählen && DialogResult == DialogResult.OK && AusgewählterAnsprechpartner == null)
            {
                MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie einen Ansprechpartner aus."), Sprachtools.Translate("Kunden"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
            else
            {
                base.OnClosing(e);
                // The values are stored under the form's runtime type, so derived forms keep their
                // own settings.
                User.Current.SetBoolValue(GetType(), "cbKunden", ucSuchPanel.CBKunden);
                User.Current.SetBoolValue(GetType(), "cbArchiv", ucSuchPanel.ArchivEinbeziehen);
                User.Current.SetBoolValue(GetType(), "cbInteressent", ucSuchPanel.CBInteressenten);
            }
        }
        private void tabPageFaktura_Enter(object sender, EventArgs e)
        {
            AktRolle = Rolle.WaWi_Verkauf_Kunden_Faktura;
            tabPageFakturaSchreibgeschützt();
            // Write permission is checked against the role set just above; without it, the
            // quick-print control is protected, and nothing here unprotects it.
            if (!User.Current.RolePermission(AktRolle, RoleAccess.Write))
            {
                cobSchnelldruck.Protected = true;
            }
        }
        private void tabPageNichtFaktura_Enter(object sender, EventArgs e)
        {
            AktRolle = Rolle.WaWi_Verkauf_Kunden;
        }
        private void tcFormular_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // Leaving the marketing tab clears the contacts group's active state.
            if (tcFormular.SelectedTab != tabPageMarketing && fgbKontakte.Activated)
            {
                fgbKontakte.Activated = false;
            }
        }
        private void Verkaufsgebiete_GotFocus(object sender, EventArgs e)
        {
            if (kunde != null && editiermodus)
            {
                ucSuchPanel.KundenGroupBox.Activated = false;
                ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                fgbKontakte.Activated = false;
                // Each of these focus handlers switches off the groups before it and then marks
                // its own group as active.
                fgbKategorien.Activated = false;
                fgbVerkaufsgebiete.Activated = true;
            }
        }
        private void Verkaufsgebiete_LostFocus(object sender, EventArgs e)
        {
            if (kunde != null)
            {
                tsNeu.Enabled = true;
                fgbVerkaufsgebiete.Activated = false;
            }
        }
        private void Vertreter_GotFocus(object sender, EventArgs e)
        {
            if (kunde != null && editiermodus)
            {
                ucSuchPanel.KundenGroupBox.Activated = false;
                ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                fgbKontakte.Activated = false;
                fgbKategorien.Activated = false;
                fgbVerkaufsgebiete.Activated = false;
                fgbVertreter.Activated = true;
            }
        }
        private void Vertreter_LostFocus(object sender, EventArgs e)
        {
            if (kunde != null)
            {
                tsNeu.Enabled = true;
                fgbVertreter.Activated = false;
            }
        }
        private void zsKonditionen_SplitterMoving(object sender, SplitterEventArgs e)
        {
            // This keeps the splitter at least 20 pixels below the top of gbKundenSpezPreise; for
            // example, with Top at 100, a SplitY of 110 becomes 120.
            if (e.SplitY < gbKundenSpezPreise.Top + 20)
            {
                e.SplitY = gbKundenSpezPreise.Top + 20;
            }
        }
        protected override void Dispose(bool disposing)
        {
            // The designer components are disposed only on explicit disposal, not when called from
            // a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
