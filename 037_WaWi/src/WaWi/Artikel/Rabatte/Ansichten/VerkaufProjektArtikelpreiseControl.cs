/*
 * Shows the article prices and discounts of one project. Both Projekt and ProjektID end in the
 * Projekt setter, which loads the project's RabattCollection or clears the list, and each edit
 * opens a project price dialog with the current display filter.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ProjektModul;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;

namespace WaWi.Artikel.Rabatte.Ansichten
{    
    public partial class VerkaufProjektArtikelpreiseControl : RabatteControl, IProjektRabatteControl
    {
        private Projekt projekt;

        /// <summary>
        /// At design time, with no user, the project and delivery time columns stay visible; at run
        /// time both are hidden and marked in SpaltenGeschützt.
        /// </summary>
        public VerkaufProjektArtikelpreiseControl()
        {                        
            InitializeComponent();

            if (User.Current == null) return;

            lvStaffelpreise.HideColumn(chProjekt);
            lvStaffelpreise.SpaltenGeschützt[chProjekt.Index] = 1;

            lvStaffelpreise.HideColumn(chLieferzeit);
            lvStaffelpreise.SpaltenGeschützt[chLieferzeit.Index] = 1;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] // notwendig, da man im VS keine benutzerdefinierten Typen im INitializeComponent-Code anlegen kann
        public Projekt Projekt
        {
            get { return projekt; }
            // Every assignment reloads the discounts for the project, and null empties the list.
            set 
            {
                this.projekt = value;
                if (value != null)
                    this.Rabatte = RabattCollection.VerkaufProjektArtikelpreise(projekt);
                else
                    this.Rabatte = null;
            }
        }

        /// <summary>
        /// Integer view of Projekt: reading goes through GetNullSafeID. Writing a valid ID builds a
        /// new Projekt and so reloads the discounts, while an invalid ID clears both the project
        /// and the list.
        /// </summary>
        public int ProjektID
        {
            get { return this.Projekt.GetNullSafeID(); }
            set 
            {
                if (value.IsValidID())
                    this.Projekt = new Projekt(value);
                else
                    this.Projekt = null;
            }
        }

        protected override RabattDialogBase GetRabattDialog(Rabatt Rabatt)
        {
            return new VerkaufProjektArtikelpreiseDialog(Rabatt, this.AnzeigeFilter);
        }
    }
}
