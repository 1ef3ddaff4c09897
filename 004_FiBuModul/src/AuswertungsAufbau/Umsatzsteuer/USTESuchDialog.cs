/*
 * Lets the user pick one detailed tax position from a list and reports its row, column and ID back
 * to the caller. The constructor sets the window title from the PositionsTyp, hands the type and
 * the database connection to the embedded USTESuchPanel, subscribes to that panel's list view
 * events and starts the search. Selecting a row copies its row, column and Tag ID into the
 * dialog's fields and enables OK. Activating a row closes the dialog with DialogResult.OK only
 * while OK is enabled. After that the caller reads Zeile, Spalte and UStID.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using ZephirCom = WindowsControlLibrary.Misc.ZephirTastenBelegung;

namespace FiBuModul.AuswertungsAufbau.Umsatzsteuer
{

    /// <summary>
    /// Zusammenfassung für USTESuchDialog.
    /// </summary>
    public class USTESuchDialog : ZephirBaseDialog
    {

        private DB_Connection dbConn;

        private User user;

        /// <summary>
        /// UStZeile, UStSpalte and _ustID hold the last selected detail item and are written only
        /// by UStDetailliertListView_SelectedIndexChanged.
        /// </summary>
        private int UStZeile;

        private int UStSpalte;

        private int _ustID;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button buOK;

        private System.Windows.Forms.Button buAbbrechen;

        private USTESuchPanel ucUStSuchPanel;

        private System.Windows.Forms.Panel panel1;

        public USTESuchDialog(User User, PositionsTyp Typ)
        {

            this.user = User;
            this.dbConn = user.Datenbankverbindung;
            this.InitializeComponent();

            // Without a current user the constructor stops here, before the title, the panel
            // setup, the search and the OK-button disabling at the end.
            if (User.Current == null)
            {
                return;
            }

            this.HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.UmsatzsteuerVoranmeldungDetailliert;

            if (Typ == PositionsTyp.Voranmeldung)
            {
                this.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Umsatzsteuervoranmeldung - Positionen");
            }
            else if (Typ == PositionsTyp.Quellensteuer)
            {
                Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Quellensteuer - Positionen");
            }
            else
            {
                this.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Umsatzsteuererklärung - Positionen");
            }            

            // init fills the panel's year combo. The connection has to be assigned before
            // SucheBeginnen, because the panel's search returns without querying while it has no
            // connection.
            this.ucUStSuchPanel.init(Typ);
            this.ucUStSuchPanel.DataBase = this.dbConn;
            this.ucUStSuchPanel.UStDetailliertListView.ItemActivate += new System.EventHandler(this.UStDetailliertListView_ItemActivate);
            this.ucUStSuchPanel.UStDetailliertListView.SelectedIndexChanged += new System.EventHandler(this.UStDetailliertListView_SelectedIndexChanged);
            this.ucUStSuchPanel.Typ = Typ;
            this.ucUStSuchPanel.SucheBeginnen();
            // OK stays disabled until a selectable detail row is chosen. The panel's bold group
            // header rows carry no Tag, so they never enable it.
            this.buOK.Enabled = false;
        }

        public int Spalte
        {
            get
            {
                return UStSpalte;
            }
        }

        public int UStID
        {
            get
            {
                return _ustID;
            }
        }

        public int Zeile
        {
            get
            {
                return UStZeile;
            }
        }

        public void Springen()
        {

        }

        /// <summary>
        /// The Cancel button also has DialogResult.Cancel set in InitializeComponent, so closing
        /// here returns Cancel to a ShowDialog caller.
        /// </summary>
        private void buAbbrechen_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The key mapped to the F2 action is consumed by returning true, so neither the base
        /// dialog nor the child controls receive it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == ZephirCom.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.F2))
            {
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        private void UStDetailliertListView_ItemActivate(object sender, System.EventArgs e)
        {            
            // Activation (double-click or Enter) accepts only a detail row. A header row or no
            // selection leaves OK disabled and shows a notification instead.
            if (this.buOK.Enabled)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();                
            }
            else
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte wählen Sie eine Position aus"));
            }
        }

        private void UStDetailliertListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {            
            // Only detail rows built by the panel have a Tag (their UStID). Header rows fall into
            // the else branch.
            if (this.ucUStSuchPanel.UStDetailliertListView.SelectedItems.Count > 0 && this.ucUStSuchPanel.UStDetailliertListView.SelectedItems[0].Tag != null)
            {
                // The column order comes from the panel's detail items: subitem 0 is empty, 1 the
                // description, 2 UStZeile, 3 UStSpalte, 4 Kennzahl. Int32.Parse throws if the cell
                // text is not an integer.
                this.UStZeile = Int32.Parse(this.ucUStSuchPanel.UStDetailliertListView.SelectedItems[0].SubItems[2].Text);
                this.UStSpalte = Int32.Parse(this.ucUStSuchPanel.UStDetailliertListView.SelectedItems[0].SubItems[3].Text);
                // The Tag was stored as a boxed int by the panel, so the unboxing cast matches.
                this._ustID = (int) this.ucUStSuchPanel.UStDetailliertListView.SelectedItems[0].Tag;
                this.buOK.Enabled = true;
            }
            else
            {
                // Only row and column are reset here; _ustID keeps the previously selected value.
                this.UStZeile = 0;
                this.UStSpalte = 0;
                this.buOK.Enabled = false;
            }         
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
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
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(USTESuchDialog));
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.ucUStSuchPanel = new FiBuModul.AuswertungsAufbau.Umsatzsteuer.USTESuchPanel();
            this.panel1 = new System.Windows.Forms.Panel();            
            this.panel1.SuspendLayout();
            this.SuspendLayout();            
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Image = ((System.Drawing.Image) (resources.GetObject("buOK.Image")));
            this.buOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buOK.Location = new System.Drawing.Point(624, 8);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(88, 26);
            this.buOK.TabIndex = 1;
            this.buOK.Text = "OK";
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(736, 8);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(88, 26);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // ucUStSuchPanel
            // 
            this.ucUStSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ucUStSuchPanel.AutomatischeSuche = true;
            this.ucUStSuchPanel.DisplayMax = 5000;
            this.ucUStSuchPanel.Location = new System.Drawing.Point(8, 8);
            this.ucUStSuchPanel.Name = "ucUStSuchPanel";
            this.ucUStSuchPanel.ProtectedSperre = true;
            this.ucUStSuchPanel.Size = new System.Drawing.Size(816, 456);            
            this.ucUStSuchPanel.SucheBeimStart = true;
            this.ucUStSuchPanel.TabIndex = 3;
            // 
            // panel1            
            // 
            this.panel1.Controls.Add(this.buOK);
            this.panel1.Controls.Add(this.buAbbrechen);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 465);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(832, 40);
            this.panel1.TabIndex = 4;
            // 
            // USTESuchDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(832, 505);
            this.Controls.Add(this.ucUStSuchPanel);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "USTESuchDialog";
            this.Text = "Umsatzsteuer Voranmeldung/Erklärung";            
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
