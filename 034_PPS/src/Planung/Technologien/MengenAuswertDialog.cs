/*
 * Shows four quantity evaluations of one Fertigungsauftrag, each in its own tab backed by a
 * MengenAuswertControl; the controls differ only in the MengenAuswertArt they are given. The tabs
 * load lazily: the SelectedIndexChanged handler fills the selected tab's control the first time it
 * is shown and marks it loaded. The constructor that takes an order stores it, builds the caption
 * and reduces the buttons to a single close button. It then wires the handler and calls it once,
 * so the initially selected tab is filled at once.
 */
using System;
using PPS.Fertigungsaufträge;
using PPS.Enumerations;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using System.ComponentModel;

namespace PPS.Planung.Technologien
{
    public class MengenAuswertDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        #region Defines
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcMengen;
        private System.Windows.Forms.TabPage tabStrukturstückliste;
        private System.Windows.Forms.TabPage tabMengenstückliste;
        private System.Windows.Forms.TabPage tabLagerübersicht;
        private System.Windows.Forms.TabPage tabLagerstrukturübersicht;
        private MengenAuswertControl ucStrukturstückliste;
        private MengenAuswertControl ucMengenstückliste;
        private MengenAuswertControl ucLagerübersicht;
        private MengenAuswertControl ucLagerstrukturübersicht;

        /// <summary>
        /// Each flag is set once per tab and never reset, so returning to a tab shows what was
        /// loaded on its first visit instead of reloading.
        /// </summary>
        bool geladenStrukturstückliste = false;
        bool geladenMengenstückliste = false;
        bool geladenLagerübersicht = false;
        bool geladenLagerstrukturübersicht = false;

        private Fertigungsauftrag auftrag;
        #endregion

