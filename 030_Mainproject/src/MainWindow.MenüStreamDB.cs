using System;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using CallaTia;
using WindowsControlLibrary.Globalization;

namespace Fenvito
{
    /// <summary>
    /// Handlers of the StreamDB entries the designer wires and neither older half wrote (artists, evaluation,
    /// import history), in the pattern of their neighbours (BeginAddChild/EndAddChild, a LicenseException swallowed).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Opens a StreamDB window (the forms open the streamdb database themselves).
        /// </summary>
        private void StreamDBÖffnen(Type typ, Func<Form> neu)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typ))
                    return;

                var form = neu();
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
        /// Datei > Import > StreamDB > Artists: the artists with address, bank account and shares.
        /// </summary>
        private void miArtists_Click(object sender, EventArgs e)
        {
            StreamDBÖffnen(typeof(global::EDIFACT.StreamDB.ArtistFormular), () => new global::EDIFACT.StreamDB.ArtistFormular(false));
        }

        /// <summary>
        /// Datei > Import > StreamDB > Auswertung: the artists' shares in the sales of a period.
        /// </summary>
        private void miStreamDBAuswertung_Click(object sender, EventArgs e)
        {
            StreamDBÖffnen(typeof(global::EDIFACT.StreamDB.StreamDBAuswertungFormular), () => new global::EDIFACT.StreamDB.StreamDBAuswertungFormular());
        }

        /// <summary>
        /// Datei > Import > StreamDB > Importhistorie: the imported distribution lists.
        /// </summary>
        private void miImportHistorie_Click(object sender, EventArgs e)
        {
            StreamDBÖffnen(typeof(global::EDIFACT.StreamDB.ImportHistorieFormular), () => new global::EDIFACT.StreamDB.ImportHistorieFormular());
        }
    }
}
