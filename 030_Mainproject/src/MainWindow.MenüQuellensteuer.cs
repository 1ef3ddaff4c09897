using System;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using CallaTia;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Fenvito
{
    /// <summary>
    /// Handlers of the withholding-tax (Quellensteuer) menu entries the designer wires and neither older half wrote,
    /// in the pattern of their neighbours (BeginAddChild/EndAddChild, a LicenseException swallowed).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Rechnungswesen > Auswertungen > Quellensteuer > QStmeldung GwSt: the monthly / 2-, 4-monthly / quarterly return of a place.
        /// </summary>
        private void miQStMeldungGwSt_Click(object sender, EventArgs e)
        {
            QStMeldungÖffnen(false);
        }

        /// <summary>
        /// Rechnungswesen > Auswertungen > Quellensteuer > QStmeldung GwSt Jährlich: the yearly return of a place.
        /// </summary>
        private void miQStMeldungGwStJährlich_Click(object sender, EventArgs e)
        {
            QStMeldungÖffnen(true);
        }

        private void QStMeldungÖffnen(bool Jährlich)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::PeriodenAbschluss.Quellensteuer.QStMeldungFormular)))
                    return;

                var form = new global::PeriodenAbschluss.Quellensteuer.QStMeldungFormular(user, Jährlich);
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

        /// <summary>
        /// Rechnungswesen > Einrichtung > Auswertungsaufbau > Quellensteuer > QSt Gewinn und MwSt.
        /// </summary>
        private void miQStAufbau_Click(object sender, EventArgs e)
        {
            QStAufbauÖffnen(false);
        }

        /// <summary>
        /// Rechnungswesen > Einrichtung > Auswertungsaufbau > Quellensteuer > QSt GwSt (per place).
        /// </summary>
        private void miQStGwStAufbau_Click(object sender, EventArgs e)
        {
            QStAufbauÖffnen(true);
        }

        private void QStAufbauÖffnen(bool GwSt)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::FiBuModul.AuswertungsAufbau.Quellensteuer.QStAufbauFormular)))
                    return;

                var form = new global::FiBuModul.AuswertungsAufbau.Quellensteuer.QStAufbauFormular(user, GwSt);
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
