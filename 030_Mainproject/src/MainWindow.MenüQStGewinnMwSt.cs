using System;
using System.Windows.Forms;
using CallaTia;
using WindowsControlLibrary.Globalization;

namespace Fenvito
{
    /// <summary>
    /// Handler of the withholding-tax return on profit and VAT the designer wires and neither older half wrote, in the
    /// pattern of its neighbours (BeginAddChild/EndAddChild, a LicenseException swallowed).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Rechnungswesen > Auswertungen > Quellensteuer > QStmeldung Gewinn und MwSt: the return of a booking period
        /// (032 UStVoranmeldung with the tax kind Quellensteuer, on the accounts of the Quellensteuer layout).
        /// </summary>
        private void miQStMeldung_Click(object sender, EventArgs e)
        {
            try
            {
                // The VAT pre-return is the same form: only the window of this title counts as open.
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::PeriodenAbschluss.UStVAFormular), true, Sprachtools.Translate("Quellensteuermeldung Gewinn und MwSt")))
                    return;

                var form = new global::PeriodenAbschluss.UStVAFormular(user, global::FiBuModul.Base.UStVoranmeldungSteuerart.Quellensteuer);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }
    }
}
