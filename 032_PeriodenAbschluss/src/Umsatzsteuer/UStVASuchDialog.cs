/*
 * Shows a search panel of VAT returns, months and quarters, and reports which one the user picked.
 * The constructor hands the panel the user, interval, tax kind and new-flag, starts its search,
 * and subscribes to its three list views. Each selection change stores a value: a loaded
 * UStVoranmeldung, a BuchungPeriode, or a year with a month interval or quarter. UpdateButtons
 * then enables OK if any value is set. After the dialog closes with OK, the caller reads the
 * Ausgewählte properties.
 */
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PeriodenAbschluss.Umsatzsteuer
{
    public class UStVASuchDialog : ZephirBaseDialog
    {
        private UStVoranmeldung uStVA;
        private BuchungPeriode ausgewähltePeriode;

        private Abrechnungsintervall intervall;

        private DatabaseLibrary.DB_Connection dbConn;
        private User user;
        private FiBuModul.FiBuEinrichtung.FiBuParameter fibuParameter;
        private int jahr;
        private int monatsintervall;
        private int quartal;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buAbbrechen;
        private UStVASuchPanel ucSuchPanel;
        private Panel panel1;

        /// <summary>
        /// With a null User only the designer layout exists: no search runs, no list handlers are
        /// attached and OK keeps its designer state.
        /// </summary>
        public UStVASuchDialog(User User, bool IsNew, Abrechnungsintervall Intervall, UStVoranmeldungSteuerart Art, FiBuParameter Fibu)
        {
            InitializeComponent();

            if (User == null) { return; }
            this.HandBuchTyp = HandBuchTyp.Ust;

            user = User;
            dbConn = user.Datenbankverbindung;
            intervall = Intervall;
            ucSuchPanel.Intervall = intervall;
            fibuParameter = Fibu;
            ucSuchPanel.Art = Art;
            ucSuchPanel.IsNew = IsNew;
            ucSuchPanel.User = user;

            ucSuchPanel.SucheBeginnen(intervall);
            ucSuchPanel.UStVAListView.SelectedIndexChanged += UStVAListView_SelectedIndexChanged;
            ucSuchPanel.UStVAListView.ItemActivate += UStVAListView_ItemActivate;
            ucSuchPanel.MonatsListView.SelectedIndexChanged += MonatsListView_SelectedIndexChanged;
            ucSuchPanel.MonatsListView.ItemActivate += MonatsListView_ItemActivated;
            ucSuchPanel.QuartalListView.SelectedIndexChanged += QuartalListView_SelectedIndexChanged;
            ucSuchPanel.QuartalListView.ItemActivate += QuartalListView_ItemActivated;

            // OK starts disabled until a selection handler sets a value; since buOK carries
            // DialogResult.OK, clicking it closes the modal dialog with OK.
            buOK.Enabled = false;

            if (Art == UStVoranmeldungSteuerart.Quellensteuer)
            {
                this.Text = Sprachtools.Translate("Quellensteuermeldung");
            }
        }

        /// <summary>
        /// These read the fields the selection handlers keep current, so they hold the last
        /// selection when the dialog closes; unset values are null or 0.
        /// </summary>
        public UStVoranmeldung AusgewählteUStVA { get => uStVA; }
        public BuchungPeriode AusgewähltePeriode { get => ausgewähltePeriode; }
        public int AusgewählteJahr { get => jahr; }
        public int AusgewählteQuartal { get => quartal; }
        public int AusgewählterMonatsintervall { get => monatsintervall; }

        private void UpdateButtons()
        {
            // OK stays enabled while any one selection value is set; jahr alone is enough, and it
            // is shared by the month and quarter lists, so clearing one list takes the year again
            // from the other while it still has a selection.
            buOK.Enabled = this.AusgewählteUStVA != null
                || this.ausgewähltePeriode != null
                || this.AusgewählteQuartal > 0
                || this.AusgewählterMonatsintervall > 0
                || this.jahr != 0;
        }

        private void buAbbrechen_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void GeschäftsjahrListView_ItemActivated(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Activating a row needs a selected row, so the selection handler has already stored its
        /// value before the dialog closes with OK here.
        /// </summary>
        private void MonatsListView_ItemActivated(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void MonatsListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ucSuchPanel.MonatsListView.SelectedItems.Count != 0)
            {
                // In monthly mode the row Tag is a period interval turned into a BuchungPeriode
                // and jahr is left alone; otherwise the Tag is the month interval and the year
                // column text is parsed, so int.Parse throws if that text is not a whole number.
                if (ucSuchPanel.Intervall == Abrechnungsintervall.Monatliche)
                {
                    var periodenintervall = (int)ucSuchPanel.MonatsListView.Items[ucSuchPanel.MonatsListView.SelectedIndices[0]].Tag;
                    ausgewähltePeriode = new BuchungPeriode(user, periodenintervall);
                }
                else
                {
                    monatsintervall = (int)ucSuchPanel.MonatsListView.Items[ucSuchPanel.MonatsListView.SelectedIndices[0]].Tag;
                    jahr = int.Parse(ucSuchPanel.MonatsListView.Items[ucSuchPanel.MonatsListView.SelectedIndices[0]].SubItems[ucSuchPanel.chJahrMonat.Index].Text);
                }
            }
            else
            {
                // Clearing resets every value either branch may have set, so UpdateButtons sees no
                // month selection; the year is taken again from a quarter that is still selected.
                ausgewähltePeriode = null;
                monatsintervall = 0;
                jahr = ucSuchPanel.QuartalListView.SelectedItems.Count == 0 ? 0 : System.Convert.ToInt32(ucSuchPanel.QuartalListView.Items[ucSuchPanel.QuartalListView.SelectedIndices[0]].SubItems[ucSuchPanel.chJahrQ.Index].Tag);
            }

            UpdateButtons();
        }

        /// <summary>
        /// The configured cancel key closes with Cancel and returns true so the key is not
        /// processed further; any other key goes to the base form.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Cancel))
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void QuartalListView_ItemActivated(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void QuartalListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ucSuchPanel.QuartalListView.SelectedItems.Count != 0)
            {
                // Quarter and year come from the Tag of the quarter and year column subitems;
                // Convert.ToInt32 turns a null Tag into 0, which UpdateButtons counts as unset.
                quartal = System.Convert.ToInt32(ucSuchPanel.QuartalListView.Items[ucSuchPanel.QuartalListView.SelectedIndices[0]].SubItems[ucSuchPanel.chQuartal.Index].Tag);
                jahr = System.Convert.ToInt32(ucSuchPanel.QuartalListView.Items[ucSuchPanel.QuartalListView.SelectedIndices[0]].SubItems[ucSuchPanel.chJahrQ.Index].Tag);
            }
            else
            {
                quartal = 0;
                // The year falls back to the month list only when monatsintervall is set, i.e. a
                // non-monthly month row is selected; a monthly-mode selection carries its own
                // BuchungPeriode, so jahr becomes 0 there.
                jahr = monatsintervall == 0 || ucSuchPanel.MonatsListView.SelectedItems.Count == 0 ? 0 : int.Parse(ucSuchPanel.MonatsListView.Items[ucSuchPanel.MonatsListView.SelectedIndices[0]].SubItems[ucSuchPanel.chJahrMonat.Index].Text);
            }

            UpdateButtons();
        }

        private void UStVAListView_ItemActivate(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void UStVAListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ucSuchPanel.UStVAListView.SelectedIndices.Count > 0)
            {
                // The row Tag holds the Belegnummer; every selection change builds a new
                // UStVoranmeldung from it, so the property returns the last row selected.
                var belegnummer = (int)ucSuchPanel.UStVAListView.Items[ucSuchPanel.UStVAListView.SelectedIndices[0]].Tag;
                uStVA = new UStVoranmeldung(user, belegnummer, fibuParameter, (UStVoranmeldung)null);
            }
            else
            {
                uStVA = null;
            }

            UpdateButtons();
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here before the base form releases its
            // controls.
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The buttons sit in a panel docked to the bottom while the search panel is anchored on
        /// all sides, so resizing grows the lists; buAbbrechen carries DialogResult.Cancel, so
        /// clicking it closes the dialog with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UStVASuchDialog));
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.ucSuchPanel = new PeriodenAbschluss.Umsatzsteuer.UStVASuchPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buOK
            // 
            this.buOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buOK.DialogResult = DialogResult.OK;
            this.buOK.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.buAbbrechen.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buAbbrechen.DialogResult = DialogResult.Cancel;
            this.buAbbrechen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buAbbrechen.Location = new System.Drawing.Point(520, 8);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(90, 25);
            this.buAbbrechen.TabIndex = 0;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right))));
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
            this.panel1.Dock = DockStyle.Bottom;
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
    }
}
