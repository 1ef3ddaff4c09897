/*
 * Modal picker around a QStSuchPanelDlg search panel. Selecting an entry in its detail list copies
 * row, column and QStID from the selected item into fields that the caller reads through Zeile,
 * Spalte and QStID after the dialog returns OK. OK stays disabled until the selected item carries
 * a Tag, and activating an item closes the dialog only in that state.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;

namespace FiBuModul.AuswertungsAufbau.Quellensteuer
{
    public class QStSuchDialog : ZephirBaseDialog
    {

      
        #region Globale Variablen
        private DB_Connection dbConn;
        private User user;

        /// <summary>
        /// All three stay 0 until a position with a Tag has been selected.
        /// </summary>
        int QStZeile = 0, QStSpalte = 0, _qstID = 0;
        #endregion
       

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buAbbrechen;
        private QStSuchPanelDlg ucQStSuchPanel;
        private System.Windows.Forms.Panel panel1;

        #region Konstruktoren und Destruktoren
        /// <summary>
        /// The panel receives the connection before any search runs, and both list events are wired
        /// here rather than in the designer code.
        /// </summary>
        public QStSuchDialog(User User)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            this.InitializeComponent();

            this.HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.GWStAuswertungen;

            // Parameter zwischen Form und Usercontrol übergeben
            this.Text = Sprachtools.Translate("Quellensteuer - Positionen");
            ucQStSuchPanel.DataBase = dbConn;

            //Events zuweisen
            ucQStSuchPanel.QStDetailliertListView.ItemActivate += QStDetailliertListView_ItemActivate;
            ucQStSuchPanel.QStDetailliertListView.SelectedIndexChanged += this.QStDetailliertListView_SelectedIndexChanged;

            //Button OK deaktivieren bis eine Position zur Auswahl vorliegt
            this.buOK.Enabled = false;
        
        }

        private void QStDetailliertListView_ItemActivate(object sender, EventArgs e)
        {
            if (buOK.Enabled == true)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie eine Position aus"));
            }
        }

        private void QStDetailliertListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An item without a Tag counts as no selection. Sub-items 2 and 3 must contain integer
            // text, or int.Parse throws, and the Tag must be a boxed int for the cast.
            if (ucQStSuchPanel.QStDetailliertListView.SelectedItems.Count > 0 && ucQStSuchPanel.QStDetailliertListView.SelectedItems[0].Tag != null)
            {
                this.QStZeile = int.Parse(ucQStSuchPanel.QStDetailliertListView.SelectedItems[0].SubItems[2].Text);
                this.QStSpalte = int.Parse(ucQStSuchPanel.QStDetailliertListView.SelectedItems[0].SubItems[3].Text);
                this._qstID = (int)ucQStSuchPanel.QStDetailliertListView.SelectedItems[0].Tag;
                this.buOK.Enabled = true;
            }
            else
            {
                this.QStZeile = 0;
                this.QStSpalte = 0;
                this.buOK.Enabled = false;
                return;
            }


        }

        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            this.Close();
        }



        
        /// <summary>
        /// Returning true marks the manual hotkey as handled, so base processing never sees it; all
        /// other keys pass through.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.HandBuch))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region öffentliche Eigenschaften

        public int Zeile
        {
            get { return this.QStZeile; }

        }

        public int Spalte
        {
            get { return this.QStSpalte; }
        }

        public int QStID
        { get { return this._qstID; } }
        #endregion


        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// buOK has DialogResult OK in the designer settings, so a click closes the dialog with OK
        /// without needing a handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QStSuchDialog));
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.ucQStSuchPanel = new FiBuModul.AuswertungsAufbau.Quellensteuer.QStSuchPanelDlg();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Image = ((System.Drawing.Image)(resources.GetObject("buOK.Image")));
            this.buOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buOK.Location = new System.Drawing.Point(624, 8);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(88, 26);
            this.buOK.TabIndex = 1;
            this.buOK.Text = "OK";
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(736, 8);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(88, 26);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // ucQStSuchPanel
            // 
            this.ucQStSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucQStSuchPanel.AutomatischeSuche = true;
            this.ucQStSuchPanel.DisplayMax = 5000;
            this.ucQStSuchPanel.Location = new System.Drawing.Point(8, 8);
            this.ucQStSuchPanel.Name = "ucQStSuchPanel";
            this.ucQStSuchPanel.ProtectedSperre = true;
            this.ucQStSuchPanel.Size = new System.Drawing.Size(816, 456);
            this.ucQStSuchPanel.SucheBeimStart = true;
            this.ucQStSuchPanel.TabIndex = 3;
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
            // QStSuchDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(832, 505);
            this.Controls.Add(this.ucQStSuchPanel);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "QStSuchDialog";
            this.Text = "Quellensteuermeldung GwSt";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion


       
    } // Ende Klasse
} // Ende Namespace
