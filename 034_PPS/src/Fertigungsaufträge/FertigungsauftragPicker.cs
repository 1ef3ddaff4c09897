/*
 * A picker control for a single Fertigungsauftrag, showing its number and full number in two text
 * boxes. A selection comes either from the search dialog opened by Suchen or from
 * PickerValidating, which builds an order from the number typed into the code box. Both paths
 * assign through the Fertigungsauftrag property, which refreshes the text boxes and raises the
 * selection-changed notification.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;


namespace PPS.Fertigungsaufträge
{
    public class FertigungsauftragPicker : WindowsControlLibrary.Base.BasePicker
    {
        /// <summary>
        /// The current selection; it is written only through the Fertigungsauftrag property, which
        /// keeps the text boxes in step with it.
        /// </summary>
        Fertigungsauftrag aktAuftrag;
        /// <summary>
        /// Passed unchanged to the search form as its status filter.
        /// </summary>
        public int[] SuchStatus = null;

        public Fertigungsauftrag Fertigungsauftrag
        {
            get
            {
                return aktAuftrag;
            }
            set
            {
                aktAuftrag = value;
                if (aktAuftrag == null)
                {
                    tbCode.Text = "";
                    tbBezeichnung.Text = "";
                }
                else
                {
                    tbCode.Text = aktAuftrag.AuftragNummer.ToString();
                    tbBezeichnung.Text = aktAuftrag.VolleNummer;
                }
                // Raised on every assignment, including null and an unchanged value, so callers
                // check the current value before assigning when they want no notification.
                base.OnAuswahlGeändert();
            }
        }
        
        public FertigungsauftragPicker(): base (false)
        {
            InitializeComponent();
        }

        protected override bool Suchen()
        {
            using (FertigungsauftragFormular frm = new FertigungsauftragFormular(true, tbCode.Text, SuchStatus))
            {
                // Uses the application's main window as the dialog owner when the picker is not
                // placed on a form.
                if (frm.ShowDialog(this.FindForm() ?? WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow) == System.Windows.Forms.DialogResult.OK)
                {
                    Fertigungsauftrag = frm.GewählterAuftrag;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reports whether the code box has focus; tbNummer is consulted only when tbCode is null.
        /// </summary>
        public bool getFocus
        {
            get
            {
                if (tbCode != null)
                {
                    return tbCode.Focused;
                }
                else if  (tbNummer != null)
                    {
                        return tbNummer.Focused;
                    }
                 else 
                        return false;
            }
        }
        
        protected override void PickerValidating()
        {
            // Empty text means no order: the content change is signalled, and the selection is
            // cleared only if one exists, which avoids a redundant change notification.
            if (tbCode.Text == "")
            {
                base.OnContentChanged(this, null);

                if (Fertigungsauftrag != null)
                {
                    this.Fertigungsauftrag = null;
                }

                return;
            }

            try
            {
                int Nummer = int.Parse(tbCode.Text);
                // If the typed number matches the current selection, for example text "42" with
                // AuftragNummer 42, nothing is rebuilt and no notification fires.
                if(Fertigungsauftrag != null && Fertigungsauftrag.AuftragNummer == Nummer)
                {
                    return;
                }
               // A different number replaces the selection with an order built from that number,
               // and the setter announces the change.
               this.Fertigungsauftrag = new Fertigungsauftrag(int.Parse(tbCode.Text), false);

            }
            catch (Exception) 
            {
                // Non-numeric text such as "abc", or any exception while building the order,
                // clears the selection. If nothing was selected, the text is left as typed.
                if (Fertigungsauftrag != null)
                {
                    this.Fertigungsauftrag = null;
                }
            }
        }

        public int AuftragID
        {
            get 
            {
                // 0 stands for no selection.
                if (Fertigungsauftrag == null)
                {
                    return 0;
                }
                else
                {
                    return Fertigungsauftrag.ID;
                }
            }
        }


        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // FertigungsauftragPicker
            // 
            this.Name = "FertigungsauftragPicker";
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
        #endregion

    }
}
