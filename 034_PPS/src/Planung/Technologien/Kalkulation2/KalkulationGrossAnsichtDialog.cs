/*
 * Resizable dialog that lists a calculation's quantity scales at the top and shows the detailed
 * result for the selected scale below. The constructor builds the controls, hooks the list's
 * selection event, fills the list and selects its first row, which triggers the handler that loads
 * the lower control. The handler reads the KalkMengenStaffel from the first selected row's Tag and
 * reloads the detail only when its ID differs from the one shown. Only a close button remains
 * visible.
 */
using System;
using PPS.Planung.Technologien.Kalkulation;
using System.Windows.Forms;
using System.Data;
using WindowsControlLibrary.Globalization;
using System.Drawing;
using WindowsControlLibrary;
using PPS.Planung.Technologien.Kalkulation2.Controls;


namespace PPS.Planung.Technologien.Kalkulation2
{
    /// <summary>
    /// Großansich
    /// </summary>
    public class KalkulationGrossAnsichtDialog : FenvitoDialog
    {
        PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation = null;
        /// <summary>
        /// Holds the scale whose detail is currently shown; its ID is compared to skip needless
        /// reloads.
        /// </summary>
        KalkMengenStaffel kms = null;
        private System.ComponentModel.IContainer components;
        private PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationStaffelErgebnisControl ucKalkStaffelErgebnis;
        private WindowsControlLibrary.BaseControls.FenvitoSplitter fenvitoSplitter1;
        private System.Windows.Forms.GroupBox groupBox5;
        private PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationErgebnisControl ucKalkulationErgebnis;
        

        public KalkulationGrossAnsichtDialog( PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation, bool agHervorheben)
            : base()
        {
            
            this.kalkulation = kalkulation;
            InitializeComponent();
            // Set after InitializeComponent, because the lower control only exists from there on.
            ucKalkulationErgebnis.ArbeitsgängeInFettdruck = agHervorheben;
            FormBorderStyle = FormBorderStyle.Sizable;
            OkButton.Visible = false;
            this.AbbrechenButton.Text = Sprachtools.Translate("Schliessen");
            
            // The event is hooked before the first row is selected, so that selection already
            // fills the detail view.
            ucKalkStaffelErgebnis.ActiveListView.SelectedIndexChanged += new EventHandler(ActiveListView_SelectedIndexChanged);
            this.ucKalkStaffelErgebnis.ActiveListView.MultiSelect = true;
            
            // Without a calculation the list is not filled, and if it then has no rows both
            // controls are cleared.
            if(this.kalkulation != null)
                this.ucKalkStaffelErgebnis.Init(this.kalkulation);

            if (this.ucKalkStaffelErgebnis.ActiveListView.Items.Count > 0)
            {
                this.ucKalkStaffelErgebnis.Select();
                this.ucKalkStaffelErgebnis.Focus();
                // Selecting the first row raises SelectedIndexChanged, which loads that row's
                // detail.
                this.ucKalkStaffelErgebnis.ActiveListView.Items[0].Selected = true;
                
            }
            else
            {
                ucKalkStaffelErgebnis.Clear();
                this.ucKalkulationErgebnis.Clear();
            }


            
        }

        public bool AgHervorheben
        {
            get
            {
                return ucKalkulationErgebnis.ArbeitsgängeInFettdruck;
            }
        }

        private void ActiveListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With nothing selected, kms is reset, so selecting the same scale again reloads it.
            if (ucKalkStaffelErgebnis.ActiveListView.SelectedItems.Count == 0)
            {
                this.kms = null;
                this.ucKalkulationErgebnis.TreeListView.Empty();
                return;
            }

            // With multi-select on, only the first selected row decides the detail.
            KalkMengenStaffel newKms = (KalkMengenStaffel)this.ucKalkStaffelErgebnis.ActiveListView.SelectedItems[0].Tag;

            // Extending a selection whose first row is unchanged keeps the same ID, so no reload
            // happens.
            if (newKms != null && (this.kms == null || this.kms.ID != newKms.ID) )
            {
                this.kms = newKms;
                this.ucKalkulationErgebnis.Init(this.kms, this.kalkulation);
            }
        }

      

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only on an explicit Dispose, not from the finalizer
            // path.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.fenvitoSplitter1 = new WindowsControlLibrary.BaseControls.FenvitoSplitter();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.ucKalkulationErgebnis = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationErgebnisControl();
            this.ucKalkStaffelErgebnis = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationStaffelErgebnisControl();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // fenvitoSplitter1
            // 
            this.fenvitoSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fenvitoSplitter1.Location = new System.Drawing.Point(0, 159);
            this.fenvitoSplitter1.MinExtra = 50;
            this.fenvitoSplitter1.MinSize = 50;
            this.fenvitoSplitter1.Name = "fenvitoSplitter1";
            this.fenvitoSplitter1.Size = new System.Drawing.Size(944, 16);
            this.fenvitoSplitter1.TabIndex = 1002;
            this.fenvitoSplitter1.TabStop = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.ucKalkulationErgebnis);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox5.Location = new System.Drawing.Point(0, 175);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(944, 500);
            this.groupBox5.TabIndex = 1001;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Kalkulation";
            // 
            // ucKalkulationErgebnis
            // 
            this.ucKalkulationErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKalkulationErgebnis.Location = new System.Drawing.Point(3, 17);
            this.ucKalkulationErgebnis.Name = "ucKalkulationErgebnis";
            this.ucKalkulationErgebnis.Size = new System.Drawing.Size(938, 480);
            this.ucKalkulationErgebnis.TabIndex = 105;
            // 
            // ucKalkStaffelErgebnis
            // 
            this.ucKalkStaffelErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKalkStaffelErgebnis.Location = new System.Drawing.Point(0, 0);
            this.ucKalkStaffelErgebnis.Name = "ucKalkStaffelErgebnis";
            this.ucKalkStaffelErgebnis.Size = new System.Drawing.Size(944, 159);
            this.ucKalkStaffelErgebnis.TabIndex = 1003;
            // 
            // KalkulationGrossAnsichtDialog
            // 
            this.ClientSize = new System.Drawing.Size(944, 715);
            this.Controls.Add(this.ucKalkStaffelErgebnis);
            this.Controls.Add(this.fenvitoSplitter1);
            this.Controls.Add(this.groupBox5);
            this.Name = "KalkulationGrossAnsichtDialog";
            this.Text = "Kalkulation - Großansicht";
            this.Controls.SetChildIndex(this.groupBox5, 0);
            this.Controls.SetChildIndex(this.fenvitoSplitter1, 0);
            this.Controls.SetChildIndex(this.ucKalkStaffelErgebnis, 0);
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    
    }
}
