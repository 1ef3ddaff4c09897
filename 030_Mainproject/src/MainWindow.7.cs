using System;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using CallaTia;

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

                var form = new global::EDIFACT.StreamDB.TitleFormular();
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

                var form = new global::EDIFACT.StreamDB.DistributionAlbumFormular();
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

                var form = new global::EDIFACT.StreamDB.ArtistRoleFormular();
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
    }
}
