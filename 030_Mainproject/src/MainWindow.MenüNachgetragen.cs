using System;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using CallaTia;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Fenvito
{
    /// <summary>
    /// Handlers of menu entries the designer wires and neither older half wrote, in the pattern of
    /// their neighbours (BeginAddChild/EndAddChild, a LicenseException swallowed).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Datei > Import > StreamDB: the titles, albums and artist roles of the streamdb database.
        /// </summary>
        private void miTitel_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::EDIFACT.StreamDB.TitleFormular)))
                    return;

                var form = new global::EDIFACT.StreamDB.TitleFormular(false);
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

        private void miAlbums_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::EDIFACT.StreamDB.DistributionAlbumFormular)))
                    return;

                var form = new global::EDIFACT.StreamDB.DistributionAlbumFormular(false);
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

        private void miRoles_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::EDIFACT.StreamDB.ArtistRoleFormular)))
                    return;

                var form = new global::EDIFACT.StreamDB.ArtistRoleFormular(false);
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
        /// Verkauf > Elektronische Rechnung: the export of all invoices of a period, as the sales documents' menu opens it.
        /// </summary>
        private void miElekRechnung_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Belege.Verkauf.ElektronischeRechnungExportForm)))
                    return;

                var form = new global::WaWi.Belege.Verkauf.ElektronischeRechnungExportForm(user, global::WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung());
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

        private void miAuschussgruende_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::PPS.Fertigungsaufträge.Auschussgruende.AGFormular)))
                    return;

                var form = new global::PPS.Fertigungsaufträge.Auschussgruende.AGFormular(user);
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
        /// Datei > Dienste > Laufende Transaktionen: the open InnoDB transactions with their users.
        /// </summary>
        private void miTransactions_Click(object sender, EventArgs e)
        {
            Create_TransaktionsLog();
        }

        private void miHandbuch_Click(object sender, EventArgs e)
        {
            try
            {
                WindowsControlLibrary.Globalization.HilfeToolkit.HilfeForm(this, WindowsControlLibrary.Base.Helper.HandBuchTyp.Haupthilfe, "");
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        private void miBugsUndAnregungen_Click(object sender, EventArgs e)
        {
            OnSendBugOrSuggestion();
        }

        /// <summary>
        /// Datei > Import > KHK Sage: the import of the KHK Sage documents into the client's database.
        /// </summary>
        private void miImportKHKSage_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::Import.KHK_Sage.KHKImportDialog)))
                    return;

                var form = new global::Import.KHK_Sage.KHKImportDialog(user.Datenbankverbindung);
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
        /// Datei > Import > Rotomat-Datenabgleich: stock and article match with the Rotomat store.
        /// </summary>
        private void miRotomat_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::Import.Module.RotomatImporter)))
                    return;

                var form = new global::Import.Module.RotomatImporter();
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
        /// Verkauf > Belegautomation > Kommissionierliste.
        /// </summary>
        private void miKommissionierliste_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Belege.Kommissionierlisten.KommissionierlisteFormular)))
                    return;

                var form = new global::WaWi.Belege.Kommissionierlisten.KommissionierlisteFormular();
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
        /// Lager > Gebindemanagement.
        /// </summary>
        private void miGebindemanagement_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Artikel.Gebindeverwaltung.GebindeManagementFormular)))
                    return;

                var form = new global::WaWi.Artikel.Gebindeverwaltung.GebindeManagementFormular(user);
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
        /// Lager > Bestandsabgleich Kardex > Einrichtung: the connection to the Kardex database.
        /// </summary>
        private void miKardexEinrichtung_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.ImportExport.Kardex.MsSQLEinrichtungsFormular)))
                    return;

                var form = new global::WaWi.ImportExport.Kardex.MsSQLEinrichtungsFormular(user);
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
        /// Lager > Handheld and Produktion > Terminal > Handheld: the scanner form, opened from the main menu.
        /// </summary>
        private void miHandheld_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::Terminal.InventurScannerForm)))
                    return;

                var form = new global::Terminal.InventurScannerForm(true, User.Screen_PrimaryScreen_Bounds.Width);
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
        /// Rechnungswesen > Auswertungen > Kapitalflussrechnung and Finanzlage: the balance start form in its modes.
        /// </summary>
        private void miKapitalflussrechnung_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::AuswertungModul.Bilanz.BilanzStartFormular)))
                    return;

                var form = new global::AuswertungModul.Bilanz.BilanzStartFormular(user, false, true);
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

        private void miFinanzlage_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::AuswertungModul.Bilanz.BilanzStartFormular)))
                    return;

                var form = new global::AuswertungModul.Bilanz.BilanzStartFormular(user, true, false);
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
        /// Rechnungswesen > Einrichtung > Quellensteuer: the withholding-tax keys and the withholding-tax setup.
        /// </summary>
        private void miQuellenSteuerschlüssel_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselDialog)))
                    return;

                var form = new global::FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselDialog(user);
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

        private void miQuellenSteuerEinrichtung_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerRestriktionDialog)))
                    return;

                var form = new global::FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerRestriktionDialog(user);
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
        /// Rechnungswesen > Einrichtung > Auswertungsaufbau > Umsatzsteuer > Umsatzsteuervoranmeldung.
        /// </summary>
        private void miUStVAAufbau_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::FiBuModul.AuswertungsAufbau.Umsatzsteuer.UStVAAufbauFormular)))
                    return;

                var form = new global::FiBuModul.AuswertungsAufbau.Umsatzsteuer.UStVAAufbauFormular(user, global::FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter());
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
        /// Produktion > Planungslisten > Agenda: the open operations of released production orders.
        /// </summary>
        private void miAgenda_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::Terminal.Steuerelemente.AgendaFormTerminal)))
                    return;

                var form = new global::Terminal.Steuerelemente.AgendaFormTerminal();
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
        /// Verkauf > Berichte > Auftragsliste: the order list, as the older menu opened it.
        /// </summary>
        private void miAuftragsliste_Click(object sender, EventArgs e)
        {
            miAuftragslisten_Click(sender, e);
        }

        /// <summary>
        /// Produktion > Ressourcen > Maschinen: the machines, as the older menu opened them.
        /// </summary>
        private void miMaschinen_Click(object sender, EventArgs e)
        {
            mIMaschinen_Click(sender, e);
        }

        /// <summary>
        /// Datei > Dienste > Korrektur neg. Lagerobjekte: nets the negative stock objects of all articles
        /// and tells how many were processed.
        /// </summary>
        private void miNegLEOKorrektur_Click(object sender, EventArgs e)
        {
            try
            {
                string ergebnis = global::WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt.Negativmengen_Collector(0);
                MessageBox.Show(this, ergebnis, Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Datei > Dienste > Standardlager-Korrektur: sets the default location of stock-managed articles.
        /// </summary>
        private void miStdLagerKorrektur_SK_Click(object sender, EventArgs e)
        {
            global::WaWi.Artikel.Artikelstamm.AlveRio_StdLager_Korrektur.Start(this);
        }

        /// <summary>
        /// Logistik > Routen: the routes of the log book (table fahrzeugroute), listed, entered and edited in the route dialog.
        /// </summary>
        private void miRouten_Click(object sender, EventArgs e)
        {
            if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::Logistik.Fahrtenbücher.RoutenFormular)))
                return;
            WindowsControlLibrary.Base.MdiHelper.EndAddChild(new global::Logistik.Fahrtenbücher.RoutenFormular());
        }
    }
}
