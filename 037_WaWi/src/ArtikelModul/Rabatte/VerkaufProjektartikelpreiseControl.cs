/*
 * Shows the sales prices that apply to one project, on top of the shared discount list control.
 * Setting Projekt, directly or through ProjektID, loads that project's price entries into the
 * inherited Rabatte list, and setting it to null empties the list. To edit an entry, the base
 * control calls GetRabattDialog, which opens the project-price dialog with the current display
 * filter.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using CrystalDecisions.CrystalReports;
using CrystalDecisions.Shared;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using License;
using ArtikelModul;
using ProjektModul;
using ProjektModul.Betriebskalender;
using LagerVerwaltung;
using Settings;
using Settings.HilfeAttribute;
using System.ComponentModel;

namespace ArtikelModul.Rabatte
{
	/// <summary>
	/// Bedienelement für das Anzeigen von Projekt-Preisen
	/// </summary>
	public class VerkaufProjektArtikelpreiseControl : RabatteControl, WindowsControlLibrary.Interfaces.IProjektRabatteControl
	{
        private Projekt projekt;


        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Erstellt eine neue Instanz einer Preisliste
        /// </summary>
        public VerkaufProjektArtikelpreiseControl()
        {
            InitializeComponent();

            // Besondere Spalten entfernen
            lvStaffelpreise.Columns.Remove(chProjekt);
            // The inherited list view loses its project and delivery-time columns, and this
            // happens only after InitializeComponent has run.
            lvStaffelpreise.Columns.Remove(chLieferzeit);
        }

        protected override RabattDialogBase GetRabattDialog(Rabatt rabatt)
        {
            // The dialog gets the control's AnzeigeFilter, so it edits under the same filter the
            // list currently shows.
            return new VerkaufProjektArtikelpreiseDialog(rabatt, this.AnzeigeFilter);
        }

        /// <summary>
        /// ID des Projekts
        /// </summary>
		public int ProjektID
		{
			get { return DatensatzToolkit.GetNullSafeID(Projekt); }
			// An ID that IsValidID rejects clears the project. A valid ID builds a new Projekt,
			// and the Projekt setter then reloads the prices.
			set { if(DatensatzToolkit.IsValidID(value)) Projekt = new Projekt(value); else Projekt = null; }
		}

        /// <summary>
        /// Gibt das Projekt zurück oder legt es fest
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Projekt Projekt
        {
            get { return projekt; }
            set
            {
                // The field is set before the load call. Each assignment, even of the same
                // project, rebuilds Rabatte.
                projekt = value;
                if (value != null)
                {
                    Rabatte = RabattCollection.VerkaufProjektArtikelpreise(projekt);
                }
                else
                {
                    Rabatte = null;
                }
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Vom Komponenten-Designer generierter Code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // lvStaffelpreise
            // 
            this.lvStaffelpreise.Size = new System.Drawing.Size(560, 184);
            // 
            // VerkaufProjektArtikelpreiseControl
            // 
            this.Name = "VerkaufProjektArtikelpreiseControl";
            this.Size = new System.Drawing.Size(560, 184);
            this.ResumeLayout(false);

        }
        #endregion
	}
}
