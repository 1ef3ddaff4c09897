using System;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;

namespace Fenvito
{
    /// <summary>
    /// Handlers of menu entries the designer wires whose screen no file of the project holds (no class does
    /// their job, README "Start"): each says that the entry is not part of this program, and opens nothing.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Tells the user that the clicked menu entry has no screen in this program.
        /// </summary>
        private void KeineMaske(object sender)
        {
            MenuItem eintrag = sender as MenuItem;
            string text = eintrag != null ? eintrag.Text.Replace("&", "") : "";
            ZephirEvents.Notification(Sprachtools.Translate("Der Menüpunkt \"{0}\" ist in diesem Programm nicht enthalten.", text));
        }

        /// <summary>
        /// Datei > Profile verwalten.
        /// </summary>
        private void miProfile_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Datei > Import > StreamDB > Artists.
        /// </summary>
        private void miArtists_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Datei > Import > StreamDB > Auswertung.
        /// </summary>
        private void miStreamDBAuswertung_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Datei > Import > StreamDB > Importhistorie.
        /// </summary>
        private void miImportHistorie_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Datei > Dienste > Customizing > OP-Mahnung-Korrektur.
        /// </summary>
        private void miOpMahnungKorrektur_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Datei > Dienste > Belegsperren freigeben.
        /// </summary>
        private void miBelegSperrenFreigeben_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Datei > Dienste > Analyse für Administratoren.
        /// </summary>
        private void miAdminAnalyse_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Datei > Dienste > Performance-Anzeige.
        /// </summary>
        private void miPerformance_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Datei > Dienste > Sach- und Personenkonten validieren.
        /// </summary>
        private void miSachkontenAktualisieren_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Datei > Dienste > Sachkontenrahmen aktualisieren (SKRAktualisierungFormular is only named).
        /// </summary>
        private void miSKRaktualsieren_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Datei > Dienste > DATEV Korrektur.
        /// </summary>
        private void miDatevKorrektur_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Einkauf > Berichte > Bestellübersicht.
        /// </summary>
        private void miBestellübersicht_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Verkauf > Belegautomation > Rechnungsautomation.
        /// </summary>
        private void miRechnungsautomation_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Verkauf > Belegautomation > Lieferliste.
        /// </summary>
        private void miLieferliste_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Verkauf > Berichte > Auftragsübersicht.
        /// </summary>
        private void miAuftragsübersicht_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Verkauf > Berichte > Offene Auftragspositionen.
        /// </summary>
        private void miAuftragBericht_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Lager > Export für Webshop.
        /// </summary>
        private void miExportWebshop_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Lager > Bestandsabgleich Kardex > Initialabgleich.
        /// </summary>
        private void miInitialabgleich_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Lager > Bestandsabgleich Kardex > Abgleich aktivieren.
        /// </summary>
        private void miKardexAbgleich_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Lager > Bestandsabgleich Kardex > PPS-Auftragskorrektur Kardex.
        /// </summary>
        private void miKardexPPSKorrektur_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Rechnungswesen > Auswertungen > Quellensteuer > QStmeldung Gewinn und MwSt (only the data classes QStMeldung, QStPosition stand).
        /// </summary>
        private void miQStMeldung_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Rechnungswesen > Auswertungen > Quellensteuer > QStmeldung GwSt.
        /// </summary>
        private void miQStMeldungGwSt_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Rechnungswesen > Auswertungen > Quellensteuer > QStmeldung GwSt Jährlich.
        /// </summary>
        private void miQStMeldungGwStJährlich_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Rechnungswesen > Auswertungen > Erläuterungen zum Unternehmensabschluss.
        /// </summary>
        private void miUnternehmensabschluss_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Rechnungswesen > Einrichtung > Auswertungsaufbau > Quellensteuer > QSt Gewinn und MwSt.
        /// </summary>
        private void miQStAufbau_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Rechnungswesen > Einrichtung > Auswertungsaufbau > Quellensteuer > QSt GwSt.
        /// </summary>
        private void miQStGwStAufbau_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }

        /// <summary>
        /// Produktion > Terminal > DET-4000.
        /// </summary>
        private void miDET4000_Click(object sender, EventArgs e)
        {
            KeineMaske(sender);
        }
    }
}
