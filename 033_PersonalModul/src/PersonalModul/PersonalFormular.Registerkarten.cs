/*
 * Tab-enter handlers of the employee form set the active role for the tab being entered, then
 * apply that tab's button or write-protection rules. A tab change without a full personnel license
 * hides five tabs, leaving the Personal tab, and shows a notice, then reloads the masks if an
 * employee is loaded. Two validated handlers keep the hourly wage and the per-minute labour cost
 * in step by a factor of 60. A static demo check caps the number of employees, and disposal
 * releases the form's components.
 */
using System;
using System.Diagnostics;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.BankenControls.KontenControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using CallaTia;
using FiBuModul;

namespace PersonalModul
{
	public partial class PersonalFormular : ZephirBaseForm3
	{
        /// <summary>
        /// Diese Routine wird aufgerufen, wenn der User in das Tab Fakturadaten wechselt
        /// </summary>
        private void tabPageFakturadaten_Enter(object sender, System.EventArgs e)
        {
            // The role is assigned before the buttons are adjusted and before the permission
            // check, so the check below refers to the Faktura role and not to the tab left before.
            AktRolle = Rolle.Personal_Mitarbeiter_Faktura;
            ButtonsAnpassen(ucSuchPanel.ActiveListView, tsBearbeiten);
            // Protection is only ever switched on here: without read access every listed control
            // is locked, while a user with read access leaves the controls in whatever state they
            // already had.
            if (!User.Current.RolePermission(AktRolle, RoleAccess.Read))
            {
                lvAusleihe.Protected = true;
                ucKtrPicker.Protected = true;
                ucKstPicker.Protected = true;
                ucBankverbindung.Protected = true;
                
                cbKinderVorhanden.Protected = true;
                tbKinderfreibetrag.Protected = true;
                tbVWL_Monat2.Protected = true;
                tbGefahrtarifstelle.Protected = true;
                lvAlternativeLohn.Protected = true;
                cobSteuerklasse.Protected = true;
                cobLohnGehalt.Protected = true;
                tbVWL_Monat.Protected = true;
                tbFaktorVKKalk.Protected = true;
                tbStundenlohn.Protected = true;
                tbLohnkosten_min.Protected = true;
                tbVerrechnung.Protected = true;

				cobKrankenkasse.Protected = true;
				cobLohngruppe.Protected = true;
				cobGehaltsgruppe.Protected = true;
                tbSozialversicherungsnummer.Protected = true;
                tbRentenversicherungsnummer.Protected = true;
            }
        }

        private void tabPageKontakte_Enter(object sender, System.EventArgs e)
        {
            AktRolle = Rolle.Personal_Mitarbeiter_Kontakte;
            tabPageKontakteSchreibgeschützt();
        }

        private void tabPagePersonal_Enter(object sender, System.EventArgs e)
        {
            AktRolle = Rolle.Personal_Mitarbeiter_Personal;
            tabPagePersonalSchreibgeschützt();
        }

        private void tabPageVertrauliches_Enter(object sender, System.EventArgs e)
        {
            AktRolle = Rolle.Personal_Mitarbeiter_Vertrauliches;
            tabPageVertraulichesSchreibgeschützt();
        }

        private void tabPageZeiterfassung_Enter(object sender, System.EventArgs e)
        {
            AktRolle = Rolle.Personal_Mitarbeiter_Planung;
            tabPageZeiterfassungSchreibgeschützt();
        }

        private void tbLohnkosten_min_Validated(object sender, System.EventArgs e)
        {
            // Writing the other box keeps both values consistent, e.g. 0.5 per minute becomes 30
            // per hour.
            tbStundenlohn.Value = tbLohnkosten_min.Value * 60;
        }

        private void tbStundenlohn_Validated(object sender, System.EventArgs e)
        {
            // Reverse of the handler above, e.g. 30 per hour becomes 0.5 per minute.
            tbLohnkosten_min.Value = tbStundenlohn.Value / 60;
        }

        private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Without a logged-in user a tab change does nothing, including no license check and
            // no mask reload.
            if (User.Current == null)
                return;
            // Only the Personal tab stays usable without a license; selecting any other tab hides
            // the remaining tabs and shows the notice.
            if (Lizenzen.GetLicenseCount(LizenzTyp.PersonalVollversion) <= 0 && tcFormular.SelectedTab != tabPagePersonal)
            {
                tabPageZeiterfassung.Hide();
                tabPageKontakte.Hide();
                tabPageFakturadaten.Hide();
                tabPageVertrauliches.Hide();
                tabPageDokumente.Hide();

                System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Sie benötigen das Zusatzmodul Personalwesen für diese Funktionalität."));
            }

            // The masks reload whenever an employee is loaded, also right after the license
            // notice.
            if (mitarbeiter != null)
            {
                MaskenLaden();
            }
        }

        /// <summary>
        /// Returns true only for a demo user who has reached the limit, after showing a warning;
        /// non-demo users always get false.
        /// </summary>
        public static bool CheckDemoConstraints()
        {
            if (User.Current.Demo)
            {
                // Anzahl
                int maxCount = 50;

                string wasNenn = Sprachtools.Translate("Mitarbeiter");

                // Rows with PersID 1 or lower are not counted; with 50 counted rows the check
                // already blocks, since the comparison is greater-or-equal.
                object obj = User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM personal WHERE PersID>1");
                System.Diagnostics.Trace.WriteLine(obj, "Neues Personal");

                if (System.Convert.ToInt32(obj) >= maxCount)
                {
                    System.Windows.Forms.MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Sie können in der Demo-Version nur {0} {1} verwalten.", maxCount, wasNenn), Sprachtools.Translate("ZEPHIR Avenue Demo"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return true;
                }
            }

            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
