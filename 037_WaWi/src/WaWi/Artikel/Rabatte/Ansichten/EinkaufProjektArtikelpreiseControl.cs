/*
 * A list control for the purchase prices and discounts tied to one project; it implements
 * IProjektRabatteControl. Projekt loads the project's RabattCollection into Rabatte, or clears it
 * for null. ProjektID builds a Projekt from an ID and goes through that same setter.
 * GetRabattDialog makes entries open in EinkaufProjektArtikelpreiseDialog. The project column is
 * hidden and flagged with 1 in SpaltenGeschützt.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using ProjektModul;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;


namespace WaWi.Artikel.Rabatte.Ansichten
{
    public class EinkaufProjektArtikelpreiseControl : RabatteControl, IProjektRabatteControl
    {
        private Projekt projekt;
        private System.ComponentModel.IContainer components = null;

        public EinkaufProjektArtikelpreiseControl()
        {
            InitializeComponent();
            if (User.Current == null) return;            
            lvStaffelpreise.HideColumn(chProjekt);
            lvStaffelpreise.SpaltenGeschützt[chProjekt.Index] = 1;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Projekt Projekt
        {
            get { return projekt; }
            set
            {
                // The field is stored before loading, so Projekt and ProjektID read back the new
                // value even when it is null.
                projekt = value;
                if (value != null)
                    Rabatte = RabattCollection.EinkaufProjektArtikelpreise(projekt);
                else
                    Rabatte = null;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ProjektID
        {
            get { return projekt.GetNullSafeID(); }
            set
            {
                // Only IDs that DatensatzToolkit.IsValidID accepts create a Projekt; any other
                // value clears the project and, with it, Rabatte. Each valid assignment constructs
                // a fresh Projekt instance and reloads, even for the ID already shown.
                if (DatensatzToolkit.IsValidID(value))
                    Projekt = new Projekt(value);
                else
                    Projekt = null;
            }
        }

        /// <summary>
        /// The control's current AnzeigeFilter is passed on to every dialog it opens.
        /// </summary>
        protected override RabattDialogBase GetRabattDialog(Rabatt Rabatt)
        {
            return new EinkaufProjektArtikelpreiseDialog(Rabatt, AnzeigeFilter);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // lvStaffelpreise
            // 
            this.lvStaffelpreise.Size = new System.Drawing.Size(560, 184);
            // 
            // EinkaufProjektArtikelpreiseControl
            // 
            this.Name = "EinkaufProjektArtikelpreiseControl";
            this.Size = new System.Drawing.Size(560, 184);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
