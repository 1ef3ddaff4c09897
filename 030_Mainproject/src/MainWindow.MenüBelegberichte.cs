using System;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using CallaTia;
using WindowsControlLibrary.Globalization;

namespace Fenvito
{
    /// <summary>
    /// Handlers of the report, document automation, web shop and Kardex entries the designer wires and neither older
    /// half wrote, in the pattern of their neighbours (BeginAddChild/EndAddChild, a LicenseException swallowed).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Opens a document report (Bestellübersicht, Auftragsübersicht, offene Auftragspositionen, Lieferliste):
        /// the same form with the kind of report.
        /// </summary>
        private void BelegBerichtÖffnen(global::WaWi.Belege.Berichte.BelegBerichtArt art)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Belege.Berichte.BelegBerichtFormular)))
                    return;

                var form = new global::WaWi.Belege.Berichte.BelegBerichtFormular(user, art);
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
        /// Einkauf > Berichte > Bestellübersicht.
        /// </summary>
        private void miBestellübersicht_Click(object sender, EventArgs e)
        {
            BelegBerichtÖffnen(global::WaWi.Belege.Berichte.BelegBerichtArt.Bestellübersicht);
        }

        /// <summary>
        /// Verkauf > Berichte > Auftragsübersicht.
        /// </summary>
        private void miAuftragsübersicht_Click(object sender, EventArgs e)
        {
            BelegBerichtÖffnen(global::WaWi.Belege.Berichte.BelegBerichtArt.Auftragsübersicht);
        }

        /// <summary>
        /// Verkauf > Berichte > Offene Auftragspositionen.
        /// </summary>
        private void miAuftragBericht_Click(object sender, EventArgs e)
        {
            BelegBerichtÖffnen(global::WaWi.Belege.Berichte.BelegBerichtArt.OffeneAuftragspositionen);
        }

        /// <summary>
        /// Verkauf > Belegautomation > Lieferliste.
        /// </summary>
        private void miLieferliste_Click(object sender, EventArgs e)
        {
            BelegBerichtÖffnen(global::WaWi.Belege.Berichte.BelegBerichtArt.Lieferliste);
        }

        /// <summary>
        /// Verkauf > Belegautomation > Rechnungsautomation: collective invoices of the open delivery notes.
        /// </summary>
        private void miRechnungsautomation_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Belege.Belegautomation.RechnungsautomationFormular)))
                    return;

                var form = new global::WaWi.Belege.Belegautomation.RechnungsautomationFormular(user);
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
        /// Lager > Export für Webshop.
        /// </summary>
        private void miExportWebshop_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::Webshop.WebshopExportFormular)))
                    return;

                var form = new global::Webshop.WebshopExportFormular();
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
        /// Lager > Bestandsabgleich Kardex > Abgleich aktivieren: switches the automatic match of the Kardex set-up on
        /// (only with a Kardex licence, as the document and production code asks it).
        /// </summary>
        private void miKardexAbgleich_Click(object sender, EventArgs e)
        {
            try
            {
                if (!global::WaWi.ImportExport.Kardex.MsSQLEinrichtung.KardexMöglich)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Für die Kardex-Anbindung ist keine Lizenz vorhanden."), Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                global::WaWi.ImportExport.Kardex.KardexAbgleich.Aktivieren(user);
                MessageBox.Show(this, Sprachtools.Translate("Der automatische Kardex-Abgleich ist aktiviert."), Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }
    }
}
