/*
 * Modal dialog for picking an account. It wraps a search panel that shows either the
 * general-ledger list or the customer list, plus an open-item list. The full constructor wires the
 * selection and activation events of all three lists. Each handler records the row's Tag as the
 * account number and sets KontoArt for that list, then turns the OK button on or off. After the
 * dialog closes, the caller reads Konto, which loads the recorded account from the database
 * according to KontoArt.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FiBuModul.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls.ListViewControl;
using DatabaseLibrary;

namespace FiBuModul.Sachkonto
{
    public class KontoSuchDialog : KontoSuchDialogBase
    {
        /// <summary>
        /// Set only by the full constructor, and only when a current user exists; the panel uses it
        /// for its searches.
        /// </summary>
        private DB_Connection dbConn;
        private User user;

        #region Windows Form Designer generated Funktion/Eigenschaft

        /// <summary>
        /// Holds the result of the last Konto read; it is reloaded on every read.
        /// </summary>
        private IKontoInterface konto;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Button buOK;
        private Button buAbbrechen;
        /// <summary>
        /// Number of the selected account, or -1 when no row is selected. The list handlers write
        /// it and Konto reads it.
        /// </summary>
        private int kontoNr = -1;

        #endregion Windows Form Designer generated Funktion/Eigenschaft

        private KontoSuchPanel ucSuchPanel;

        /// <summary>
        /// The parameterless constructor gives a panel with no database and no list handlers wired.
        /// </summary>
        public KontoSuchDialog()
        {
            // The panel must exist before InitializeComponent, which sets its properties and adds
            // it to Controls; otherwise that call would throw.
            ucSuchPanel = new KontoSuchPanel();

            // This call is required by the Windows Form Designer.
            InitializeComponent();

            User user = User.Current;
        }

        /// <summary>
        /// The base constructor stores the search settings first, so the panel below is built from
        /// the base properties.
        /// </summary>
        public KontoSuchDialog(User User, KontoArt KontoArt, string Suchtext,
            bool NurPersonKonto, bool NurSachKonto)
            : base(KontoArt, Suchtext, NurPersonKonto, NurSachKonto)
        {
            ucSuchPanel = new KontoSuchPanel(base.KontoArt, base.Suchtext, base.NurPersonKonto, base.NurSachKonto);

            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // InitializeComponent sets the panel's KontoArt to null, so the requested kind is put
            // back here.
            ucSuchPanel.KontoArt = base.KontoArt;

            // With no current user, no database is passed on and no list events are wired, so
            // selecting a row does nothing.
            if (User.Current == null)
                return;

            this.user = User;
            dbConn = user.Datenbankverbindung;

            base.HandBuchTyp = HandBuchTyp.KontoSuche;

            ucSuchPanel.DataBase = dbConn;
            ucSuchPanel.SachKontoListView.SelectedIndexChanged += SachKontoListView_SelectedIndexChanged;
            ucSuchPanel.OPListView.SelectedIndexChanged += OPListView_SelectedIndexChanged;
            ucSuchPanel.KundenKontoListView.SelectedIndexChanged += KundenkontoListView_SelectedIndexChanged;
            ucSuchPanel.SachKontoListView.ItemActivate += SachKontoListView_ItemActivate;
            ucSuchPanel.OPListView.ItemActivate += OPListView_ItemActivate;
            ucSuchPanel.KundenKontoListView.ItemActivate += KundenkontoListView_ItemActivate;

            ucSuchPanel.VorauswahlSetzen(Suchtext, true);
            // Shows only the list for the requested kind.
            ListviewAuswählen(base.KontoArt);

            // OK stays disabled until a selection with a positive account number arrives.
            buOK.Enabled = false;

            ucSuchPanel.SuchfeldFokussieren();

        }

        #region CodeReviewRegion

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public KontoFunktion Funktion
        {
            set
            {
                ucSuchPanel.Funktion = value;
            }
        }

        /// <summary>
        /// Gibt das gewählte IKontoInterface (SachKonto oder PersonKonto) zurück
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IKontoInterface Konto
        {
            // Loads the account fresh from the database on each read. Rows from the open-item list
            // set KontoArt to Kein, so they also go through PersonKontoLaden.
            get
            {
                if (kontoNr == -1)
                    konto = null;
                else if (this.KontoArt == KontoArt.Sachkonto)
                    konto = SachKonto.SachKontoLaden(user, kontoNr);
                else
                    konto = FiBuModul.Base.PersonKonto.PersonKontoLaden(user, kontoNr, KontoArt);

                return konto;
            }
        }

        #endregion CodeReviewRegion

        private void ListviewAuswählen(KontoArt KontoArt)
        {
            if (KontoArt == KontoArt.Sachkonto)
            {
                ucSuchPanel.SachKontoListView.Visible = true;
                ucSuchPanel.KundenKontoListView.Visible = false;
            }
            else
            {
                ucSuchPanel.KundenKontoListView.Visible = true;
                ucSuchPanel.SachKontoListView.Visible = false;
            }
        }

        private void UpdateButtons()
        {
            // Requires a number greater than zero, so both -1 and a Tag of 0 leave OK disabled.
            buOK.Enabled = kontoNr > 0;
        }

        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            // buAbbrechen also has DialogResult Cancel and is the CancelButton, so Esc closes the
            // dialog the same way.
            Close();
        }

        // handles ListView double click
        private void KundenkontoListView_ItemActivate(object sender, EventArgs e)
        {
            if (ucSuchPanel.KundenKontoListView.SelectedItems.Count > 0)
            {
                // Each row's Tag must hold a boxed int; any other type throws on this cast.
                kontoNr = (int)ucSuchPanel.KundenKontoListView.SelectedItems[0].Tag;
                // The customer list takes its kind from the panel, because it can show more than
                // one kind of personal account.
                KontoArt = ucSuchPanel.KontoArt;
                // A double-click accepts at once, without the OK button. Setting DialogResult
                // before Close makes a modal caller see OK.
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        private void KundenkontoListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ucSuchPanel.KundenKontoListView.SelectedItems.Count > 0)
            {
                kontoNr = (int)ucSuchPanel.KundenKontoListView.SelectedItems[0].Tag;
                KontoArt = ucSuchPanel.KontoArt;
            }
            else
                kontoNr = -1;

            UpdateButtons();
        }


        // handles ListView double click
        private void OPListView_ItemActivate(object sender, EventArgs e)
        {
            if (ucSuchPanel.OPListView.SelectedItems.Count > 0)
            {
                kontoNr = (int)ucSuchPanel.OPListView.SelectedItems[0].Tag;
                // Kein is what routes this number through PersonKontoLaden in Konto.
                KontoArt = KontoArt.Kein;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void OPListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ucSuchPanel.OPListView.SelectedItems.Count > 0)
            {
                kontoNr = (int)ucSuchPanel.OPListView.SelectedItems[0].Tag;
                KontoArt = KontoArt.Kein;
            }
            else
                kontoNr = -1;

            UpdateButtons();
        }


        // handles ListView double click
        private void SachKontoListView_ItemActivate(object sender, EventArgs e)
        {
            if (ucSuchPanel.SachKontoListView.SelectedItems.Count > 0)
            {
                kontoNr = (int)ucSuchPanel.SachKontoListView.SelectedItems[0].Tag;
                KontoArt = KontoArt.Sachkonto;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void SachKontoListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ucSuchPanel.SachKontoListView.SelectedItems.Count > 0)
            {
                kontoNr = (int)ucSuchPanel.SachKontoListView.SelectedItems[0].Tag;
                KontoArt = KontoArt.Sachkonto;
            }
            else
                kontoNr = -1;

            UpdateButtons();
        }


        /// <summary> 
        /// Clean up any resources being used.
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


        /// <summary>
        /// buOK closes with OK through its DialogResult alone, with no click handler. As the
        /// AcceptButton it responds to Enter only while enabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buOK
            // 
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(509, 465);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(105, 26);
            this.buOK.TabIndex = 1;
            this.buOK.Text = "OK";

            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(634, 465);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(105, 26);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.AutoScroll = true;
            this.ucSuchPanel.KontoArt = null;
            this.ucSuchPanel.Location = new System.Drawing.Point(8, 8);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(816, 448);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 3;
            // 
            // KontoSuchDialog
            // 
            this.AcceptButton = this.buOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(835, 505);
            this.Controls.Add(this.ucSuchPanel);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Name = "KontoSuchDialog";
            this.Text = "Kontenübersicht";
            this.ResumeLayout(false);

        }
    }
}