        #region Dispose
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MengenAuswertDialog));
            this.tcMengen = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabStrukturstückliste = new System.Windows.Forms.TabPage();
            this.ucStrukturstückliste = new PPS.Planung.Technologien.MengenAuswertControl();
            this.tabMengenstückliste = new System.Windows.Forms.TabPage();
            this.ucMengenstückliste = new PPS.Planung.Technologien.MengenAuswertControl();
            this.tabLagerübersicht = new System.Windows.Forms.TabPage();
            this.ucLagerübersicht = new PPS.Planung.Technologien.MengenAuswertControl();
            this.tabLagerstrukturübersicht = new System.Windows.Forms.TabPage();
            this.ucLagerstrukturübersicht = new PPS.Planung.Technologien.MengenAuswertControl();
            this.tcMengen.SuspendLayout();
            this.tabStrukturstückliste.SuspendLayout();
            this.tabMengenstückliste.SuspendLayout();
            this.tabLagerübersicht.SuspendLayout();
            this.tabLagerstrukturübersicht.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcMengen
            // 
            this.tcMengen.ControlGuid = new System.Guid("53b57418-5692-4080-8eb1-20e3907ae8ee");
            this.tcMengen.Controls.Add(this.tabStrukturstückliste);
            this.tcMengen.Controls.Add(this.tabMengenstückliste);
            this.tcMengen.Controls.Add(this.tabLagerübersicht);
            this.tcMengen.Controls.Add(this.tabLagerstrukturübersicht);
            this.tcMengen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMengen.Location = new System.Drawing.Point(0, 0);
            this.tcMengen.Name = "tcMengen";
            this.tcMengen.SelectedIndex = 0;
            this.tcMengen.Size = new System.Drawing.Size(748, 401);
            this.tcMengen.TabIndex = 1001;
            // 
            // tabStrukturstückliste
            // 
            this.tabStrukturstückliste.Controls.Add(this.ucStrukturstückliste);
            this.tabStrukturstückliste.Location = new System.Drawing.Point(4, 24);
            this.tabStrukturstückliste.Name = "tabStrukturstückliste";
            this.tabStrukturstückliste.Padding = new System.Windows.Forms.Padding(3);
            this.tabStrukturstückliste.Size = new System.Drawing.Size(740, 373);
            this.tabStrukturstückliste.TabIndex = 0;
            this.tabStrukturstückliste.Text = "Strukturstückliste";
            // 
            // ucStrukturstückliste
            // 
            this.ucStrukturstückliste.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucStrukturstückliste.Location = new System.Drawing.Point(3, 3);
            this.ucStrukturstückliste.Name = "ucStrukturstückliste";
            this.ucStrukturstückliste.Protected = false;
            this.ucStrukturstückliste.Size = new System.Drawing.Size(734, 367);
            this.ucStrukturstückliste.TabIndex = 0;
            // 
            // tabMengenstückliste
            // 
            this.tabMengenstückliste.Controls.Add(this.ucMengenstückliste);
            this.tabMengenstückliste.Location = new System.Drawing.Point(4, 24);
            this.tabMengenstückliste.Name = "tabMengenstückliste";
            this.tabMengenstückliste.Padding = new System.Windows.Forms.Padding(3);
            this.tabMengenstückliste.Size = new System.Drawing.Size(740, 373);
            this.tabMengenstückliste.TabIndex = 1;
            this.tabMengenstückliste.Text = "Mengenstückliste";
            // 
            // ucMengenstückliste
            // 
            this.ucMengenstückliste.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucMengenstückliste.Location = new System.Drawing.Point(3, 3);
            this.ucMengenstückliste.Name = "ucMengenstückliste";
            this.ucMengenstückliste.Protected = false;
            this.ucMengenstückliste.Size = new System.Drawing.Size(734, 367);
            this.ucMengenstückliste.TabIndex = 0;
            // 
            // tabLagerübersicht
            // 
            this.tabLagerübersicht.Controls.Add(this.ucLagerübersicht);
            this.tabLagerübersicht.Location = new System.Drawing.Point(4, 24);
            this.tabLagerübersicht.Name = "tabLagerübersicht";
            this.tabLagerübersicht.Padding = new System.Windows.Forms.Padding(3);
            this.tabLagerübersicht.Size = new System.Drawing.Size(740, 373);
            this.tabLagerübersicht.TabIndex = 2;
            this.tabLagerübersicht.Text = "Lagerübersicht";
            // 
            // ucLagerübersicht
            // 
            this.ucLagerübersicht.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucLagerübersicht.Location = new System.Drawing.Point(3, 3);
            this.ucLagerübersicht.Name = "ucLagerübersicht";
            this.ucLagerübersicht.Protected = false;
            this.ucLagerübersicht.Size = new System.Drawing.Size(734, 367);
            this.ucLagerübersicht.TabIndex = 0;
            // 
            // tabLagerstrukturübersicht
            // 
            this.tabLagerstrukturübersicht.Controls.Add(this.ucLagerstrukturübersicht);
            this.tabLagerstrukturübersicht.Location = new System.Drawing.Point(4, 24);
            this.tabLagerstrukturübersicht.Name = "tabLagerstrukturübersicht";
            this.tabLagerstrukturübersicht.Padding = new System.Windows.Forms.Padding(3);
            this.tabLagerstrukturübersicht.Size = new System.Drawing.Size(740, 373);
            this.tabLagerstrukturübersicht.TabIndex = 3;
            this.tabLagerstrukturübersicht.Text = "Lagerstrukturübersicht";
            // 
            // ucLagerstrukturübersicht
            // 
            this.ucLagerstrukturübersicht.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucLagerstrukturübersicht.Location = new System.Drawing.Point(3, 3);
            this.ucLagerstrukturübersicht.Name = "ucLagerstrukturübersicht";
            this.ucLagerstrukturübersicht.Protected = false;
            this.ucLagerstrukturübersicht.Size = new System.Drawing.Size(734, 367);
            this.ucLagerstrukturübersicht.TabIndex = 0;
            // 
            // MengenAuswertDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(748, 441);
            this.Controls.Add(this.tcMengen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(1492, 1150);
            this.MinimumSize = new System.Drawing.Size(559, 219);
            this.Name = "MengenAuswertDialog";
            this.Text = "Materialübersicht";
            this.Controls.SetChildIndex(this.tcMengen, 0);
            this.tcMengen.ResumeLayout(false);
            this.tabStrukturstückliste.ResumeLayout(false);
            this.tabMengenstückliste.ResumeLayout(false);
            this.tabLagerübersicht.ResumeLayout(false);
            this.tabLagerstrukturübersicht.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void tcMengen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // At most one control is filled per call; each branch returns right after loading.
            if (tcMengen.SelectedTab == tabStrukturstückliste && !geladenStrukturstückliste)
            {
                geladenStrukturstückliste = true;
                ucStrukturstückliste.FertigungsauftragAnzeigen(this.auftrag, MengenAuswertArt.StrukturStückliste);

                return;
            }
            if (tcMengen.SelectedTab == tabMengenstückliste && !geladenMengenstückliste)
            {
                geladenMengenstückliste = true;
                ucMengenstückliste.FertigungsauftragAnzeigen(this.auftrag, MengenAuswertArt.MengenStückliste);

                return;
            }
            if (tcMengen.SelectedTab == tabLagerübersicht && !geladenLagerübersicht)
            {
                geladenLagerübersicht = true;
                ucLagerübersicht.FertigungsauftragAnzeigen(this.auftrag,MengenAuswertArt.LagerÜbersicht);

                return;
            }
            if (tcMengen.SelectedTab == tabLagerstrukturübersicht && !geladenLagerstrukturübersicht)
            {
                geladenLagerstrukturübersicht = true;
                ucLagerstrukturübersicht.FertigungsauftragAnzeigen(this.auftrag,MengenAuswertArt.LagerStrukturÜbersicht);

                return;
            }
        }

        public MengenAuswertDialog(Fertigungsauftrag auftrag)
        {
            InitializeComponent();

            this.auftrag=auftrag;

            // auftrag is dereferenced here, so a null order throws before the handler is wired.
            this.Text = Sprachtools.Translate("Materialübersicht") + " " + auftrag.VolleNummer + " (" + auftrag.Status.Bezeichnung_Translate + ")";
            this.OkButton.Visible=false;
            this.AbbrechenButton.Text=Sprachtools.Translate("Schließen");

            tcMengen.SelectedIndexChanged+=new EventHandler(tcMengen_SelectedIndexChanged);
            // Needed because the designer sets SelectedIndex to 0 before the handler exists; the
            // handler ignores sender and e, so nulls are fine.
            tcMengen_SelectedIndexChanged(null,null);
        }

        /// <summary>
        /// Builds only the layout: no order is stored and no handler is wired, so no tab is ever
        /// filled.
        /// </summary>
        public MengenAuswertDialog()
        {
            InitializeComponent();
        }
    }
}
