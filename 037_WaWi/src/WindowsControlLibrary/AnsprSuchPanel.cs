/*
 * A user control that lists the contact persons of one business partner, with a search box and a
 * search-type combo box above the list. Callers set the partner through Firma or load a list
 * directly through Ansplisten. After that, each edit of the search text or change of the search
 * type reloads the list for the partner held in the firma field.
 */
using GeschäftspartnerModul;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using DatabaseLibrary;
using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;

namespace WindowsControlLibrary
{
    /// <summary>
    /// Such-Panel für Ansprechpartner.
    /// </summary>
    public class AnsprSuchPanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// These are the combo box entries; the constructor adds them in this order and preselects
        /// AlleFelder.
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string Nr = "Nr";
        private const string Firmname = "Firma";
        private const string Ort = "Ort";
        private const string PLZ = "PLZ";
        private const string Straße = "Straße";
        private const string Bundesland = "Bundesland";

        public DatabaseLibrary.DB_Connection dbConn;
        /// <summary>
        /// This is the partner the event handlers reload for. It stays null until the Firma setter
        /// runs, and Ansplisten does not assign it.
        /// </summary>
        GeschäftspartnerModul.Geschäftspartner firma;

        #region Properties
        public GeschäftspartnerModul.Geschäftspartner Firma
        {
            get
            {
                return firma;
            }
            set
            {
                firma = value;
            }
        }

        public ZephirListView AnsprechpartnerListView
        {
            get
            {
                return lvAnsp;
            }
        }
        #endregion Properties

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbSuche;
        private ZephirComboBox cobSuchArt;
        public ZephirTextBox tbSuche;
        private ZephirLabel laSuche;
        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        public FocusableGroupBox AnsprechpartnerGroupBox;
        private AnsprechpartnerListView lvAnsp;

        #region Konstruktor
        public AnsprSuchPanel()
        {
            InitializeComponent();
            #region Combobox befüllen
            // Without a current user the constructor returns here, so the combo box keeps no
            // entries and nothing is preselected.
            if (Benutzerverwaltung.User.Current == null)
                return;

            cobSuchArt.Items.Clear();
            cobSuchArt.Items.Add(AlleFelder);
            cobSuchArt.Items.Add(Nr);
            cobSuchArt.Items.Add(Firmname);
            cobSuchArt.Items.Add(Ort);
            cobSuchArt.Items.Add(PLZ);
            cobSuchArt.Items.Add(Straße);
            cobSuchArt.Items.Add(Bundesland);
            // The combo box is a DropDownList, so assigning Text selects the matching item and
            // raises SelectedIndexChanged; firma is still null then, so nothing loads.
            cobSuchArt.Text = AlleFelder;
            #endregion
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Loads the list for the passed partner without storing it, so later search events reload
        /// for whatever Firma holds.
        /// </summary>
        public void Ansplisten(GeschäftspartnerModul.Geschäftspartner firma, GeschäftspartnerModul.BelegArt beleg)
        {
            lvAnsp.AnsprechpartnerListeLaden(firma, -1, null);
        }
        #endregion

        #region Eventhandler
        private void tbSuche_TextChanged(object sender, System.EventArgs e)
        {
            // Reloads on every change of the search text; skipped while no partner is set.
            if (firma != null)
                lvAnsp.AnsprechpartnerListeLaden(firma, -1, null);
        }

        private void cobSuchArt_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {
            // A search-type change made before Firma is set leaves the list untouched.
            if (firma != null)
                lvAnsp.AnsprechpartnerListeLaden(firma, -1, null);
        }
        #endregion

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call and only when it is not
            // null.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Der Designer benötigt diese Methode. 
        /// Sie enthält den Code zur Darstellung des Controls
        /// </summary>
        private void InitializeComponent()
        {
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.AnsprechpartnerGroupBox = new FocusableGroupBox();
            this.lvAnsp = new AnsprechpartnerListView();

            this.gbSuche.SuspendLayout();
            this.AnsprechpartnerGroupBox.SuspendLayout();
            this.SuspendLayout();

            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Controls.Add(this.tbSearchResult);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(416, 72);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche:";
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.BackColor = System.Drawing.SystemColors.Window;
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.cobSuchArt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobSuchArt.Location = new System.Drawing.Point(288, 15);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.Size = new System.Drawing.Size(120, 23);
            this.cobSuchArt.TabIndex = 2;
            this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged_1);
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(104, 16);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(184, 21);
            this.tbSuche.TabIndex = 1;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // laSuche
            // 
            this.laSuche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.laSuche.Location = new System.Drawing.Point(8, 16);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(72, 23);
            this.laSuche.TabIndex = 0;
            this.laSuche.Text = "Suchbegriff:";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbSearchResult
            //
            this.tbSearchResult.Location = new System.Drawing.Point(8, 44);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(368, 16);
            this.tbSearchResult.TabIndex = 3;

            // 
            // AnsprechpartnerGroupBox
            // 
            this.AnsprechpartnerGroupBox.Controls.Add(this.lvAnsp);
            this.AnsprechpartnerGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AnsprechpartnerGroupBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.AnsprechpartnerGroupBox.ForeColor = System.Drawing.Color.Black;
            this.AnsprechpartnerGroupBox.Location = new System.Drawing.Point(0, 72);
            this.AnsprechpartnerGroupBox.Name = "AnsprechpartnerGroupBox";
            this.AnsprechpartnerGroupBox.Size = new System.Drawing.Size(416, 392);
            this.AnsprechpartnerGroupBox.TabIndex = 3;
            this.AnsprechpartnerGroupBox.TabStop = false;
            this.AnsprechpartnerGroupBox.Text = "Ansprechpartner";
            // 
            // lvAnsp
            // 
            this.lvAnsp.AllowColumnReorder = true;
            this.lvAnsp.ArchivierteAnzeigen = false;
            this.lvAnsp.BackColor = System.Drawing.SystemColors.Window;
            this.lvAnsp.BaseForm = null;
            this.lvAnsp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAnsp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAnsp.FullRowSelect = true;
            this.lvAnsp.GridLines = true;
            this.lvAnsp.HideSelection = false;
            this.lvAnsp.Location = new System.Drawing.Point(3, 17);
            this.lvAnsp.Name = "lvAnsp";
            this.lvAnsp.Protected = false;
            this.lvAnsp.Size = new System.Drawing.Size(410, 372);
            this.lvAnsp.TabIndex = 0;
            this.lvAnsp.UseCompatibleStateImageBehavior = false;
            this.lvAnsp.View = System.Windows.Forms.View.Details;

            this.Controls.Add(this.AnsprechpartnerGroupBox);
            this.Controls.Add(this.gbSuche);
            this.Name = "AnsprSuchPanel";
            this.Size = new System.Drawing.Size(416, 464);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.AnsprechpartnerGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
