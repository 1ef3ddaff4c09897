using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlTypes;

using DatabaseLibrary.Base;

using WindowsControlLibrary.Benutzerverwaltung;

using Stammdaten;
using CallaTia;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;

using WindowsControlLibrary.SpecialControls;

namespace WaWiVerbuchen
{
    public partial class AuswertungsPeriodeFormular : FenvitoBaseForm
    {
        #region Komponenten Designer

        private System.ComponentModel.IContainer components = null;

        private AuswertungsPeriodeSuchPanel ucSuchPanel;
        private FenvitoTabControl tcPeriode;
        private TabPage tabPeriode;
        private GroupBox gbPeriode;

        private IntegerTextBox tbMonatVon;
        private FenvitoLabel laVon;
        private IntegerTextBox tbJahrVon;
        private FenvitoLabel laAuswertungBis;
        private IntegerTextBox tbMonatBis;
        private IntegerTextBox tbJahrBis;
        private FenvitoLabel laBezeichnung;
        private FenvitoTextBox tbBezeichnung;

        #endregion

        public AuswertungsPeriodeFormular(User user, bool suche)
            : base(user, LizenzTyp.Buchhaltung, "01")
        {
            //
            // Anwenderverwaltung
            //
            this.user = user;
            dbConn = user.Datenbankverbindung;
            this.suche = suche;

            //
            // Erforderlich für Windows Form Designer-Unterstützung
            //
            InitializeComponent();

            if (User.Current == null)
                return;

            //
            // Handler
            //
            ucSuchPanel.PeriodenListView.SelectedIndexChanged +=
                             PeriodenListView_SelectedIndexChanged;
            ucSuchPanel.PeriodenListView.ItemActivate += PeriodenListView_ItemActivate;


            //
            //Speziell für dieses Formular.
            //

            toolBar.Buttons.Remove(buKopieren);
            toolBar.Buttons.Remove(buLöschen);
            toolBar.Buttons.Remove(buDrucken);

            buKopieren.Visible = false;
            buDrucken.Visible = false;
            buLöschen.Visible = false;

            //
            //Zentrale Festlegung aller Grundeinstellungen
            //
            InitFenvitoBaseClass(
                ucSuchPanel,
                tcPeriode,
                suche);

            ChangedHandlerInstallieren(this);

            Editiermodus(false);

            ucSuchPanel.SucheBeginnen();

            //
            //Buttons angepasst setzen wegen unbedingter Zuweisung in der Basisklasse.
            //
            UpdateButtons();
        }

        //------------------------------------------------------------------

        #region Komponenten Designer generierte Initialisierung 

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //-----------------------------------------------------------------------

