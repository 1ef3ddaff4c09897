using WindowsControlLibrary.Base;
using WindowsControlLibrary;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace BelegeModul 
{
    using WindowsControlLibrary.ZephirEinrichtung.ImportExport;
    using System.Collections.Generic;

    /// <summary>
    /// Dialog zur Auswahl des Exportpfads beim Exportieren von Belegen.
    /// </summary>
    public partial class BelegExportDialog : ZephirDialog 
    {
        /// <summary>
        /// Konstruktor.
        /// </summary>
        public BelegExportDialog(List<ImportExportPfad> exportPfade)
        {
            InitializeComponent();

            // Without a current user the list stays empty, so ExportPfad returns null.
            if (Benutzerverwaltung.User.Current == null) return;
            cobExportPfade.Items.Clear();
            // Only ImportExportPfad items are added, which keeps the cast in ExportPfad valid.
            cobExportPfade.Items.AddRange(exportPfade.ToArray());

        }

        /// <summary>
        /// Ist true, wenn der vordefinierte Exportpfad genutzt werden soll.
        /// </summary>
        public bool BenutzeExportPfad
        {
            get { return this.cbBenutzeExportPfad.Checked; }
        }

        /// <summary>
        /// Der zu benutzende ImportExportPfad.
        /// </summary>
        public ImportExportPfad ExportPfad
        {
            // Null when the user has selected no entry.
            get { return (ImportExportPfad)this.cobExportPfade.SelectedItem; }
        }
    }
}
