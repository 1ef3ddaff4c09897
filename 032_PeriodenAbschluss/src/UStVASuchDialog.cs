/*
 * A modal dialog for picking one of several things: a sales-tax pre-declaration (UStVA), a booking
 * period, a fiscal year, or a quarter and year. All four are offered by the embedded search panel,
 * and the caller reads the choice back through the four public properties. The constructor sets up
 * the panel, starts its search, then wires each of the panel's four list views to a selection
 * handler and an activation handler. Each selection handler stores the chosen row's value in a
 * field and calls UpdateButtons, which enables OK once any field holds a selection. Activating any
 * row ends the dialog with OK.
 */
using System;
using FiBuModul.Buchungsperiode;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using DatabaseLibrary;
using FiBuModul;

namespace PeriodenAbschluss
{
    public class UStVASuchDialog : WindowsControlLibrary.Base.ZephirBaseDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buAbbrechen;
        private UStVASuchPanel ucSuchPanel;
        private System.Windows.Forms.Panel panel1;

        private UStVoranmeldung uStVA;
        private FiBuModul.BuchungPeriode ausgewähltePeriode;
        /// <summary>
        /// Both stay 0 while nothing is selected, and UpdateButtons and the public properties treat
        /// 0 as "no selection". jahr is shared by the fiscal-year and quarter lists, so whichever
        /// list changed last sets it.
        /// </summary>
        private int quartal, jahr;

