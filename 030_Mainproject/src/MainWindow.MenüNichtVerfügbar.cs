using System;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace Fenvito
{
    /// <summary>
    /// Handlers the designer wires and neither half wrote, for entries whose screen no class of the project holds
    /// (README, "Start"): Analyse für Administratoren (disabled by the designer), Kardex Initialabgleich and
    /// PPS-Auftragskorrektur (their partner, the Kardex database, stands nowhere), Erläuterungen zum Unternehmensabschluss and Produktion > Terminal > DET-4000. They tell so and open nothing;
    /// the Kardex entries first ask for the Kardex licence, as Abgleich aktivieren does. Sachkontenrahmen aktualisieren
    /// opens the chart update written in lib.
    /// </summary>
    public partial class MainWindow
    {
        private void NichtVerfügbar(MenuItem eintrag)
        {
            MessageBox.Show(this, Sprachtools.Translate("Die Funktion '{0}' ist in dieser Installation nicht verfügbar.", Sprachtools.Translate(eintrag.Text)),
                Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void KardexNichtVerfügbar(MenuItem eintrag)
        {
            if (!global::WaWi.ImportExport.Kardex.MsSQLEinrichtung.KardexMöglich)
            {
                MessageBox.Show(this, Sprachtools.Translate("Für die Kardex-Anbindung ist keine Lizenz vorhanden."), Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            NichtVerfügbar(eintrag);
        }

        private void miAdminAnalyse_Click(object sender, EventArgs e)
        {
            NichtVerfügbar(miAdminAnalyse);
        }

        /// <summary>
        /// Datei > Dienste > Sachkontenrahmen aktualisieren: the chart update (FiBuModul.Sachkonto.SKRAktualisierungFormular).
        /// </summary>
        private void miSKRaktualsieren_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::FiBuModul.Sachkonto.SKRAktualisierungFormular)))
                    return;

                var form = new global::FiBuModul.Sachkonto.SKRAktualisierungFormular(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is CallaTia.LicenseException)
                    return;
                throw;
            }
        }

        private void miInitialabgleich_Click(object sender, EventArgs e)
        {
            KardexNichtVerfügbar(miInitialabgleich);
        }

        private void miKardexPPSKorrektur_Click(object sender, EventArgs e)
        {
            KardexNichtVerfügbar(miKardexPPSKorrektur);
        }

        private void miUnternehmensabschluss_Click(object sender, EventArgs e)
        {
            NichtVerfügbar(miUnternehmensabschluss);
        }

        private void miDET4000_Click(object sender, EventArgs e)
        {
            NichtVerfügbar(miDET4000);
        }
    }
}
