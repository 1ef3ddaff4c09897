/*
 * A user control that stacks a search box (field chooser, search text, result label) above a list
 * of contacts for one business partner. The owner assigns dbConn and Firma and calls Ansplisten to
 * fill the list. Editing the search text or choosing another field reloads the list through the
 * same AnsprechpartnerListeLaden call with the stored partner. The firma field is the only state
 * the handlers share, and the list stays unloaded by them while it is null.
 */
using System;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;


namespace WaWi.Geschäftspartner.Ansprechpartner
{
    /// <summary>
    /// Suchpanel für Ansprechpartner
    /// </summary>
    public class AnsprSuchPanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Must be set by the owner before the panel is used; the panel does not open a connection
        /// itself.
        /// </summary>
        public DB_Connection dbConn;
        /// <summary>
        /// Backing field for Firma. It is null until the owner assigns it, and both event handlers
        /// test it before touching the list.
        /// </summary>
        private Geschäftspartner firma;

        /// <summary>
        /// These captions are translated once per instance at field initialization, before the
        /// constructor body runs. The same strings become the combo items, and the constructor
        /// selects the default by assigning AlleFelder to Text, so a caption and its item must stay
        /// the same string.
        /// </summary>
        private string AlleFelder = Sprachtools.Translate("Alle Felder");
        private string Nr = Sprachtools.Translate("Nr");        
        private string Firmname = Sprachtools.Translate("Firma");
        private string Ort = Sprachtools.Translate("Ort");
        private string PLZ = Sprachtools.Translate("PLZ");
        private string Straße = Sprachtools.Translate("Straße");        
        private string Bundesland = Sprachtools.Translate("Bundesland");

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbSuche;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
        public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        public WindowsControlLibrary.FocusableGroupBox AnsprechpartnerGroupBox;
        private AnsprechpartnerListView lvAnsp;

        public AnsprSuchPanel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Without a current user the search field choices stay empty, which keeps the designer
            // working without a session.
            User User = User.Current;
            if (User == null)
                return;

            // Clearing first keeps any items from InitializeComponent from appearing twice.
            // Setting Text below can raise SelectedIndexChanged, but firma is still null here, so
            // the handler does not reload.
            this.cobSuchArt.Items.Clear();
            this.cobSuchArt.Items.Add(AlleFelder);
            this.cobSuchArt.Items.Add(Nr);
            this.cobSuchArt.Items.Add(Firmname);
            this.cobSuchArt.Items.Add(Ort);
            this.cobSuchArt.Items.Add(PLZ);
            this.cobSuchArt.Items.Add(Straße);
            this.cobSuchArt.Items.Add(Bundesland);
            // Default search field is all fields.
            this.cobSuchArt.Text = AlleFelder;
        }
        /// <summary>
        /// Firma
        /// </summary>  
        public Geschäftspartner Firma
        {
            get
            {
                return this.firma;
            }
            set
            {
                this.firma = value;
            }
        }

        /// <summary>
        /// Exposes the inner contact list as its base type, so callers can read the selection
        /// without reaching into the panel's controls.
        /// </summary>
        public ZephirListView AnsprechpartnerListView
        {
            get
            {
                return lvAnsp;
            }
        }

        /// <summary>
        /// The document type is accepted but not used; the list always shows all contacts of the
        /// partner.
        /// </summary>
        public void Ansplisten(Geschäftspartner firma, BelegArt beleg)
        {
            // Uses the same arguments as both event handlers, so a reload triggered by the search
            // controls produces the same list as this first load.
            this.lvAnsp.AnsprechpartnerListeLaden(firma, -1, null);
        }

        private void tbSuche_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke reloads the full contact list of the partner; the search text and
            // search field are not passed on. Skipped while no partner is set.
            if (this.firma != null)
                lvAnsp.AnsprechpartnerListeLaden(firma, -1, null);
        }

        private void cobSuchArt_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // Reloading is skipped until a partner is set, since the designer fills the combo box
            // before Firma exists.
            if (this.firma != null)
                lvAnsp.AnsprechpartnerListeLaden(firma, -1, null);
        }
        #region Vom Windows Form Designer generierter Code

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is only disposed when called from Dispose(), not from a finalizer. Child
            // controls are released by base.Dispose.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.AnsprechpartnerGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.lvAnsp = new WaWi.Geschäftspartner.Ansprechpartner.AnsprechpartnerListView();
            this.gbSuche.SuspendLayout();
            this.AnsprechpartnerGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Controls.Add(this.tbSearchResult);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.cobSuchArt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.tbSuche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(104, 16);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(184, 21);
            this.tbSuche.TabIndex = 1;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // laSuche
            // 
            this.laSuche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.AnsprechpartnerGroupBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            // 
            // AnsprSuchPanel
            // 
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

        #endregion
    }
}