        private DatabaseLibrary.DB_Connection dbConn;
        private Benutzerverwaltung.User user;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UStVASuchDialog));
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.ucSuchPanel = new PeriodenAbschluss.UStVASuchPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buOK
            // 
            this.buOK.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.buOK.Image = ((System.Drawing.Image)(resources.GetObject("buOK.Image")));
            this.buOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buOK.Location = new System.Drawing.Point(416, 8);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(90, 25);
            this.buOK.TabIndex = 1;
            this.buOK.Text = "OK";
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.buAbbrechen.Location = new System.Drawing.Point(520, 8);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(90, 25);
            this.buAbbrechen.TabIndex = 0;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.DisplayMax = 5000;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 0);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(616, 448);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buOK);
            this.panel1.Controls.Add(this.buAbbrechen);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 455);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(618, 40);
            this.panel1.TabIndex = 3;
            // 
            // UStVASuchDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(618, 495);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ucSuchPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(420, 320);
            this.Name = "UStVASuchDialog";
            this.Text = "Umsatzsteuer - Voranmeldung";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public UStVASuchDialog(Benutzerverwaltung.User user, bool isNew, 
            FiBuModul.Base.UStVoranmeldungArt UStVoranmeldung)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            // The panel settings below must come after InitializeComponent, because ucSuchPanel is
            // only created there.
            InitializeComponent();

            this.HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.Pflege;

            // IsNew and User are assigned before SucheBeginnen runs, so the search it starts
            // already has them.
            this.ucSuchPanel.UStVoranmeldung = UStVoranmeldung;
            this.ucSuchPanel.IsNew = isNew;
            this.ucSuchPanel.User = user;
            this.ucSuchPanel.SucheBeginnen(UStVoranmeldung);

            this.ucSuchPanel.UStVAListView.SelectedIndexChanged += new EventHandler(this.UStVAListView_SelectedIndexChanged);
            this.ucSuchPanel.UStVAListView.ItemActivate += new EventHandler(this.UStVAListView_ItemActivate);
            this.ucSuchPanel.PeriodeListView.SelectedIndexChanged += new EventHandler(this.PeriodeListView_SelectedIndexChanged);
            this.ucSuchPanel.PeriodeListView.ItemActivate += new EventHandler(this.PeriodeListView_ItemActivated);
            this.ucSuchPanel.GeschäftsjahrListView.SelectedIndexChanged += new EventHandler(this.GeschäftsjahrListView_SelectedIndexChanged);
            this.ucSuchPanel.GeschäftsjahrListView.ItemActivate += new EventHandler(this.GeschäftsjahrListView_ItemActivated);
            this.ucSuchPanel.QuartalListView.SelectedIndexChanged += new EventHandler(this.QuartalListView_SelectedIndexChanged);
            this.ucSuchPanel.QuartalListView.ItemActivate += new EventHandler(this.QuartalListView_ItemActivated);

            // OK starts disabled and is only enabled by a later selection change through
            // UpdateButtons.
            this.buOK.Enabled = false;
        }

        private void UpdateButtons()
        {
            // The four selections are checked independently, so deselecting a UStVA still leaves
            // OK enabled if a quarter row stays selected, because quartal is then > 0.
            buOK.Enabled = AusgewählteUStVA != null || ausgewähltePeriode != null || 
                AusgewählteQuartal > 0 || jahr != 0;
        }

        private void UStVAListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(ucSuchPanel.UStVAListView.SelectedIndices.Count>0)
            {
                // The row's Tag is unboxed as an int id, and a Tag of any other type throws
                // InvalidCastException. Each new selection builds a fresh UStVoranmeldung from the
                // user and that id.
                int id = (int)ucSuchPanel.UStVAListView.Items[ucSuchPanel.UStVAListView.SelectedIndices[0]].Tag;
                uStVA = new UStVoranmeldung(user, id);
            }
            else
            {
                uStVA = null;
            }
            UpdateButtons();
        }
        
        private void UStVAListView_ItemActivate(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, so activating a row acts like
            // pressing OK.
            this.DialogResult = DialogResult.OK;
        }

        private void PeriodeListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(ucSuchPanel.PeriodeListView.SelectedItems.Count != 0)
            {
                // Same pattern as the UStVA list: the Tag id of the first selected row becomes a
                // new BuchungPeriode.
                int id = (int)ucSuchPanel.PeriodeListView.Items[ucSuchPanel.PeriodeListView.SelectedIndices[0]].Tag;
                ausgewähltePeriode = new BuchungPeriode(user, id);
            }
            else
            {
                ausgewähltePeriode = null;
            }
            UpdateButtons();
        }

        private void PeriodeListView_ItemActivated(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void GeschäftsjahrListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(ucSuchPanel.GeschäftsjahrListView.SelectedItems.Count != 0)
            {
                jahr = (int)ucSuchPanel.GeschäftsjahrListView.Items[ucSuchPanel.GeschäftsjahrListView.SelectedIndices[0]].Tag;
            }
            else
            {
                // When the fiscal-year selection is cleared, jahr falls back to the year column
                // (sub-item 1) of a still-selected quarter row. This keeps the year paired with
                // the quarter instead of resetting it to 0.
                jahr = ucSuchPanel.QuartalListView.SelectedItems.Count != 0
                    ? int.Parse(ucSuchPanel.QuartalListView.Items[ucSuchPanel.QuartalListView.SelectedIndices[0]].SubItems[1].Text)
                    : 0;
            }
            UpdateButtons();
        }

        private void QuartalListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(ucSuchPanel.QuartalListView.SelectedItems.Count != 0)
            {
                // Sub-item 0 holds the quarter number and sub-item 1 its year. int.Parse throws
                // FormatException if either text is not numeric. Clearing the quarter selection
                // resets both fields, which also drops a year picked in the fiscal-year list.
                quartal = int.Parse(ucSuchPanel.QuartalListView.Items[ucSuchPanel.QuartalListView.SelectedIndices[0]].SubItems[0].Text);
                jahr = int.Parse(ucSuchPanel.QuartalListView.Items[ucSuchPanel.QuartalListView.SelectedIndices[0]].SubItems[1].Text);
            }
            else
            {
                quartal = 0;
                jahr = 0;
            }
            UpdateButtons();
        }

        private void GeschäftsjahrListView_ItemActivated(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void QuartalListView_ItemActivated(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The configured closing key cancels and closes the dialog. Returning true marks the
            // key as handled, and every other key goes to the base implementation.
            if(keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Closing))
            {							
                this.DialogResult = DialogResult.Cancel;
                Close();
                return true;
            }
            else
            {
                return base.ProcessCmdKey (ref msg, keyData);
            }
        }


        /// <summary>
        /// The four properties are not mutually exclusive: several can hold values at once, and
        /// they keep them after the dialog closes, so the caller picks which one to use.
        /// </summary>
        public UStVoranmeldung AusgewählteUStVA
        {
            get { return uStVA; }
        }

        public BuchungPeriode AusgewähltePeriode
        {
            get { return ausgewähltePeriode; }
        }

        /// <summary>
        /// 0 means no quarter row is selected.
        /// </summary>
        public int AusgewählteQuartal
        {
            get { return quartal; }
        }

        /// <summary>
        /// 0 means neither a fiscal year nor a quarter row supplied a year.
        /// </summary>
        public int AusgewählteJahr
        {
            get { return jahr; }
        }
    }
}