        /// <summary>
        /// Erforderliche Methode zur Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuswertungsPeriodeFormular));
            this.ucSuchPanel = new WaWiVerbuchen.AuswertungsPeriodeSuchPanel();
            this.tcPeriode = new WindowsControlLibrary.FenvitoTabControl();
            this.tabPeriode = new System.Windows.Forms.TabPage();
            this.gbPeriode = new System.Windows.Forms.GroupBox();
            this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
            this.laBezeichnung = new WindowsControlLibrary.FenvitoLabel();
            this.tbJahrBis = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.tbMonatBis = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.laAuswertungBis = new WindowsControlLibrary.FenvitoLabel();
            this.tbJahrVon = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.laVon = new WindowsControlLibrary.FenvitoLabel();
            this.tbMonatVon = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.tcPeriode.SuspendLayout();
            this.tabPeriode.SuspendLayout();
            this.gbPeriode.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(168, 344);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(591, 50);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(248, 344);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(88, 344);
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left));
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(272, 288);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 46;
            // 
            // tcPeriode
            // 
            this.tcPeriode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcPeriode.ControlGuid = new System.Guid("7c9151ec-84f6-4f46-8811-fdf0eb84027d");
            this.tcPeriode.Controls.Add(this.tabPeriode);
            this.tcPeriode.Location = new System.Drawing.Point(288, 50);
            this.tcPeriode.Name = "tcPeriode";
            this.tcPeriode.SelectedIndex = 0;
            this.tcPeriode.Size = new System.Drawing.Size(303, 324);
            this.tcPeriode.TabIndex = 47;
            // 
            // tabPeriode
            // 
            this.tabPeriode.Controls.Add(this.gbPeriode);
            this.tabPeriode.Location = new System.Drawing.Point(4, 24);
            this.tabPeriode.Name = "tabPeriode";
            this.tabPeriode.Size = new System.Drawing.Size(295, 296);
            this.tabPeriode.TabIndex = 0;
            this.tabPeriode.Text = "Periode";
            // 
            // gbPeriode
            // 
            this.gbPeriode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbPeriode.Controls.Add(this.tbBezeichnung);
            this.gbPeriode.Controls.Add(this.laBezeichnung);
            this.gbPeriode.Controls.Add(this.tbJahrBis);
            this.gbPeriode.Controls.Add(this.tbMonatBis);
            this.gbPeriode.Controls.Add(this.laAuswertungBis);
            this.gbPeriode.Controls.Add(this.tbJahrVon);
            this.gbPeriode.Controls.Add(this.laVon);
            this.gbPeriode.Controls.Add(this.tbMonatVon);
            this.gbPeriode.Location = new System.Drawing.Point(0, 0);
            this.gbPeriode.Name = "gbPeriode";
            this.gbPeriode.Size = new System.Drawing.Size(295, 292);
            this.gbPeriode.TabIndex = 0;
            this.gbPeriode.TabStop = false;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(94, 47);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(184, 21);
            this.tbBezeichnung.TabIndex = 11;
            // 
            // laBezeichnung
            // 
            this.laBezeichnung.Location = new System.Drawing.Point(8, 45);
            this.laBezeichnung.Name = "laBezeichnung";
            this.laBezeichnung.Size = new System.Drawing.Size(80, 23);
            this.laBezeichnung.TabIndex = 10;
            this.laBezeichnung.Text = "Bezeichnung";
            this.laBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJahrBis
            // 
            this.tbJahrBis.Location = new System.Drawing.Point(243, 20);
            this.tbJahrBis.MaxLength = 11;
            this.tbJahrBis.Name = "tbJahrBis";
            this.tbJahrBis.Size = new System.Drawing.Size(35, 21);
            this.tbJahrBis.TabIndex = 12;
            // 
            // tbMonatBis
            // 
            this.tbMonatBis.Location = new System.Drawing.Point(217, 20);
            this.tbMonatBis.MaxLength = 11;
            this.tbMonatBis.Name = "tbMonatBis";
            this.tbMonatBis.Size = new System.Drawing.Size(23, 21);
            this.tbMonatBis.TabIndex = 13;
            // 
            // laAuswertungBis
            // 
            this.laAuswertungBis.Location = new System.Drawing.Point(183, 20);
            this.laAuswertungBis.Name = "laAuswertungBis";
            this.laAuswertungBis.Size = new System.Drawing.Size(28, 23);
            this.laAuswertungBis.TabIndex = 7;
            this.laAuswertungBis.Text = "bis";
            this.laAuswertungBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJahrVon
            // 
            this.tbJahrVon.Location = new System.Drawing.Point(120, 20);
            this.tbJahrVon.MaxLength = 11;
            this.tbJahrVon.Name = "tbJahrVon";
            this.tbJahrVon.Size = new System.Drawing.Size(35, 21);
            this.tbJahrVon.TabIndex = 14;
            this.tbJahrVon.Tag = "";
            // 
            // laVon
            // 
            this.laVon.Location = new System.Drawing.Point(8, 20);
            this.laVon.Name = "laVon";
            this.laVon.Size = new System.Drawing.Size(32, 23);
            this.laVon.TabIndex = 5;
            this.laVon.Text = "von";
            this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMonatVon
            // 
            this.tbMonatVon.Location = new System.Drawing.Point(94, 20);
            this.tbMonatVon.MaxLength = 11;
            this.tbMonatVon.Name = "tbMonatVon";
            this.tbMonatVon.Size = new System.Drawing.Size(23, 21);
            this.tbMonatVon.TabIndex = 15;
            // 
            // AuswertungsPeriodeFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(591, 373);
            this.Controls.Add(this.tcPeriode);
            this.Controls.Add(this.ucSuchPanel);
            this.Name = "AuswertungsPeriodeFormular";
            this.Text = "Auswertungsperiode";
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.Controls.SetChildIndex(this.tcPeriode, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tcPeriode.ResumeLayout(false);
            this.tabPeriode.ResumeLayout(false);
            this.gbPeriode.ResumeLayout(false);
            this.gbPeriode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
